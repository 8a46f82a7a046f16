using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Global data used between serveral different classes.
/// </summary>
public static class Globals
{
    /// <summary>
    /// Null until Initialize runs. The CPPN save and load error paths write through it, so
    /// Initialize has to run before any of them.
    /// </summary>
    public static MainForm refToMain;

    // In this case I wanted to ensure that all classes have initial
    // access to the main form's variables.
    public static void Initialize(MainForm mainForm)
    {
        refToMain = mainForm;
    }

    // Directory holding the executable.
    public static string IOPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

    public static float version = 1.259f;

    public static String serverName = "GALLAVO Server";

    public static String serverIP = "auto";

    public static string appId = "GALLAVO";

    public static int gameServerPort = 50005;

    public static string masterServerUrl = "http://masterserver.example/register";

    public static int maxPlayers = 32;

    public static int reserveSlots = 2;
}
/// <summary>
/// Compositional Pattern-Producing Network.
/// </summary>
public class CPPN
{
    /// <summary>
    /// New ids always come from cgNEATManager.GetNextCppnID. An evolved copy records the source's
    /// id here as its parentID.
    /// </summary>
    public int id;
    public int parentID;
    public int generation;
    /// <summary>
    /// Hard caps. Once a cap is reached, AddNode and AddConnection do nothing and raise no error.
    /// </summary>
    public static int maxNodes = 20;
    public static int maxConnections = 60;

    public int inputs;
    public int outputs;
    /// <summary>
    /// Starts at 1 in both constructors, but Clear sets it to 0. A cleared or copied network
    /// therefore has fitness 0 until something sets it.
    /// </summary>
    public int fitness;
    public int version;

    public int depth;

    // This is used to ensure that CPPNs that weren't fired can histroically compete normally in the tournament.
    public int shotsFired;

    /// <summary>
    /// Every method relies on this index layout: inputs at 0..inputs-1, outputs at
    /// inputs..inputs+outputs-1, and hidden nodes after that. Connections name nodes by these
    /// indexes, so removing or reordering nodes would make them point at the wrong nodes.
    /// </summary>
    public List<Node> nodes;
    public List<Connection> connections;

    #region Public CPPN API

    public CPPN()
    {
        id = 0;
        parentID = 0;
        generation = 0;
        inputs = 0;
        outputs = 0;
        depth = 0;
        shotsFired = 0;
        fitness = 1;
        version = 1;
        nodes = new List<Node>();
        connections = new List<Connection>();
    }
    public CPPN(int inputs, int outputs)
    {
        id = 0;
        parentID = 0;
        generation = 0;
        this.inputs = inputs;
        this.outputs = outputs;
        depth = 0;
        shotsFired = 0;
        fitness = 1;
        version = 1;
        nodes = new List<Node>();
        connections = new List<Connection>();
    }
    // Needed when when a CPPN gets loaded. This keeps us from having to re-allocate lists all the time.
    public void Clear()
    {
        id = 0;
        parentID = 0;
        generation = 0;
        inputs = 0;
        outputs = 0;
        depth = 0;
        shotsFired = 0;
        // version is left as it was, and fitness drops to 0 rather than the constructors' 1.
        fitness = 0;
        connections.Clear();
        nodes.Clear();
    }
    // Checks whether a connection between the two nodes already exists.
    public bool ConnectionExists(int from, int to)
    {
        foreach (Connection c in connections)
        {
            // Direction matters: a→b and b→a count as different connections.
            if (c.from == from && c.to == to)
            {
                return true;
            }
        }

        return false;
    }
    // Some basic error checking, then adds the connection.
    public void AddConnection(int from, int to, float weight)
    {
        // Sanity/hard limit check.
        if (connections.Count < maxConnections)
        { 
            // Sanity/no duplicates check.
            // Another node between two fully connected nodes would break the constraint of no more
            // than 1 connection between any two nodes.
            if (!ConnectionExists(from, to))
            {
                Connection newConnection = new Connection(from, to, weight);
                // The marking comes from the manager keyed by the endpoint pair. The overload
                // below keeps a given marking instead.
                newConnection.historicalMarking = cgNEATManager.GetNextConnectionID(from, to);
                connections.Add(newConnection);
            }
        }
    }
    // Some basic error checking, then adds the connection.
    public void AddConnection(int from, int to, float weight, int historicalMarking)
    {
        // Sanity/hard limit check.
        if (connections.Count < maxConnections)
        {
            // Sanity/no duplicates check.
            // Another node between two fully connected nodes would break the constraint of no more
            // than 1 connection between any two nodes.
            if (!ConnectionExists(from, to))
            {
                Connection newConnection = new Connection(from, to, weight, historicalMarking);
                connections.Add(newConnection);
            }
        }
    }
    // Basic error checking then adds the node.
    public void AddNode()
    {
        if (nodes.Count < maxNodes)
        {
            Node newNode = new Node();
            // The id is requested by the node's position in the list.
            newNode.historicalMarking = cgNEATManager.GetNextNodeID(nodes.Count);
            nodes.Add(newNode);
        }
    }
    // Basic error checking then adds the node.
    public void AddNode(int activationFunction)
    {
        if (nodes.Count < maxNodes)
        {
            Node newNode = new Node(activationFunction);
            newNode.historicalMarking = cgNEATManager.GetNextNodeID(nodes.Count);
            nodes.Add(newNode);
        }
    }
    // Basic error checking then adds the node.
    public void AddNode(int activationFunction, int historicalMarking)
    {
        if (nodes.Count < maxNodes)
        {
            Node newNode = new Node(activationFunction, historicalMarking);
            nodes.Add(newNode);
        }
    }
    // Adds a new node with a connection from the first node and a connection to the second node.
    public void AddNodeBetween(int from, int to, float weightRange)
    {
        // Both indexes must exist. A node is only placed between a pair whose rows climb from the
        // first to the second.
        if (nodes.Count < maxNodes && nodes[from].row < nodes[to].row)
        {
            // The node is appended, so nodes.Count - 1 is its index in the next two calls. If the
            // connection cap is hit, the node can end up with one connection or none.
            AddNode();
            AddConnection(from, nodes.Count - 1, RNG.GetRandomFloat(-weightRange, weightRange));
            AddConnection(nodes.Count - 1, to, RNG.GetRandomFloat(-weightRange, weightRange));

            // ComputeCPPNDepth may rebuild the whole network through Reset when depth reaches 10.
            // Nothing after it should assume the graph just built is still there.
            ComputeCPPNDepth();
            ComputeRows();
        }
    }
    // Tries a few times to add a connection between two randomly chosen nodes.
    public void AddRandomConnection(float weightRange)
    {
        if (connections.Count < maxConnections)
        {
            // Hidden nodes may act as sources only once there are at least three of them.
            // Otherwise the loop below uses only inputs as sources.
            if (nodes.Count > inputs + outputs + 2)
            {
                // Up to ten tries. If no pair passes the checks, no connection is added.
                for (int i = 0; i < 10; i++)
                {
                    int from = RNG.GetRandomInt(0, nodes.Count - outputs);

                    // This if ensures the connections will always allow a path from the input to at least 1 of the outputs. 
                    if (from >= inputs)
                    {
                        // A draw landing past the inputs is moved into the hidden range, so an
                        // output is never the source.
                        from = RNG.GetRandomInt(inputs + outputs, nodes.Count - 1);
                    }

                    // Targets start after the inputs, so an input never receives a connection.
                    int to = RNG.GetRandomInt(inputs, nodes.Count - 1);

                    if (from != to && !ConnectionExists(from, to))
                    {
                        // Every edge added here climbs to a higher row, so edges made this way can
                        // never close a loop.
                        if (nodes[from].row < nodes[to].row)
                        {
                            AddConnection(from, to, RNG.GetRandomFloat(-weightRange, weightRange));
                            break;
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 10; i++)
                {
                    int from = RNG.GetRandomInt(0, inputs - 1);
                    int to = RNG.GetRandomInt(inputs, nodes.Count - 1);

                    if (from != to && !ConnectionExists(from, to))
                    {
                        if (nodes[from].row < nodes[to].row)
                        {
                            AddConnection(from, to, RNG.GetRandomFloat(-weightRange, weightRange));
                            break;
                        }
                    }
                }
            }

            ComputeCPPNDepth();
            ComputeRows();
        }
    }
    // Tries a few times to add a node between two randomly chosen nodes.
    public void AddRandomNode(float weightRange)
    {
        // Leaves room for the two connections AddNodeBetween adds.
        if (nodes.Count < maxNodes && connections.Count < maxConnections - 1)
        {
            for (int i = 0; i < 10; i++)
            {
                int from = RNG.GetRandomInt(0, nodes.Count - 1);
                int to = RNG.GetRandomInt(inputs, nodes.Count - 1);

                if (nodes.Count < maxNodes && nodes[from].row < nodes[to].row)
                {
                    AddNodeBetween(from, to, weightRange);
                    break;
                }
            }
        }
    }
    // helper method to allow new weight to be specified.
    public void ModifyConnection(int connectionIndex, float weight)
    {
        // connectionIndex is a position in connections. The weight is replaced, not shifted.
        connections[connectionIndex].weight = weight;
    }
    // Helper method to evolve the CPPN from the previous CPPN instance.
    public void EvolveFromTargetCPPN(CPPN cppnToEvolveFrom)
    {
        // Order matters. After the copy, id still holds the source's id, which becomes parentID
        // before a fresh id is taken.
        CopyTargetCPPN(cppnToEvolveFrom, cgNEATManager.biasNode, cgNEATManager.biasValue);
        parentID = id;
        id = cgNEATManager.GetNextCppnID();
        Evolve();
    }
    // Central CPPN evolution method. uses the RNG and chances from the cgNEATManager to decide what evolution / mutation to apply.
    public void Evolve()
    {
        // Present all improvements as generational (even when the previous CPPN lost a battle)
        // as the improvements help even when you've lost the tournament etc.
        ++generation;

        // Reset for new tournament.
        shotsFired = 0;

        MutateRandomWeights(cgNEATManager.weightMutationRange);

        // One draw is tested against the three chances in turn, so they act as rising cumulative
        // thresholds. For example, with 0.2, 0.5 and 0.6: 20% activation change, 30% new
        // connection, 10% new node, 40% weights only.
        float activation = RNG.GetRandomFloat(0f, 1f);
        if (activation < cgNEATManager.chanceToMutateActivationFunctions)
        {
            MutateRandomActivationFunction();
        }
        else if (activation < cgNEATManager.chanceToAddConnections)
        {
            AddRandomConnection(cgNEATManager.newConnectionWeightRange);
        }
        else if (activation < cgNEATManager.chanceToAddNode)
        {
            AddRandomNode(cgNEATManager.newConnectionWeightRange);
        }
    }
    // http://accu.org/index.php/journals/521
    // fast array processing
    // This method is where CPPNs provide visual output.
    public void Activate()
    {
        // One pass for each level of depth.
        for (int j = 0; j < depth; j++) {
            // reset all accumulators in output and in hidden
            for (int i = inputs; i < nodes.Count; i++)
            {
                // Accumulators restart on every pass, and all nodes are summed before any is
                // activated, so each pass reads the data left by the previous pass. After depth
                // passes, a signal has crossed the longest input-to-output path. With depth 0
                // nothing is computed. Input data is never overwritten.
                nodes[i].accumulator = 0;
            }
            // integrate inputs by hidden or output node
            foreach (Connection i in connections)
            {
                int to = i.to;
                int from = i.from;
                nodes[to].accumulator += nodes[from].data * i.weight;
            }
            // activate the hidden or output node
            for (int i = inputs; i < nodes.Count; i++)
            {
                nodes[i].function_ptr();
            }
        }
    }
    #endregion CPPN API
    #region Private CPPN API
    //This is needed if we're going to exceed the depth limit.
    public void Reset(int number_of_inputs, int number_of_outputs, int biasIndex, float biasValue)
    {
        Clear();

        id = cgNEATManager.GetNextCppnID();
        inputs = number_of_inputs;
        outputs = number_of_outputs;

        // Establish core inputs and outputs
        for (int i = 0; i < inputs; i++)
        {
            AddNode();
        }

        for (int i = 0; i < outputs; i++)
        {
            AddNode();
        }

        // Now that we have a minimum topology, lets compute the rows, this is needed by the graph crafting that is to come.
        ComputeRows();

        int startingNodes = RNG.GetRandomInt(cgNEATManager.minStartInnerNodes, cgNEATManager.maxStartInnerNodes);
        // Mutate randomly to get some inner nodes.
        for (int i = 0; i < startingNodes; i++)
        {
            int from = RNG.GetRandomInt(0, inputs - 1);
            int to = RNG.GetRandomInt(inputs, nodes.Count - 1);
            // Creates new node and adds 2 connections.
            AddNodeBetween(from, to, cgNEATManager.initialConnectionWeightRange);
        }

        // Also add a number of connections.
        int startingConnections = RNG.GetRandomInt(cgNEATManager.minStartConnections, cgNEATManager.maxStartConnections);
        for (int i = 0; i < startingConnections; i++)
        {
            // Adds a random connection.
            AddRandomConnection(cgNEATManager.initialConnectionWeightRange);
        }

        // Set the bias node's value.
        nodes[biasIndex].data = biasValue;

        // Randomizes the generation count.
        for (int i = 0; i < RNG.GetRandomInt(1, 5); i++)
        {
            Evolve();
        }
    }
    /// <summary>
    /// A null source leaves this network unchanged. shotsFired and fitness are not copied; Clear
    /// leaves both at 0.
    /// </summary>
    public void CopyTargetCPPN(CPPN cppnToCopy, int biasIndex, float biasValue)
    {
        // Sanity check.
        if (cppnToCopy != null)
        {
            Clear();

            id = cppnToCopy.id;
            parentID = cppnToCopy.parentID;
            generation = cppnToCopy.generation;
            inputs = cppnToCopy.inputs;
            outputs = cppnToCopy.outputs;
            foreach (Node i in cppnToCopy.nodes)
            {
                AddNode(i.activationFunction, i.historicalMarking);
            }
            foreach (Connection i in cppnToCopy.connections)
            {
                AddConnection(i.from, i.to, i.weight, i.historicalMarking);
            }

            nodes[biasIndex].data = biasValue;
            ComputeCPPNDepth();
            ComputeRows();
        }
    }
    // Shifts every connection weight by a random amount within the range.
    public void MutateRandomWeights(float range)
    {
        foreach (Connection i in connections)
        {
            i.weight += RNG.GetRandomFloat(-range, range);
        }
    }
    // Changes the activation function of a random non-input node.
    public void MutateRandomActivationFunction()
    {
        if (nodes.Count > inputs)
        {
            int randomIndex = RNG.GetRandomInt(inputs, nodes.Count - 1);
            nodes[randomIndex].RandomizeActivationFunction();
        }
    }
    // Determines how deep is this computational feature graph
    public void ComputeCPPNDepth()
    {
        int i;
        int branchDepth = 0;
        int currentDepth = 0;

        // We limit the search to valid paths leading to an output.
        if (nodes.Count >= inputs + outputs)
        {
            for (i = inputs; i < inputs + outputs; i++)
            {
                branchDepth = ComputeNodeDepth(i, 0);
                if (branchDepth > currentDepth)
                {
                    currentDepth = branchDepth;
                }
            }

            // Same limit as the cap in ComputeNodeDepth. Example: input → hidden → output gives
            // depth 2.
            if (currentDepth >= 10)
            {
                // Rebuilds with a fixed 4 inputs and 5 outputs, whatever the counts were before.
                Reset(4, 5, cgNEATManager.biasNode, cgNEATManager.biasValue);

                // Do no other processing after a reset (that way we don't chain resets)
                return;
            }
            depth = currentDepth;
        }
    }
    private int ComputeNodeDepth(int nodeIndex, int nodeDepth)
    {
        int maxDepth = 0;
        // Caps the recursion, which also stops it running forever if connections form a loop.
        if (nodeDepth >= 10)
        {
            return 10;
        }
        foreach (Connection i in connections)
        {
            if (i.to == nodeIndex)
            {
                int branchDepth = 1 + ComputeNodeDepth(i.from, (1 + nodeDepth));
                if (branchDepth > maxDepth)
                {
                    maxDepth = branchDepth;
                }
            }
        }
        return maxDepth;
    }
    //Visual layout of the CPPN
    public void ComputeRows()
    {
        // Inputs sit at row 0 and outputs at row 1. Each hidden node goes to the midpoint of a
        // placed source and a placed target; if several pairs qualify, the last one wins. Example:
        // a node between an input and an output gets 0.5, and a node between that node and an
        // output gets 0.75.
        if (inputs > 0 && outputs > 0)
        {
            int m;

            for (m = 0; m < inputs; m++)
            {
                nodes[m].row = 0.0f;
            }
            for (m = inputs; m < inputs + outputs; m++)
            {
                nodes[m].row = 1.0f;
            }

            // now all inner nodes
            for (m = inputs + outputs; m < nodes.Count; m++)
            {
                nodes[m].row = -1.0f;
            }
            for (m = inputs + outputs; m < nodes.Count; m++)
            {
                bool lockout = true;
                foreach (Connection k in connections)
                {
                    if (k.to == m && nodes[k.from].row != -1.0f)
                    {
                        foreach (Connection j in connections)
                        {
                            if (j.from == m && nodes[j.to].row != -1.0f)
                            {
                                nodes[m].row = (nodes[k.from].row + nodes[j.to].row) / 2.0f;
                                lockout = false;
                            }
                        }
                    }
                }
                // Hidden nodes are placed in index order. The first one with no placed source and
                // target stops the pass, and it and every later hidden node keep row -1.
                if (lockout)
                {
                    return;
                }
            }
        }
    }
    #endregion Private CPPN API

    #region Persistence API

    public bool SaveToFile(string fileName)
    {
        try
        {
            StreamWriter outputFile = new StreamWriter(fileName);

            // Header order is fixed. LoadFromFile reads these eight lines by position, not by
            // name.
            outputFile.WriteLine("version " + version.ToString());
            outputFile.WriteLine("id " + id.ToString());
            outputFile.WriteLine("parentID " + parentID.ToString());
            outputFile.WriteLine("generation " + generation.ToString());
            outputFile.WriteLine("inputs " + inputs.ToString());
            outputFile.WriteLine("outputs " + outputs.ToString());
            outputFile.WriteLine("shotsFired " + shotsFired.ToString());
            outputFile.WriteLine("fitness " + fitness.ToString());

            foreach(Node n in nodes)
            {
                outputFile.WriteLine("node " + n.activationFunction.ToString() + " " + n.historicalMarking.ToString());
            }
            foreach (Connection c in connections)
            {
                int fromHistoricalMarking = nodes[c.from].historicalMarking;
                int toHistoricalMarking = nodes[c.to].historicalMarking;

                // The weight uses the invariant culture so the file reads back under any locale.
                // from and to are node indexes. The loader reads the marking in field 4 and
                // ignores the two endpoint markings after it.
                outputFile.WriteLine("connection " + c.from.ToString() + " " + c.to.ToString() + " " + c.weight.ToString(System.Globalization.CultureInfo.InvariantCulture) + 
                    " " + c.historicalMarking.ToString() + " " + fromHistoricalMarking.ToString() + " " + toHistoricalMarking.ToString());
            }

            outputFile.Flush();
            outputFile.Close();
            outputFile.Dispose();
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception saving weapon: " + fileName);
            return false;
        }
        return true;
    }
    public bool LoadFromFile(string fileName, int biasIndex, float biasValue)
    {
        //Reset the cppn data
        Clear();

        try
        {
            StreamReader inputFile = new StreamReader(fileName);
            // Header information
            char[] delimiters = new char[0];
            string line = inputFile.ReadLine();
            // An empty separator array makes Split break the line on whitespace.
            string[] args = line.Split(delimiters);
            // A missing header line makes ReadLine return null and this parse throw, which lands
            // in the catch below.
            version = Int32.Parse(args[1]);

            line = inputFile.ReadLine();
            args = line.Split(delimiters);
            id = Int32.Parse(args[1]);

            line = inputFile.ReadLine();
            args = line.Split(delimiters);
            parentID = Int32.Parse(args[1]);

            line = inputFile.ReadLine();
            args = line.Split(delimiters);
            generation = Int32.Parse(args[1]);

            line = inputFile.ReadLine();
            args = line.Split(delimiters);
            inputs = Int32.Parse(args[1]);

            line = inputFile.ReadLine();
            args = line.Split(delimiters);
            outputs = Int32.Parse(args[1]);

            line = inputFile.ReadLine();
            args = line.Split(delimiters);
            shotsFired = Int32.Parse(args[1]);

            line = inputFile.ReadLine();
            args = line.Split(delimiters);
            fitness = Int32.Parse(args[1]);

            // Entries go through AddNode and AddConnection, so anything past the caps, and any
            // duplicate connection, is dropped without error.
            while (inputFile.Peek() >= 0)
            {
                line = inputFile.ReadLine();
                args = line.Split(delimiters);
                // An unknown tag, including a blank line, empties the network and returns false.
                // This path skips the spawning-pool fallback the catch uses.
                if (args[0] == "node")
                {
                    // Short node and connection lines carry no marking, so a fresh one is issued.
                    if (args.Length == 2)
                    {
                        AddNode(Int32.Parse(args[1]));
                    }
                    else
                    {
                        AddNode(Int32.Parse(args[1]), Int32.Parse(args[2]));
                    }
                }
                else if (args[0] == "connection")
                {
                    if (args.Length == 4)
                    {
                        AddConnection(Int32.Parse(args[1]), Int32.Parse(args[2]), float.Parse(args[3], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        AddConnection(Int32.Parse(args[1]), Int32.Parse(args[2]), float.Parse(args[3], System.Globalization.CultureInfo.InvariantCulture), 
                            Int32.Parse(args[4]));
                    }
                }
                else
                {
                    inputFile.Close();
                    Clear();
                    return false;
                }
            }
            inputFile.Close();

            // Throws if the loaded network has no node at biasIndex, which also triggers the
            // fallback.
            nodes[biasIndex].data = biasValue;
            ComputeCPPNDepth();
            ComputeRows();
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception loading CPPN from file " + fileName);
            // This instance is refilled from pool 3, yet the caller still gets false.
            if (!loadingSpawningPool)
            {
                LoadFromSpawningPool(3);
            }
            return false;
        }
        return true;
    }

     
    private bool loadingSpawningPool = false;

    public void LoadFromSpawningPool(int spawningPoolID)
    {
        string fileName = Globals.IOPath + @"\SpawningPool\cppn" + spawningPoolID.ToString() + ".txt";
        bool loaded;
        loadingSpawningPool = true;
        try
        {
            loaded = LoadFromFile(fileName, cgNEATManager.biasNode, cgNEATManager.biasValue);
        }
        finally
        {
            loadingSpawningPool = false;
        }
        if (loaded)
        {
            // A pool network starts fresh, whatever counts its file stored.
            shotsFired = 0;
            fitness = 1;
        }
        else
        {
            Globals.refToMain.WriteToErrorLog(" *Failed to load Spawning Pool id " + spawningPoolID.ToString());

            // If the pool file is rejected, a random 4-input, 5-output network is built instead.
            Reset(4, 5, cgNEATManager.biasNode, cgNEATManager.biasValue);
        }
    }
    public void SaveToArchive()
    {
        // The archive number is used up even if the save fails.
        int archiveCounter = cgNEATManager.GetNextArchiveID();
        string fileName = Globals.IOPath + @"\Archive\cppn" + archiveCounter.ToString() + ".txt";
        try
        {
            SaveToFile(fileName);
            Globals.refToMain.WriteToEventLog("Saved to archive as " + fileName);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception saving to archive.");
        }
    }

    #endregion Persistence API

    #region To Strings

    public string ToStringData()
    {
        return "Neuralium Isotope: " + id.ToString() + Environment.NewLine +
            "Parent: " + parentID.ToString() + Environment.NewLine + 
            "Generation: " + generation.ToString() + Environment.NewLine +
            "Depth: " + depth.ToString() + Environment.NewLine +
            "Shots Fired: " + shotsFired.ToString() + Environment.NewLine +
            "Fitness: " + fitness.ToString();
    }
    public string ToStringNodes()
    {
        string message = nodes.Count.ToString() + " nodes:" + Environment.NewLine;
        foreach (Node n in nodes)
        {
            message += n.ToString() + Environment.NewLine;
        }
        return message;
    }
    public string ToStringConnections()
    {
        string message = connections.Count.ToString() + " connections: " + Environment.NewLine;
        foreach (Connection c in connections)
        {
            message += c.ToString() + Environment.NewLine;
        }
        return message;
    }
    public override string ToString()
    {
        return ToStringData() + Environment.NewLine +
            ToStringNodes() + Environment.NewLine +
            ToStringConnections();
    }
    #endregion To Strings
}
