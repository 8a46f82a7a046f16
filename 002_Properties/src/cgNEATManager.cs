/*
 * Runs weapon CPPN evolution from global ID counters kept in a text file, a fixed 32-slot circular
 * queue of past weapons, and a table that gives input-to-output connections fixed IDs. Initialize
 * must run first, because it loads the counters and builds the table and queue that the other
 * methods read. EvolveNewCPPN chooses a source for a new weapon by chance: a spawning-pool file, a
 * fresh random network, or a fitness-weighted roulette over active players' weapons and the queue.
 * It then fills the caller's CPPN in place. MoveArchiveToSpawningPool and GeneratecgNEATStats are
 * batch jobs over files on disk.
 */
using System;
using System.IO;
using System.Collections.Generic;

public static class cgNEATManager
{
    /// <summary>
    /// These counters hand out IDs by post-increment. LoadcgNEATParameters reads them from the
    /// parameter file and SavecgNEATParameters writes them back.
    /// </summary>
    public static int nextCppnID = 1000;
    public static int nextNodeID = 1000;
    public static int nextConnectionID = 1000;
    /// <summary>
    /// Upper bound for random spawning-pool picks, whose lower bound is 10.
    /// MoveArchiveToSpawningPool raises it as archived CPPNs join the pool.
    /// </summary>
    public static int maxSpawningPoolID = 350;
    public static int nextArchiveID = 1000;

    //******** Mutation Parameters ********
    public static float initialConnectionWeightRange = 1.0f;
    public static float weightMutationRange = 2.0f;
    public static float newConnectionWeightRange = 2.0f;
    public static float chanceToMutateActivationFunctions = 0.15f;
    public static float chanceToAddConnections = 0.3f;
    public static float chanceToAddNode = 0.4f;

    //******** Weapon Evolution Parameters ********
    public static float chanceToGetSpawningPoolWeapon = 0.1f; //get cppn form pregenerated list
    /// <summary>
    /// Both thresholds are compared against a single roll in EvolveNewCPPN, so they are cumulative:
    /// only a roll in [0.1, 0.2) gives a random weapon, about ten percent of uniform rolls rather
    /// than twenty.
    /// </summary>
    public static float chanceToGetRandomWeapon = 0.2f;
    public static float chanceToGetEvolvedWeapon = 1.0f;

    //******** cppn Parameters ********
    public static int maxActivationFunctions = 7;    
    public static int minStartInnerNodes = 1;
    public static int maxStartInnerNodes = 3;
    public static int minStartConnections = 2;
    public static int maxStartConnections = 4;
    /// <summary>
    /// Node index and constant value passed as the bias input to CPPN resets, copies and file
    /// loads.
    /// </summary>
    public static int biasNode = 3;
    public static float biasValue = 0.5f;

    private static int[] activePlayerList = new int[32];
    private static int[] activePlayerFitness = new int[32];

    /// <summary>
    /// Fixed ring of 32 CPPNs, filled from the spawning pool in Initialize and overwritten by
    /// AddToWeaponQueue. nextWeaponQueueID is the next slot to overwrite, so the oldest entry is
    /// replaced first.
    /// </summary>
    private static CPPN[] weaponQueue = new CPPN[32];
    private static int nextWeaponQueueID = 0;

    /// <summary>
    /// Rows of {input index, output index, connection ID} for every input-output pair, built in
    /// Initialize. GetNextConnectionID searches these rows so that such connections get the same ID
    /// in every CPPN.
    /// </summary>
    private static List<int[]> InputOutputConnectionIDTable; 

    public static void Initialize()
    {        
        // Parameters load before the queue is filled, so the random pool picks use the loaded
        // maxSpawningPoolID.
        LoadcgNEATParameters();

        int count = 0;
        int inputNodes = 4;
        int outputNodes = 5;
        InputOutputConnectionIDTable = new List<int[]>();
        for (int inodes = 0; inodes < inputNodes; inodes++)
        {
            for (int onodes = 0; onodes < outputNodes; onodes++)
            {
                // IDs run row by row, so input i and output o get i * 5 + o. For example, input 2
                // with output 3 gets 13, and the 20 pairs use IDs 0 to 19.
                int[] indices = new int[3] { inodes, onodes, count };
                InputOutputConnectionIDTable.Add(indices);
                count++;
            }
        }

        //32 total weapon queue items ready at startup
        for (int i = 0; i < weaponQueue.Length; i++)
        {           
            // Every slot gets an object here. Later code only overwrites slot contents, and the
            // fitness sums and roulette read each slot directly.
            weaponQueue[i] = new CPPN();
            weaponQueue[i].LoadFromSpawningPool(RNG.GetRandomInt(10, maxSpawningPoolID));
        }
    }

    public static void LoadcgNEATParameters()
    {
        try
        {
            // The file holds five lines of "name value" in the order SavecgNEATParameters writes
            // them. Only the second token of each line is parsed, so the names are not checked.
            string path = Globals.IOPath + "\\cgNEAT\\cgNEAT.txt";
            StreamReader sr = new StreamReader(path);
            string[] tokens;

            tokens = sr.ReadLine().Split();
            nextCppnID = int.Parse(tokens[1]);
            tokens = sr.ReadLine().Split();
            nextNodeID = int.Parse(tokens[1]);
            tokens = sr.ReadLine().Split();
            nextConnectionID = int.Parse(tokens[1]);
            tokens = sr.ReadLine().Split();
            maxSpawningPoolID = int.Parse(tokens[1]);
            tokens = sr.ReadLine().Split();
            nextArchiveID = int.Parse(tokens[1]);
            sr.Close();
            Globals.refToMain.WriteToEventLog("cgNEAT parameters loaded.");
        }
        catch
        {
            // Any failure, such as a missing file, too few lines or a bad number, lands here and
            // resets all five counters, including any already parsed. The pool bound falls back to
            // 200, not to the field's initial 350.
            Globals.refToMain.WriteToErrorLog(" *Exception loading NEAT parameters.");
            nextCppnID = 1000;
            nextConnectionID = 1000;
            nextNodeID = 1000;
            maxSpawningPoolID = 200;
            nextArchiveID = 1000;
        }
    }

    public static void SavecgNEATParameters()
    {
        try
        {
            // Writes the current counter values in the layout LoadcgNEATParameters expects.
            string path = Globals.IOPath + "\\cgNEAT\\cgNEAT.txt";
            StreamWriter sw = new StreamWriter(path);
            sw.WriteLine("nextCPPNID " + nextCppnID.ToString());
            sw.WriteLine("nextNodeID " + nextNodeID.ToString());
            sw.WriteLine("nextConnectionID " + nextConnectionID.ToString());
            sw.WriteLine("maxSpawningPoolID " + maxSpawningPoolID.ToString());
            sw.WriteLine("nextArchiveID " + nextArchiveID.ToString());
            
            sw.Flush();
            sw.Close();
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception saving cgNEAT parameters.");
            // The fallback writes the same current values, not defaults. It has no handler of its
            // own, so an exception it raises reaches the caller.
            WriteDefaultCGNEATFile();
        }
    }

    public static void WriteDefaultCGNEATFile()
    {
        string path = Globals.IOPath + "\\cgNEAT\\cgNEAT.txt";
        StreamWriter sw = new StreamWriter(path);
        sw.WriteLine("nextCPPNID " + nextCppnID.ToString());
        sw.WriteLine("nextNodeID " + nextNodeID.ToString());
        sw.WriteLine("nextConnectionID " + nextConnectionID.ToString());
        sw.WriteLine("maxSpawningPoolID " + maxSpawningPoolID.ToString());
        sw.WriteLine("nextArchiveID " + nextArchiveID.ToString());

        sw.Flush();
        sw.Close();
    }

    public static void EvolveNewCPPN(CPPN c)
    {
        // The thresholds are checked in ascending order. For example, r = 0.05 loads a pool
        // weapon, r = 0.15 builds a random one, and r = 0.5 goes to the roulette.
        float rand = RNG.GetRandomFloat(0.0f, 1.0f);
        Globals.refToMain.WriteToCgNeatLog(Environment.NewLine + "New weapon evolution request.");
        if (rand < chanceToGetSpawningPoolWeapon)
        {
            LoadRandomCPPNFromSpawningPool(c);
            Globals.refToMain.WriteToCgNeatLog("Choose SPAWNING POOL weapon r = " + rand.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return;
        }
        else if (rand < chanceToGetRandomWeapon)
        {
            // The reset uses 4 inputs and 5 outputs, the same sizes used to build the connection
            // ID table.
            c.Reset(4, 5, cgNEATManager.biasNode, cgNEATManager.biasValue);
            Globals.refToMain.WriteToCgNeatLog("Choose RANDOM weapon r = " + rand.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return;
        }

        Globals.refToMain.WriteToCgNeatLog("Choose PLAYER OR WEAPON QUEUE item r = " + rand.ToString(System.Globalization.CultureInfo.InvariantCulture));

        // Both totals are recomputed on every request, so the roulette reflects the current
        // players and queue contents.
        int playerTotal = ComputeTotalPlayerWeaponFitness();
        int weaponQueueTotal = ComputeTotalWeaponQueueFitness();

        Globals.refToMain.WriteToCgNeatLog("Total player weapon fitness: " + playerTotal.ToString());        
        Globals.refToMain.WriteToCgNeatLog("Total weapon queue fitness: " + weaponQueueTotal.ToString());

        //create roulette using combines totals of player weapons and weapon queue
        int rouletteRoll = RNG.GetRandomInt(0, playerTotal + weaponQueueTotal);
        Globals.refToMain.WriteToCgNeatLog("Roulette roll: " + rouletteRoll.ToString());

        //choose if combined weapon list
        if (rouletteRoll < playerTotal)
        {           
            EvolveNewCPPNFromPlayerList(c, rouletteRoll);
        }
        else
        {         
            EvolveNewCPPNFromWeaponQueue(c, rouletteRoll - playerTotal);
        }
    }

    /// <summary>
    /// Sums the fitness of all three weapons of each active player, in the same order
    /// EvolveNewCPPNFromPlayerList walks them. On any exception it logs and returns 0, which leaves
    /// the roulette to the queue alone.
    /// </summary>
    public static int ComputeTotalPlayerWeaponFitness()
    {
        try
        {
            //compute total weapon fitness of current active players
            int total = 0;
            for (int i = 0; i < GALLAVOServer.playerList.Count; i++)
            {
                if (GALLAVOServer.playerList[i].active)
                {
                    for(int j=0;j<3;j++)
                    {
                        total += GALLAVOServer.playerList[i].cppnArray[j].fitness;
                    }
                }
            }

            return total;
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception in ComputeTotalPlayerWeaponFitness().");
            return 0;
        }
    }

    /// <summary>
    /// Sums fitness over all 32 queue slots; any exception gives 0.
    /// </summary>
    public static int ComputeTotalWeaponQueueFitness()
    {
        try
        {
            //compute total weapon fitness of the weapon queue
            int total = 0;
            for (int i = 0; i < weaponQueue.Length; i++)
            {                
                    total += weaponQueue[i].fitness;                                
            }

            return total;
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception in ComputeTotalWeaponQueueFitness().");
            return 0;
        }
    }

    /// <summary>
    /// Walks active players' weapons, accumulating fitness, and takes the first weapon where the
    /// running total reaches the roll. With fitnesses 5, 0 and 10, roll 5 picks the first weapon
    /// and roll 6 picks the third, skipping the zero-fitness one. If no weapon reaches the roll,
    /// the method returns with c untouched.
    /// </summary>
    public static void EvolveNewCPPNFromPlayerList(CPPN c, int rouletteRoll)
    {
        int total = 0;
        for (int i = 0; i < GALLAVOServer.playerList.Count; i++)
        {
            if (GALLAVOServer.playerList[i].active)
            {
                for (int j = 0; j < 3; j++)
                {
                    total += GALLAVOServer.playerList[i].cppnArray[j].fitness;                    

                    if (total >= rouletteRoll)
                    {
                        Globals.refToMain.WriteToCgNeatLog("Selected " + GALLAVOServer.playerList[i].name + " weapon " + j.ToString() + " for evolution.");

                        //don't select a starter weapon for evolution - choose from generic spawning pool instead           
                        if (GALLAVOServer.playerList[i].cppnArray[j].id < 10)
                        {
                            LoadRandomCPPNFromSpawningPool(c);
                            Globals.refToMain.WriteToCgNeatLog("Selected item is starter weapon, selecting from spawning pool.");
                        }
                        else
                        {
                            c.EvolveFromTargetCPPN(GALLAVOServer.playerList[i].cppnArray[j]);
                        }
                        return;
                    }
                }
            }
        }
    }    

    //increments index for circular buffer
    public static void AddToWeaponQueue(Player p)
    {
        // Copies each of the player's three weapons with an ID of 10 or more into the next slot,
        // so one call can overwrite up to three of the oldest entries.
        for (int i = 0; i < 3; i++)
        {
            //don't save starter weapons to queue
            if (p.cppnArray[i].id >= 10)
            {
                weaponQueue[nextWeaponQueueID].CopyTargetCPPN(p.cppnArray[i], cgNEATManager.biasNode, cgNEATManager.biasValue);
                // Fitness is assigned explicitly so the slot carries the source weapon's weight in
                // later roulette draws.
                weaponQueue[nextWeaponQueueID].fitness = p.cppnArray[i].fitness;
                nextWeaponQueueID++;
                // Wraps the write index, so after slot 31 the next write goes to slot 0.
                nextWeaponQueueID = nextWeaponQueueID % (weaponQueue.Length);
            }           
        }
    }

    /// <summary>
    /// Uses the same cumulative roulette as the player search, walking slots 0 to 31 in slot order
    /// rather than in order of insertion.
    /// </summary>
    public static void EvolveNewCPPNFromWeaponQueue(CPPN c, int rouletteRoll)
    {       
        int total = 0;
        for (int i = 0; i < weaponQueue.Length; i++)
        {           
            total += weaponQueue[i].fitness;

            if (total >= rouletteRoll)
            {               
                c.EvolveFromTargetCPPN(weaponQueue[i]);

                Globals.refToMain.WriteToCgNeatLog("Roll: " + rouletteRoll.ToString() + ". Selected weapon queue item (" + i.ToString() + ")" + weaponQueue[i].id.ToString() + ":" + weaponQueue[i].fitness.ToString());
                Globals.refToMain.WriteToCgNeatLog(cgNEATManager.ToStringWeaponQueue());
                return;
            }
        }

        // Fallback when no running total reaches the roll: slot 0 becomes the parent.
        c.EvolveFromTargetCPPN(weaponQueue[0]);
    }

    /// <summary>
    /// Returns the current counter and then advances it. With nextCppnID at 1000, it returns 1000
    /// and leaves 1001.
    /// </summary>
    public static int GetNextCppnID()
    {
        nextCppnID++;
        return nextCppnID - 1;
    }

    /// <summary>
    /// Indices 0 to 8 are returned unchanged as their own IDs, so those nodes share IDs across all
    /// CPPNs. Any higher index gets a fresh ID from the counter.
    /// </summary>
    public static int GetNextNodeID(int nodeIndex)
    {
        if (nodeIndex < 9)
            return nodeIndex;

        nextNodeID++;
        return nextNodeID - 1;
    }

    /// <summary>
    /// A connection between two nodes below 9 takes its fixed ID from the table, so 1 to 4 gives 9.
    /// Such a pair with no table row, like 7 to 8, gives -1. Any other pair gets a fresh ID.
    /// </summary>
    public static int GetNextConnectionID(int from, int to)
    {
        if (from < 9 && to < 9)
        {
            for (int i = 0; i < cgNEATManager.InputOutputConnectionIDTable.Count; i++)
            {
                if (InputOutputConnectionIDTable[i][0] == from && InputOutputConnectionIDTable[i][1] == to)
                {
                    return InputOutputConnectionIDTable[i][2];
                }                
            }
            return -1;
        }
        else
        {
            nextConnectionID++;
            return nextConnectionID - 1;
        }
    }

    public static int GetNextArchiveID()
    {
        nextArchiveID++;
        return nextArchiveID - 1;
    }

    public static void LoadRandomCPPNFromSpawningPool(CPPN c)
    {
        // Pool indices start at 10, which skips the starter IDs below 10.
        int index = RNG.GetRandomInt(10, cgNEATManager.maxSpawningPoolID);
        c.LoadFromSpawningPool(index);
    }

    /// <summary>
    /// Copies every archive file that loads, from cppn0 to cppn(nextArchiveID - 1), into the
    /// spawning pool under new IDs after the current maximum, with parent, shot and fitness stats
    /// cleared.
    /// </summary>
    public static void MoveArchiveToSpawningPool()
    {
        CPPN c = new CPPN();
        string path;

        int copiedCPPNIndex = cgNEATManager.maxSpawningPoolID + 1; //start one after the end of the current pool
        for (int i = 0; i < nextArchiveID; i++)
        {
            path = Globals.IOPath + "\\Archive\\cppn" + i.ToString() + ".txt";

            //load it
            if (c.LoadFromFile(path, cgNEATManager.biasNode, cgNEATManager.biasValue))
            {
                Globals.refToMain.WriteToCgNeatLog("Copying archive item " + i.ToString() + " to new spawning pool id " + copiedCPPNIndex.ToString());

                //update stats and save it to disk           
                c.id = copiedCPPNIndex;
                c.parentID = 0;
                c.shotsFired = 0;
                c.fitness = 0;
                c.SaveToFile(Globals.IOPath + "\\SpawningPool\\cppn" + copiedCPPNIndex.ToString() + ".txt");

                // Only successful copies advance the index, so failed files leave no gaps in the
                // new pool IDs.
                copiedCPPNIndex++; //move to next cppn to copy
            }
            else
            {
                Globals.refToMain.WriteToErrorLog("Failed to load archive item " + i.ToString() + " skipping that file.");
            }
        }

        //Increment the spawn pool counter, move the archived cppns to spawn pool, reset archived cppns counter
        cgNEATManager.nextArchiveID = 0;
        // The new bound is the last ID written. With a bound of 350 and three archive files where
        // the second fails, IDs 351 and 352 are written and the bound becomes 352. If nothing
        // loads, the bound stays unchanged.
        cgNEATManager.maxSpawningPoolID = copiedCPPNIndex - 1;
        // Saved at once so the new bound and the reset archive counter are on disk for the next
        // LoadcgNEATParameters.
        SavecgNEATParameters();
    }

    /// <summary>
    /// Floats are formatted with the invariant culture so they print with a period as the decimal
    /// separator whatever the machine's locale.
    /// </summary>
    public static string ToStringStats()
    {
        string s = "";

        s += "Historical Markings:" + Environment.NewLine;
        s += "  next cppn id:" + cgNEATManager.nextCppnID.ToString() + Environment.NewLine;
        s += "  next node id:" + cgNEATManager.nextNodeID.ToString() + Environment.NewLine;
        s += "  next connection id:" + cgNEATManager.nextConnectionID.ToString() + Environment.NewLine;
        s += Environment.NewLine;

        s += "Spawning Pool / Archive:" + Environment.NewLine;
        s += "  max spawning pool id:" + cgNEATManager.maxSpawningPoolID.ToString() + Environment.NewLine;
        s += "  next archive id:" + cgNEATManager.nextArchiveID.ToString() + Environment.NewLine;
        s += Environment.NewLine;

        s += "Mutation: " + Environment.NewLine;
        s += "  initial connection weight range: " + cgNEATManager.initialConnectionWeightRange.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += "  new connection weight range: " + cgNEATManager.newConnectionWeightRange.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += "  connection weight mutation range: " + cgNEATManager.weightMutationRange.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += Environment.NewLine;

        s += "Bias: " + Environment.NewLine;
        s += "  bias node: " + cgNEATManager.biasNode.ToString() + Environment.NewLine;
        s += "  bias value: " + cgNEATManager.biasValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += Environment.NewLine;

        s += "Mutation Roulette: " + Environment.NewLine;
        s += "  mutate connection weights: 1.0" + Environment.NewLine;
        s += "  mutate activation function: " + cgNEATManager.chanceToMutateActivationFunctions.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += "  add connection: " + cgNEATManager.chanceToAddConnections.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += "  add node: " + cgNEATManager.chanceToAddNode.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += Environment.NewLine;

        s += "Weapon Evolution: " + Environment.NewLine;
        s += "  chance to get spawning pool cppn: " + cgNEATManager.chanceToGetSpawningPoolWeapon.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += "  chance to get random cppn: " + cgNEATManager.chanceToGetRandomWeapon.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
        s += "  chance to get evolved CPPN: 1.0" + Environment.NewLine;
        s += Environment.NewLine;

        s += "CPPNs: " + Environment.NewLine;
        s += "  number of activation functions: " + cgNEATManager.maxActivationFunctions.ToString() + Environment.NewLine;
        s += "  min start inner nodes: " + cgNEATManager.minStartInnerNodes.ToString() + Environment.NewLine;
        s += "  max start inner nodes: " + cgNEATManager.maxStartInnerNodes.ToString() + Environment.NewLine;
        s += "  min start connections: " + cgNEATManager.minStartConnections.ToString() + Environment.NewLine;
        s += "  max start connection: " + cgNEATManager.maxStartConnections.ToString() + Environment.NewLine;

        return s;
    }

    /// <summary>
    /// Scans every folder under Accounts and loads the player named by each folder. It then logs
    /// the level distribution, weapon counts and generation statistics over all accounts.
    /// </summary>
    public static void GeneratecgNEATStats()
    {
        Globals.refToMain.WriteToCgNeatLog("cgNEAT stats generation started ...");

        int s1 = 0;
        int s2 = 0;
        int s3 = 0;
        int s4 = 0;
        int s5 = 0;
        int s6 = 0;
        int s7 = 0;
        int s8 = 0;
        int s9 = 0;
        int s10 = 0;
        uint weaponFoundCount = 0;
        uint weaponPickedUpCount = 0;
        uint totalShotsFired = 0;
        uint starterGunKills = 0;
        int starterWeaponsAboveLevel50 = 0;
        int maxGeneration = 0;
        int totalGenerations = 0;
        int totalStarterWeapons = 0;
        int sumTotalPVPKills = 0;
        int maxPVPKills = 0;

        //foreach account folder
        string rootPath = Globals.IOPath + "\\Accounts\\";
        string[] accountFoldersPaths = Directory.GetDirectories(rootPath);
        foreach (string accountFolderPath in accountFoldersPaths)
        {
            Player player = new Player();
            int playerLevel = 1;
            int numberStarterWeapons = 0;

            // The account name is the folder path with the root prefix removed.
            string name = accountFolderPath.Replace(rootPath, "");

            //load player object
            bool exists = DataBaseManager.LoadPlayerFromDataBase(player, name);
            if (exists) //these should always be there, just an extra check
            {

                playerLevel = player.level;

                // Levels fall into 20-level bands. Level 45 is below 61 but not below 41, so it
                // counts in s3 (41-60); any level from 181 up lands in s10.
                if (player.level < 21)
                    s1++;
                else if (player.level < 41)
                    s2++;
                else if (player.level < 61)
                    s3++;
                else if (player.level < 81)
                    s4++;
                else if (player.level < 101)
                    s5++;
                else if (player.level < 121)
                    s6++;
                else if (player.level < 141)
                    s7++;
                else if (player.level < 161)
                    s8++;
                else if (player.level < 181)
                    s9++;
                else
                    s10++;

                weaponFoundCount += player.totalWeaponsFound;
                weaponPickedUpCount += player.totalWeaponsPickedUp;
                totalShotsFired += player.totalShotsFired;
                starterGunKills += player.totalStarterGunKills;
                sumTotalPVPKills += player.playerKills;
                if (player.playerKills > maxPVPKills)
                {
                    maxPVPKills = player.playerKills;
                }

                foreach (CPPN c in player.cppnArray)
                {
                    if (maxGeneration < c.generation)
                        maxGeneration = c.generation;

                    totalGenerations += c.generation;

                    if (c.id < 10)
                    {
                        totalStarterWeapons++;
                        // Summed below for players above level 50, this gives the number of
                        // starter weapons those players still hold.
                        numberStarterWeapons++;
                    }
                }

                // Strictly above 50, so players from level 51 upward count.
                if (playerLevel > 50)
                {
                    starterWeaponsAboveLevel50 += numberStarterWeapons;
                }
            }   
        }

        //compute average shots fired per weapon and generation per gun and total amount of generations per gun
        float averageShotsFiredPerGun;
        // With no looted weapons the average is set to 0 instead of dividing a float by zero.
        if (weaponPickedUpCount > 0)
        {
            averageShotsFiredPerGun = (float)totalShotsFired / (float)weaponPickedUpCount;
        }
        else
        {
            averageShotsFiredPerGun = 0.0f;
        }

        float averageGenPerGun;
        if (accountFoldersPaths.Length > 0)
        {
            // The denominator counts three weapons per account folder, including folders whose
            // player failed to load.
            averageGenPerGun = (float)totalGenerations / ((float)accountFoldersPaths.Length * 3.0f);
        }
        else
        {
            averageGenPerGun = 0.0f;
        }

        //output results
        Globals.refToMain.WriteToCgNeatLog("cgNEAT account analysis results: " + Environment.NewLine + Environment.NewLine +
                       "Total Accounts: " + accountFoldersPaths.Length.ToString() + Environment.NewLine +
                       "Level 1-20: " + s1.ToString() + Environment.NewLine +
                       "Level 21-40: " + s2.ToString() + Environment.NewLine +
                       "Level 41-60: " + s3.ToString() + Environment.NewLine +
                       "Level 61-80: " + s4.ToString() + Environment.NewLine +
                       "Level 81-100: " + s5.ToString() + Environment.NewLine +
                       "Level 101-120: " + s6.ToString() + Environment.NewLine +
                       "Level 121-140: " + s7.ToString() + Environment.NewLine +
                       "Level 141-160: " + s8.ToString() + Environment.NewLine +
                       "Level 161-180: " + s9.ToString() + Environment.NewLine +
                       "Level 181-200: " + s10.ToString() + Environment.NewLine +
                       "Total PVP Kills: " + sumTotalPVPKills.ToString() + Environment.NewLine +
                       "Max PVP Kills: " + maxPVPKills.ToString() + Environment.NewLine +
                       "Total Evolved CPPNs: " + weaponFoundCount.ToString() + Environment.NewLine +
                       "Total Looted Weapons: " + weaponPickedUpCount.ToString() + Environment.NewLine +
                       "Total Starter Weapons: " + totalStarterWeapons.ToString() + Environment.NewLine +
                       "Total Shots by all weapons: " + totalShotsFired.ToString() + Environment.NewLine +
                       "Total Starter Gun Kills: " + starterGunKills.ToString() + Environment.NewLine +
                       "Total Starter Guns Above Level 50: " + starterWeaponsAboveLevel50.ToString() + Environment.NewLine +
                       "Max Generation: " + maxGeneration.ToString() + Environment.NewLine +
                       "Total Generations: " + totalGenerations.ToString() + Environment.NewLine +
                       "Average Shots Fired Per Gun: " + averageShotsFiredPerGun.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine +
                       "Average Generations Per Gun: " + averageGenPerGun.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Writes one line per active player, listing "id:fitness" for each of the three weapons.
    /// </summary>
    public static string ToStringPlayerWeapons()
    {
        string s = Environment.NewLine + "==== " + "Player Weapons" + " ====" + Environment.NewLine;

        foreach (Player p in GALLAVOServer.playerList)
        {
            if (p.active)
            {
                for (int i = 0; i < 3;i++)
                {
                    s += " | " + p.cppnArray[i].id.ToString() + ":" + p.cppnArray[i].fitness.ToString();
                }
                s += Environment.NewLine;
            }
        }

        return s;
    }

    /// <summary>
    /// Lists all 32 slots in slot order as "[slot]id:fitness". Because the queue is a ring, the
    /// oldest entry sits at nextWeaponQueueID, not at slot 0.
    /// </summary>
    public static string ToStringWeaponQueue()
    {
        string s = Environment.NewLine + "==== " + "Weapon Queue" + " ====" + Environment.NewLine;

        int i = 0;
        foreach (CPPN c in weaponQueue)
        {
            s += "[" + i.ToString() + "]" + c.id.ToString() + ":" + c.fitness.ToString() + " ";
            i++;
        }

        return s;
    }
}
