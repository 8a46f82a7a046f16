using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// The client's weapon evolution settings and ID counters, with the server's values and its
/// cgNEAT.txt format, kept in Save/cgNEAT.txt. Weapons with an id below 10 are starter weapons.
/// </summary>
public static class cgNEATManager
{
    /// <summary>
    /// These five counters are read from and written back to Save/cgNEAT.txt, so the values here
    /// only hold until Initialize runs.
    /// </summary>
    private static int nextCppnID = 1000;
    private static int nextNodeID = 1000;
    private static int nextConnectionID = 1000;
    public static int maxSpawningPoolID = 350;
    private static int nextArchiveID = 1000;

    //******** Mutation Parameters ********
    public static float initialConnectionWeightRange = 1.0f;
    public static float weightMutationRange = 2.0f;
    public static float newConnectionWeightRange = 2.0f;
    public static float chanceToMutateActivationFunctions = 0.15f;
    public static float chanceToAddConnections = 0.3f;
    public static float chanceToAddNode = 0.4f;

    //******** Weapon Evolution Parameters ********
    private static float chanceToGetSpawningPoolWeapon = 0.1f; //get cppn form pregenerated list
    private static float chanceToGetRandomWeapon = 0.2f;

    //******** cppn Parameters ********
    public static int maxActivationFunctions = 7;
    public static int minStartInnerNodes = 1;
    public static int maxStartInnerNodes = 3;
    public static int minStartConnections = 2;
    public static int maxStartConnections = 4;
    public static int biasNode = 3;
    public static float biasValue = 0.5f;

    /// <summary>
    /// Each entry is {input index, output index, connection ID}.
    /// </summary>
    private static List<int[]> InputOutputConnectionIDTable;

    private static string path = Globals.IOPath + "/Save/cgNEAT.txt";

    public static void Initialize()
    {
        LoadCGNEATParameters();

        int count = 0;
        int inputNodes = 4;
        int outputNodes = 5;
        InputOutputConnectionIDTable = new List<int[]>();
        for (int inodes = 0; inodes < inputNodes; inodes++)
        {
            for (int onodes = 0; onodes < outputNodes; onodes++)
            {
                // Every direct input-output link gets a fixed ID from 0 to 19, as on the server.
                int[] indices = new int[3] { inodes, onodes, count };
                InputOutputConnectionIDTable.Add(indices);
                count++;
            }
        }
    }

    private static void LoadCGNEATParameters()
    {
        try
        {
            StreamReader sr = new StreamReader(path);
            string[] tokens;

            // Five "name value" lines in the order SaveCGNEATParameters writes them.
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
        }
        catch
        {
            Log.WriteToDebugLog("Error loading cgNEAT parameters: " + path);
            nextCppnID = 1000;
            nextConnectionID = 1000;
            nextNodeID = 1000;
            maxSpawningPoolID = 200;
            nextArchiveID = 1000;
        }
    }

    public static void SaveCGNEATParameters()
    {
        try
        {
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
            Log.WriteToDebugLog("Error saving cgNEAT parameters: " + path);
        }
    }

    /// <summary>
    /// Picks the parent of a found weapon with the server's chances: -1 for a spawning pool weapon,
    /// 3 for a random one, otherwise the player's weapon slot 0 to 2, chosen by fitness roulette.
    /// </summary>
    public static int ChooseParent()
    {
        float rand = RNG.GetRandomFloat(0.0f, 1.0f);
        if (rand < chanceToGetSpawningPoolWeapon)
            return -1;
        else if (rand < chanceToGetRandomWeapon)
            return 3;

        int playerTotal = 0;
        for (int j = 0; j < 3; j++)
        {
            playerTotal += Globals.player.weaponArray[j].cppn.fitness;
        }

        int rouletteRoll = RNG.GetRandomInt(0, playerTotal);
        int total = 0;
        for (int j = 0; j < 3; j++)
        {
            total += Globals.player.weaponArray[j].cppn.fitness;
            if (total >= rouletteRoll)
                return j;
        }
        return 0;
    }

    /// <summary>
    /// Returns the current value and then advances the counter. The node, connection and archive
    /// counters follow the same pattern.
    /// </summary>
    public static int GetNextCppnID()
    {
        nextCppnID++;
        return nextCppnID - 1;
    }

    public static int GetNextNodeID(int nodeIndex)
    {
        // Indices 0-8 are the fixed nodes (4 inputs plus 5 outputs) and keep their index as ID.
        if (nodeIndex < 9)
            return nodeIndex;

        nextNodeID++;
        return nextNodeID - 1;
    }

    public static int GetNextConnectionID(int from, int to)
    {
        // Pairs with both ends below 9 use the fixed table; any other such pair returns -1.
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
}
