/*
 * Holds a small feed-forward neural network as index-ordered node and connection lists, evolves it
 * by random mutation, runs it, and saves or restores it as text. Nodes are laid out as inputs
 * first, then outputs, then hidden nodes, and connections refer to nodes by those list positions.
 * After a structural change the same three steps follow: ComputeCPPNDepth sets how many passes
 * Activate runs, ComputeRows gives each node a layer value that new connections must climb, and
 * GenerateGraph rebuilds the drawing. Reset, copying and the loaders all start from Clear and
 * rebuild the lists through the capped Add helpers, which either take historical markings from
 * cgNEATManager or keep the ones supplied.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using System.Collections.Generic;

//The creative engine of the game. This Artificial Neural Network is responsible for creating
//procedurally generated weapons.
public class CPPN
{
    /// <summary>
    /// Issued by cgNEATManager.GetNextCppnID in Reset and EvolveFromTargetCPPN; copies and loads
    /// keep the source's value.
    /// </summary>
    public int id;
    /// <summary>
    /// Set to the source's id when a child is made by EvolveFromTargetCPPN, so it points one step
    /// back in the lineage.
    /// </summary>
    public int parentID;
    /// <summary>
    /// Incremented once per Evolve call, including the calls Reset makes while building a fresh
    /// network.
    /// </summary>
    public int generation;
    /// <summary>
    /// Number of leading entries in nodes that are inputs; Activate never writes their data, so the
    /// caller must set it before activating.
    /// </summary>
    public int inputs;
    /// <summary>
    /// Number of output nodes, stored directly after the inputs at indexes inputs to inputs +
    /// outputs - 1.
    /// </summary>
    public int outputs;
    /// <summary>
    /// The constructors and the spawning-pool and archive loaders set 1, Clear and CopyTargetCPPN
    /// set 0; otherwise it is copied or read from a file, and Evolve leaves it alone.
    /// </summary>
    public int fitness;
    /// <summary>
    /// Written as the first header value and read back by both loaders; Clear leaves it unchanged.
    /// </summary>
    public int version;
    /// <summary>
    /// Number of propagation passes Activate makes, set by ComputeCPPNDepth to the longest chain of
    /// connections ending at an output.
    /// </summary>
    public int depth;
    /// <summary>
    /// Zeroed by Evolve and CopyTargetCPPN, kept by CopyTargetCPPNWithFitness, and stored in the
    /// saved header.
    /// </summary>
    public int shotsFired;
    /// <summary>
    /// Drawing of the network, rebuilt from scratch by GenerateGraph after structural changes.
    /// </summary>
    public Graph graph;
    /// <summary>
    /// Order carries meaning: inputs, then outputs, then hidden nodes in creation order;
    /// connections hold indexes into this list, so entries must not be reordered or removed one by
    /// one.
    /// </summary>
    public List<Node> nodes;
    /// <summary>
    /// Directed, weighted links by node index, with at most one per ordered from/to pair.
    /// </summary>
    public List<Connection> connections;

    /// <summary>
    /// Shared caps for every CPPN; the Add helpers silently do nothing once a cap is reached, so
    /// callers cannot assume an add happened.
    /// </summary>
    public static int maxNodes = 20;
    public static int maxConnections = 60;

    /// <summary>
    /// Leaves the network empty with zero inputs and outputs; Reset or a loader must run before
    /// ComputeRows or Activate do anything useful.
    /// </summary>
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
        graph = new Graph();
        nodes = new List<Node>();
        connections = new List<Connection>();
    }

    /// <summary>
    /// Only records the input and output counts; no nodes are created, so Reset or a loader is
    /// still needed to build the network.
    /// </summary>
    public CPPN(int inputs, int outputs)
    {
        //setup CPPN
        this.id = 0;
        this.parentID = 0;
        this.generation = 0;
        this.inputs = inputs;
        this.outputs = outputs;
        this.depth = 0;
        this.shotsFired = 0;
        this.fitness = 1;
        this.version = 1;
        this.nodes = new List<Node>();
        this.connections = new List<Connection>();
        this.graph = new Graph();
    }

    //returns this CPPN to its default lowest complexity unconnected state, as a featureless essense.
    public void Clear()
    {
        // Fitness becomes 0 here, unlike the constructors' 1, and version is left as it was.
        id = 0;
        parentID = 0;
        generation = 0;
        this.inputs = 0;
        this.outputs = 0;
        this.depth = 0;
        this.shotsFired = 0;
        this.fitness = 0;

        connections.Clear();
        nodes.Clear();
        // With no nodes GenerateGraph only empties the graph, so the drawing is cleared as well.
        GenerateGraph();
    }

    //so as not to try to add duplicate connections
    public bool ConnectionExists(int from, int to)
    {
        // Linear scan in which direction matters, so a connection from 2 to 9 does not block one
        // from 9 to 2.
        foreach (Connection c in connections)
        {
            if ((c.from == from) && (c.to == to))
            {
                return true;
            }
        }
        return false;
    }

    //helper for new connections
    public void AddConnection(int from, int to, float weight)
    {
        // Duplicates and additions past maxConnections are dropped without notice; a new
        // connection gets its marking from cgNEATManager for this from/to pair.
        if ((connections.Count < maxConnections) && (!ConnectionExists(from, to)))
        {
            Connection c = new Connection(from, to, weight);
            c.historicalMarking = cgNEATManager.GetNextConnectionID(from, to);
            connections.Add(c);
        }
    }

    //helper for loading connections
    public void AddConnection(int from, int to, float weight, int historicalMarking)
    {
        // Same limits as above, but the supplied marking is kept so a copied or loaded genome
        // keeps its history.
        if ((connections.Count < maxConnections) && (!ConnectionExists(from, to)))
        {
            Connection c = new Connection(from, to, weight, historicalMarking);
            connections.Add(c);
        }
    }

    //helper for new node
    public void AddNode()
    {
        if (nodes.Count < maxNodes)
        {
            Node n = new Node();
            // The marking is requested with the index the node is about to take.
            n.historicalMarking = cgNEATManager.GetNextNodeID(nodes.Count);
            nodes.Add(n);
        }
    }

    //helper for creating/loading specific node
    public void AddNode(int activationFunction)
    {
        if (nodes.Count < maxNodes)
        {
            Node n = new Node(activationFunction);
            n.historicalMarking = cgNEATManager.GetNextNodeID(nodes.Count);
            nodes.Add(n);
        }
    }

    //helper for loading specific node
    public void AddNode(int activationFunction, int historicalMarking)
    {
        if (nodes.Count < maxNodes)
        {
            // The marking comes from the caller rather than from cgNEATManager.
            Node n = new Node(activationFunction, historicalMarking);
            nodes.Add(n);
        }
    }

    //Create a node between two nodes while not overloading, and update the network
    public void AddNodeBetween(int from, int to, float weightRange)
    {
        // The row test makes the new path run from a lower layer to a higher one, keeping the
        // network feed-forward. Example: input (row 0) to output (row 1) passes, output to input
        // is refused. Any existing direct from-to connection is left in place.
        if ((nodes.Count < maxNodes) && (nodes[from].row < nodes[to].row))
        {
            AddNode();
            // The new node is the last entry, so nodes.Count - 1 is its index; either connection
            // can still be dropped if maxConnections is reached.
            AddConnection(from, nodes.Count - 1, RNG.GetRandomFloat(-weightRange, weightRange));
            AddConnection(nodes.Count - 1, to, RNG.GetRandomFloat(-weightRange, weightRange));
            // ComputeCPPNDepth may Reset the whole network if the new chain reaches ten, after
            // which rows and graph describe the fresh one.
            ComputeCPPNDepth();
            ComputeRows();
            GenerateGraph();
        }
    }

    //create a connection in the CPPN
    public void AddRandomConnection(float weightRange)
    {
        if (connections.Count < maxConnections)
        {
            // More than two hidden nodes enables the wider search below; otherwise sources are
            // inputs only. Example: 4 inputs and 5 outputs with 12 nodes gives 12 > 11, so hidden
            // sources are allowed.
            if (nodes.Count > (inputs + outputs + 2))
            {
                //give it a few tries at generating a new connection
                for (int i = 0; i < 10; i++)
                {
                    //get a from that isn't always an input or output
                    int from = RNG.GetRandomInt(0, nodes.Count - outputs);
                    // A first draw landing past the inputs is redrawn among hidden nodes, so the
                    // source is never an output.
                    if (from >= inputs)
                    {
                        from = RNG.GetRandomInt(inputs + outputs, nodes.Count - 1);
                    }
                    // and get a legal to node
                    int to = RNG.GetRandomInt(inputs, nodes.Count - 1);
                    // The row test rejects backward and same-layer links; after ten failed tries
                    // nothing is added, but the network is still recomputed below.
                    if ((from != to) && (!ConnectionExists(from, to)) && (nodes[from].row < nodes[to].row))
                    {
                        //if found a valid connection then add it
                        AddConnection(from, to, RNG.GetRandomFloat(-weightRange, weightRange));
                        //no need to look for more connections
                        break;
                    }
                }
            }
            else
            {
                //give it a few tries at generating a new connection
                for (int i = 0; i < 10; i++)
                {
                    //"from" must be an input
                    int from = RNG.GetRandomInt(0, inputs - 1);
                    // and get a legal to node
                    int to = RNG.GetRandomInt(inputs, nodes.Count - 1);
                    if ((from != to) && (!ConnectionExists(from, to)) && (nodes[from].row < nodes[to].row))
                    {
                        //if found a valid connection then add it
                        AddConnection(from, to, RNG.GetRandomFloat(-weightRange, weightRange));
                        //no need to look for more connections
                        break;
                    }
                }
            }
            //update network
            ComputeCPPNDepth();
            ComputeRows();
            GenerateGraph();
        }
    }

    //create a node in the CPPN
    public void AddRandomNode(float weightRange)
    {
        // Needs room for one node and two connections, since AddNodeBetween adds both.
        if (nodes.Count < maxNodes && connections.Count < maxConnections - 1)
        {
            //give it a few tries at generating a new peice of node genetics
            for (int i = 0; i < 10; i++)
            {
                //get any from node
                int from = RNG.GetRandomInt(0, nodes.Count - 1);
                // and get a legal to node
                int to = RNG.GetRandomInt(inputs, nodes.Count - 1);
                // AddNodeBetween repeats this check; the first passing pair ends the search, and
                // ten misses add nothing.
                if ((nodes.Count < maxNodes) && (nodes[from].row < nodes[to].row))
                {
                    AddNodeBetween(from, to, weightRange);
                    return;
                }
            }
        }
    }

    public void MutateRandomWeights(float range)
    {
        foreach (Connection c in connections)
        {
            // Each weight gets independent uniform noise, and this step puts no bound on the
            // result.
            c.weight += RNG.GetRandomFloat(-range, range);
        }
    }

    public void MutateRandomActivationFunction()
    {
        if (nodes.Count > inputs)
        {
            // Inputs are excluded, so only an output or hidden node can change function; the graph
            // is rebuilt because its labels show function names.
            int node = RNG.GetRandomInt(inputs, nodes.Count - 1);
            nodes[node].RandomizeActivationFunction();
            GenerateGraph();
        }
    }

    //HELPERS-----------------------------------------

    //Depth is required for proper activation.
    public void ComputeCPPNDepth()
    {
        //depth is the maximum depth of any connected properly inputs and outputs.
        int max = 0;
        int nodeDepth = 0;
        // With fewer nodes than inputs plus outputs, such as right after Clear, depth is left as
        // it was.
        if (nodes.Count >= inputs + outputs)
        {
            for (int output = inputs; output < inputs + outputs; output++)
            {
                // Example: connections 0 to 9 and 9 to 4 give output 4 a depth of 1 + (1 + 0) = 2,
                // so Activate runs two passes.
                nodeDepth = ComputeNodeDepth(output, 0);
                if (nodeDepth > max)
                {
                    max = nodeDepth;
                }
            }
            // A chain of ten or more, which includes any cycle reached backwards from an output
            // since ComputeNodeDepth stops there, replaces this network with a fresh random one of
            // 4 inputs and 5 outputs.
            if (max >= 10)
            {
                Reset(4, 5, cgNEATManager.biasNode, cgNEATManager.biasValue);
            }
            else
            {
                depth = max;
            }
        }
    }

    //helper function to find the longest maximum depth of the node
    private int ComputeNodeDepth(int nodeIndex, int nodeDepth)
    {
        int max = 0;
        // Cap on recursion so cycles terminate; each caller then adds one, so a capped walk
        // reports at least 10.
        if (nodeDepth > 10)
        {
            return 10;
        }

        foreach (Connection c in connections)
        {
            if (c.to == nodeIndex)
            {
                // Follows every incoming connection backwards; a node with no incoming connection
                // returns 0.
                int depth = 1 + ComputeNodeDepth(c.from, 1 + nodeDepth);
                if (depth > max)
                {
                    max = depth;
                }
            }
        }
        return max;
    }

    //Rows describe the position of a node in the column. Required for the graph visualization.
    public void ComputeRows()
    {
        // Skipped while inputs or outputs are zero, as after Clear; otherwise nodes must already
        // hold at least inputs + outputs entries.
        if (inputs > 0 && outputs > 0)
        {
            for (int i = 0; i < inputs; i++)
            {
                nodes[i].row = 0f;
            }
            for (int i = inputs; i < inputs + outputs; i++)
            {
                nodes[i].row = 1f;
            }
            for (int i = inputs + outputs; i < nodes.Count; i++)
            {
                // -1 marks a hidden node as not yet placed.
                nodes[i].row = -1f;
            }

            // Hidden nodes are placed in index order, so a node can only use neighbours placed
            // before it.
            for (int i = inputs + outputs; i < nodes.Count; i++)
            {
                bool lastOne = true;
                foreach (Connection c in connections)
                {
                    // Every placed source is paired with every placed target, and the last pair
                    // found sets the row. Example: between an input (0) and an output (1) the row
                    // is 0.5; a later node between that node (0.5) and an output (1) gets 0.75.
                    if (c.to == i && nodes[c.from].row != -1)
                    {
                        foreach (Connection d in connections)
                        {
                            if (d.from == i && nodes[d.to].row != -1)
                            {
                                nodes[i].row = (nodes[c.from].row + nodes[d.to].row) / 2;
                                lastOne = false;
                            }
                        }
                    }
                }
                // Stops at the first hidden node with no placed source and target pair, leaving it
                // and all later hidden nodes at -1.
                if (lastOne == true)
                {
                    break;
                }
            }
        }
    }

    //completely refreshes the CPPN to a default state
    public void Reset(int number_of_inputs, int number_of_outputs, int biasIndex, float biasValue)
    {
        // Clear zeroes inputs and outputs, so the counts are set again after it.
        Clear();
        this.id = cgNEATManager.GetNextCppnID();
        this.inputs = number_of_inputs;
        this.outputs = number_of_outputs;

        // Inputs and outputs are created first so they take the leading indexes the rest of the
        // class relies on.
        for (int i = 0; i < inputs; i++)
        {
            AddNode();
        }
        for (int i = 0; i < outputs; i++)
        {
            AddNode();
        }
        
        // Rows are needed now because AddNodeBetween only links a lower row to a higher one.
        ComputeRows();

        int startInnerNodes = RNG.GetRandomInt(cgNEATManager.minStartInnerNodes, cgNEATManager.maxStartInnerNodes);
        for (int i = 0; i < startInnerNodes; i++)
        {
            // Each starting hidden node sits between a random input and a random output or earlier
            // hidden node; draws that fail the row test add nothing.
            int from = RNG.GetRandomInt(0, inputs - 1);
            int to = RNG.GetRandomInt(inputs, nodes.Count - 1);
            AddNodeBetween(from, to, cgNEATManager.initialConnectionWeightRange);
        }

        int startConnections = RNG.GetRandomInt(cgNEATManager.minStartConnections, cgNEATManager.maxStartConnections);
        for (int i = 0; i < startConnections; i++)
        {
            AddRandomConnection(cgNEATManager.initialConnectionWeightRange);
        }

        //give the bias node its value
        nodes[biasIndex].data = biasValue;
        // The upper limit is drawn again each time the loop condition is tested, so the number of
        // Evolve calls is not one uniform draw between the bounds.
        for (int i = 0; i < RNG.GetRandomInt(1, 5); i++)
        {
            Evolve();
        }
    }

    //completely refreshes this CPPN to a cloned version of another CPPN
    public void CopyTargetCPPN(CPPN cppnToCopy, int biasIndex, float biasValue)
    {
        // A null source leaves this CPPN unchanged.
        if (cppnToCopy != null)
        {
            Clear();
            this.id = cppnToCopy.id;
            this.parentID = cppnToCopy.parentID;
            this.generation = cppnToCopy.generation;
            this.inputs = cppnToCopy.inputs;
            this.outputs = cppnToCopy.outputs;
            // The copy starts its own evaluation, so fitness and shot count are not inherited.
            this.fitness = 0;
            this.shotsFired = 0;

            foreach (Node n in cppnToCopy.nodes)
            {
                // Nodes are added in the source's order with their markings, so the copied
                // connection indexes point at the same nodes.
                AddNode(n.activationFunction, n.historicalMarking);
            }
            foreach (Connection c in cppnToCopy.connections)
            {
                AddConnection(c.from, c.to, c.weight, c.historicalMarking);
            }

            //give the bias node its value
            nodes[biasIndex].data = biasValue;
           
            // Clear set depth to 0, so it has to be recomputed before Activate does anything.
            ComputeCPPNDepth();
            ComputeRows();
            GenerateGraph();
        }
    }

    //completely refreshes this CPPN to a cloned version of another CPPN, keeping its fitness
    public void CopyTargetCPPNWithFitness(CPPN cppnToCopy, int biasIndex, float biasValue)
    {
        if (cppnToCopy != null)
        {
            Clear();
            this.id = cppnToCopy.id;
            this.parentID = cppnToCopy.parentID;
            this.generation = cppnToCopy.generation;
            this.inputs = cppnToCopy.inputs;
            this.outputs = cppnToCopy.outputs;
            // Unlike CopyTargetCPPN, fitness and shot count come across with the structure.
            this.fitness = cppnToCopy.fitness;
            this.shotsFired = cppnToCopy.shotsFired;

            foreach (Node n in cppnToCopy.nodes)
            {
                AddNode(n.activationFunction, n.historicalMarking);
            }
            foreach (Connection c in cppnToCopy.connections)
            {
                AddConnection(c.from, c.to, c.weight, c.historicalMarking);
            }

            //give the bias node its value
            nodes[biasIndex].data = biasValue;

            ComputeCPPNDepth();
            ComputeRows();
            GenerateGraph();
        }
    }

    //creates a copy of parent, with all evolutions applied
    public void EvolveFromTargetCPPN(CPPN cppnToEvolveFrom)
    {
        // Uses the manager's bias settings rather than caller-supplied ones.
        CopyTargetCPPN(cppnToEvolveFrom, cgNEATManager.biasNode, cgNEATManager.biasValue);
        // The copied id becomes the parent before a new id is issued; in the other order the child
        // would name itself as parent.
        this.parentID = this.id;
        this.id = cgNEATManager.GetNextCppnID();
        Evolve();
    }

    //Evolve the phenotype
    public void Evolve()
    {
        // Only the shot count restarts here; fitness is kept.
        generation++;
        shotsFired = 0;
        MutateRandomWeights(cgNEATManager.weightMutationRange);
        // One draw picks at most one structural change, with the chances read as cumulative
        // limits. Example: with limits 0.1, 0.4 and 0.6, x = 0.3 adds a connection and x = 0.7
        // changes only weights. A limit not above the one before it is never chosen.
        float x = RNG.GetRandomFloat(0F, 1F);
        if (x < cgNEATManager.chanceToMutateActivationFunctions)
        {
            MutateRandomActivationFunction();
        }
        else if (x < cgNEATManager.chanceToAddConnections)
        {
            AddRandomConnection(cgNEATManager.newConnectionWeightRange);
        }
        else if (x < cgNEATManager.chanceToAddNode)
        {
            AddRandomNode(cgNEATManager.newConnectionWeightRange);
        }
        ComputeCPPNDepth();
        ComputeRows();
        GenerateGraph();
    }

    //activate the CPPN
    public void Activate()
    {
        //activate hidden and output nodes
        int i = 0;
        int to = 0;
        int from = 0;
        // Each pass moves signals one connection further, so depth passes carry the inputs along
        // the longest chain to the outputs; with depth 0 nothing changes.
        for (int d = 0; d < depth; d++)
        {
            for (i = inputs; i < nodes.Count; i++)
            {
                // Accumulators restart each pass while data still holds the previous pass's
                // values, so all connections in a pass read the same snapshot.
                nodes[i].accumulator = 0;
            }
            foreach (Connection c in connections)
            {
                to = c.to;
                from = c.from;
                nodes[to].accumulator += nodes[from].data * c.weight;
            }
            for (i = inputs; i < nodes.Count; i++) // avoid the first N inputs
            {
                // Called only for non-input nodes, so this method never changes input data, such
                // as a bias value stored at an input index.
                nodes[i].function_ptr();
            }
        }
    }

    //-------------------------------------------------------------SAVING & OPENING

    //save to the provided location
    public bool SaveToFile(string fileName)
    {
        StreamWriter textOut;
        try
        {
            // Format: eight "key value" header lines in a fixed order, then one line per node,
            // then one per connection; both loaders depend on this order.
            textOut = new StreamWriter(fileName);
            textOut.WriteLine("version " + version);
            textOut.WriteLine("id " + id);
            textOut.WriteLine("parentID " + parentID);
            textOut.WriteLine("generation " + generation);
            textOut.WriteLine("inputs " + inputs);
            textOut.WriteLine("outputs " + outputs);
            textOut.WriteLine("shotsFired " + shotsFired);
            textOut.WriteLine("fitness " + fitness);
            
            foreach (Node n in nodes)
            {
                // Node line holds the activation function, then the marking.
                textOut.WriteLine("node " + n.activationFunction.ToString() + " " + n.historicalMarking.ToString());
            }
            int from = 0;
            int to = 0;
            foreach (Connection c in connections)
            {
                // The markings of the two end nodes are appended after the connection's own; the
                // loaders skip them.
                from = nodes[c.from].historicalMarking;
                to = nodes[c.to].historicalMarking;
                // The weight uses invariant culture so the decimal separator matches the loaders'
                // invariant float.Parse.
                textOut.WriteLine("connection " + c.from.ToString() + " " + c.to.ToString() + " " + c.weight.ToString(CultureInfo.InvariantCulture)
                + " " + c.historicalMarking.ToString() + " " + from.ToString() + " " + to.ToString());
            }
            textOut.Flush();
            textOut.Close(); 
        }
        catch (Exception)
        {
            // Any failure, such as an unwritable path, is reported and turned into false.
            MessageQueue.AddBigMessage("Error saving Weapon.");
            return false;
        }
        return true;
    }

    //saves a file to the Steam Cloud Storage
    public bool SaveToFileSteam(string fileName)
    {
        try
        {
            string saveData;
            saveData = "";
            // Same text layout as SaveToFile, built as one string with "\n" line endings.
            saveData += "version " + version.ToString() + "\n";
            saveData += "id " + id.ToString() + "\n";
            saveData += "parentID " + parentID.ToString() + "\n";
            saveData += "generation " + generation.ToString() + "\n";
            saveData += "inputs " + inputs.ToString() + "\n";
            saveData += "outputs " + outputs.ToString() + "\n";
            saveData += "shotsFired " + shotsFired.ToString() + "\n";
            saveData += "fitness " + fitness.ToString() + "\n";
            foreach (Node n in nodes)
            {
                saveData += "node " + n.activationFunction.ToString() + " " + n.historicalMarking.ToString() + "\n";
            }
            int from = 0;
            int to = 0;
            foreach (Connection c in connections)
            {
                from = nodes[c.from].historicalMarking;
                to = nodes[c.to].historicalMarking;
                saveData += "connection " + c.from.ToString() + " " + c.to.ToString() + " " + c.weight.ToString(CultureInfo.InvariantCulture)
                + " " + c.historicalMarking.ToString() + " " + from.ToString() + " " + to.ToString() + "\n"; ;
            }

            // This extra character is used as a terminator when reading a file
            saveData += "\0";
            // The result of the Steam storage call is returned as this method's result.
            return SteamManager.SaveFileOnRemoteStorage(fileName, saveData);
        }
        catch
        {
            MessageQueue.AddBigMessage("Error saving Weapons to Steam Cloud.");
            return false;
        }
    }

    public bool LoadFromSteam(string fileName, int biasIndex, float biasValue, int spawningPoolID)
    {
        try
        {
            //if the file doesn't exist, grab something from the repository
            if (!SteamManager.FileExists(fileName))
            {
                // A missing cloud file is not treated as an error; a spawning-pool entry is loaded
                // instead.
                LoadFromSpawningPool(spawningPoolID);
            }
            else
            {
                Clear();

                //if it does exist, import the save data
                string loadData = SteamManager.GetFileOnRemoteStorage(fileName);

                //turn the load data into a string array to go through
                char[] delimiterChars = { ' ', '\r', '\n' };
                // Splitting on space, CR and LF and dropping empty pieces gives one token stream:
                // header keys sit at even indexes and values at odd ones, so values are read from
                // 1 to 15 and the body starts at token 16. Keys are not checked.
                string[] loadDataArray = loadData.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);

                //set header data
                this.version = int.Parse(loadDataArray[1]);
                this.id = int.Parse(loadDataArray[3]);
                this.parentID = int.Parse(loadDataArray[5]);
                this.generation = int.Parse(loadDataArray[7]);
                this.inputs = int.Parse(loadDataArray[9]);
                this.outputs = int.Parse(loadDataArray[11]);
                this.shotsFired = int.Parse(loadDataArray[13]);
                this.fitness = int.Parse(loadDataArray[15]);

                //the rest is the CPPN
                int index = 16;
                // A node takes 3 tokens and a connection 7; anything else, such as the "\0" token
                // written as terminator, ends the body.
                while (index < loadDataArray.Length)
                {
                    if (loadDataArray[index] == "node")
                    {
                        AddNode(int.Parse(loadDataArray[index + 1]), int.Parse(loadDataArray[index + 2]));
                        index += 3;
                    }
                    else if (loadDataArray[index] == "connection")
                    {
                        AddConnection(int.Parse(loadDataArray[index + 1]), int.Parse(loadDataArray[index + 2]), 
                            float.Parse(loadDataArray[index + 3], CultureInfo.InvariantCulture), int.Parse(loadDataArray[index + 4]));
                        //we ignore 5 and 6 because they are historical marking data, but no longer needed by this CPPN
                        index += 7;
                    }
                    else
                    {
                        break;
                    }
                }

                // biasIndex must lie within the loaded node list, otherwise the exception goes to
                // the catch below.
                nodes[biasIndex].data = biasValue;

                ComputeCPPNDepth();
                ComputeRows();
                GenerateGraph();
            }

            return true;
        }
        catch
        {
            // Any parse or Steam error falls back to the spawning pool, and true is still
            // returned, so this method returns true on every path.
            LoadFromSpawningPool(spawningPoolID);
            return true;
        }
    }

    //loads desired file
    public bool LoadFromFile(string fileName, int biasIndex, float biasValue)
    {
        // Cleared before reading, so a failure partway never mixes old and new structure.
        Clear();
        try
        {
            StreamReader textReader = new StreamReader(fileName);
            string[] data;

            // Header lines are read by position; a missing line makes ReadLine return null and the
            // resulting exception is handled below.
            data = textReader.ReadLine().Split();
            this.version = int.Parse(data[1]);

            data = textReader.ReadLine().Split();
            this.id = int.Parse(data[1]);
            
            data = textReader.ReadLine().Split();
            this.parentID = int.Parse(data[1]);

            data = textReader.ReadLine().Split();
            this.generation = int.Parse(data[1]);

            data = textReader.ReadLine().Split();
            this.inputs = int.Parse(data[1]);

            data = textReader.ReadLine().Split();
            this.outputs = int.Parse(data[1]);

            data = textReader.ReadLine().Split();
            this.shotsFired = int.Parse(data[1]);

            data = textReader.ReadLine().Split();
            this.fitness = int.Parse(data[1]);

            while (textReader.Peek() >= 0)
            {
                data = textReader.ReadLine().Split();
                if (data[0] == "node")
                {
                    // Node lines without a marking get a new one from cgNEATManager.
                    if (data.Length == 2)
                    {
                        AddNode(int.Parse(data[1]));
                    }
                    else
                    {
                        AddNode(int.Parse(data[1]), int.Parse(data[2]));
                    }
                    
                }
                else if (data[0] == "connection")
                {
                    // Connection lines with four fields get a new marking; longer lines use field
                    // 4 and ignore the end-node markings after it.
                    if (data.Length == 4)
                    {
                        AddConnection(int.Parse(data[1]), int.Parse(data[2]), float.Parse(data[3], CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        AddConnection(int.Parse(data[1]), int.Parse(data[2]), float.Parse(data[3], CultureInfo.InvariantCulture), int.Parse(data[4]));
                    }
                }
                else
                {
                    //file corrupt
                    Clear();
                    // An unknown first field, including a blank line since Split then yields one
                    // empty field, leaves this CPPN empty and returns false.
                    return false;
                }
            }
            textReader.Close();

            // biasIndex must exist in the loaded list, or the catch replaces the network.
            nodes[biasIndex].data = biasValue;

            ComputeCPPNDepth();
            ComputeRows();
            GenerateGraph();
        }
        catch (Exception)
        {
            MessageQueue.AddBigMessage("Error loading from " + fileName);
            // An exception gives a fresh random 4-input, 5-output network, unlike the bad-line
            // case above, which leaves this CPPN empty.
            Reset(4, 5, cgNEATManager.biasNode, cgNEATManager.biasValue);
            return false;
        }
        return true;
    }

    //Load the root variants into this Weapon. Indexed by an integer.
    public void LoadFromSpawningPool(int spawningPoolID)
    {
        // File number spawningPoolID in the spawning-pool folder under Globals.IOPath.
        string filePath = Globals.IOPath + @"/Save/SpawningPool/cppn" + spawningPoolID.ToString() + ".txt";
        if (LoadFromFile(filePath, cgNEATManager.biasNode, cgNEATManager.biasValue))
        {
            // The saved shot count and fitness are overridden so a loaded weapon starts its
            // evaluation fresh.
            this.shotsFired = 0;
            this.fitness = 1;
        }
        else
        {
            // On failure the CPPN stays as LoadFromFile left it: empty after a bad line, random
            // after an exception.
            MessageQueue.AddPriorityBigMessage("Load from Spawning Pool failed.");
        }
    }

    //Load an archived variant into this Weapon. Indexed by an integer.
    public void LoadFromArchive(int spawningPoolID)
    {
        string filePath = Globals.IOPath + @"/Save/Archive/cppn" + spawningPoolID.ToString() + ".txt";
        if (LoadFromFile(filePath, cgNEATManager.biasNode, cgNEATManager.biasValue))
        {
            this.shotsFired = 0;
            this.fitness = 1;
        }
        else
        {
            MessageQueue.AddPriorityBigMessage("Load from Archive failed.");
        }
    }

    //DEV: Used to add items to the Archive
    public void SaveToArchive()
    {
        // The file number comes from cgNEATManager.GetNextArchiveID, in the same folder scheme
        // LoadFromArchive reads.
        int archiveId = cgNEATManager.GetNextArchiveID();
        string filePath = Globals.IOPath + @"/Save/Archive/cppn" + archiveId.ToString() + ".txt";
        if (SaveToFile(filePath))
        {
            MessageQueue.AddBigMessage("Saved to archive as " + filePath);
        }
        else
        {
            MessageQueue.AddBigMessage("Saved to archive failed.");
        }
    }

    //Load a PVP archived variant into this Weapon. Indexed by an integer.
    public void LoadFromPVPArchive(int id)
    {
        // Same naming scheme as the other loaders, in the PVPArchive folder.
        string filePath = Globals.IOPath + @"/Save/PVPArchive/cppn" + id.ToString() + ".txt";
        if (LoadFromFile(filePath, cgNEATManager.biasNode, cgNEATManager.biasValue))
        {
            this.shotsFired = 0;
            this.fitness = 1;
        }
        else
        {
            MessageQueue.AddPriorityBigMessage("Load from PVP Archive failed.");
        }
    }

    //--------------------String Serialization

    //print out basic data
    public string ToStringData()
    {
        // Header values plus depth, one per line, with no trailing line break.
        string s = ("Isotope Id: " + id) + Environment.NewLine + "Parent: " + parentID
            + Environment.NewLine + "Generation: " + generation + Environment.NewLine + "Depth: " + depth 
            + Environment.NewLine + "Shots Fired: " + shotsFired + Environment.NewLine + "Fitness: " + fitness;
        return s;
    }
	
    //print out just the nodes, for debugging.
    public string ToStringNodes()
    {
        string s = "nodes:" + Environment.NewLine;
        foreach (Node n in nodes)
        {
            s = s + n.ToString() + Environment.NewLine;
        }

        return s;
    }
	
    //print out just the connections, for debugging.
    public string ToStringConnections()
    {
        string s = "connections: " + Environment.NewLine;
        foreach (Connection c in connections)
        {
            s = s + c.ToString() + Environment.NewLine;
        }
        return s;
    }
	
    //print out everything in this CPPN, for debugging.
    public override string ToString()
    {
        // Because ToStringData ends without a line break, "nodes:" follows the fitness value on
        // the same line.
        return (ToStringData() + ToStringNodes() + ToStringConnections());
    }
	
	//create a visual of the network as a graph
    public void GenerateGraph()
    {
        Matrix rotation = new Matrix();
        rotation = Matrix.Identity;
        Vector3 startingPoint = new Vector3(2500, 0, 0);
        Vector3 transformedPoint = Vector3.Zero;
        // Hidden nodes are spaced around a circle in steps of a full turn divided by the hidden
        // slots left under maxNodes. Example: 4 inputs and 5 outputs give 2π/11.
        float radians = (2 * (float)Math.PI) / (maxNodes - inputs - outputs);
        graph.Clear();
        // The fixed layout below assumes four inputs and five outputs, and nothing is drawn until
        // there are at least 9 nodes.
        if (nodes.Count > 8)
        {
            graph.AddNode(new Vector3(-3000, -5000, 0), Color.Green, "posX");
            graph.AddNode(new Vector3(-1500, -5000, 0), Color.Green, "posZ");
            graph.AddNode(new Vector3(1500, -5000, 0), Color.Green, "Distance");
            // The fourth input is labelled with its current data value rather than a name.
            graph.AddNode(new Vector3(3000, -5000, 0), Color.Green, nodes[3].data.ToString(CultureInfo.InvariantCulture));

            graph.AddNode(new Vector3(-1500, 5000, 0), Color.Red, "velX" + Environment.NewLine + nodes[4].GetFunctionName());
            graph.AddNode(new Vector3(-750, 5000, 0), Color.Red, "velZ" + Environment.NewLine + nodes[5].GetFunctionName());
            graph.AddNode(new Vector3(0, 5000, 0), Color.Red, "red" + Environment.NewLine + nodes[6].GetFunctionName());
            graph.AddNode(new Vector3(750, 5000, 0), Color.Red, "green" + Environment.NewLine + nodes[7].GetFunctionName());
            graph.AddNode(new Vector3(1500, 5000, 0), Color.Red, "blue" + Environment.NewLine + nodes[8].GetFunctionName());
           
            // Graph nodes are added in the CPPN's index order, so the from and to indexes passed
            // with each connection name the matching drawn nodes. The angle uses the node index
            // itself, so node 9 sits 9 steps around a radius-2500 circle about the Y axis.
            for (int i = 9; i < nodes.Count; i++)
            {
                rotation = Matrix.CreateRotationY(radians * i);
                transformedPoint = Vector3.Transform(startingPoint, rotation);
                graph.AddNode(transformedPoint, Color.Goldenrod, nodes[i].GetFunctionName());
            }
            for (int i = 0; i < connections.Count; i++)
            {
                // Negative weights are drawn dark blue, zero and positive ones dark gray, each
                // labelled with its position in connections.
                if (connections[i].weight < 0)
                {
                    graph.AddConnectionColored(connections[i].from, connections[i].to, connections[i].weight, i.ToString(), Color.DarkBlue);
                }
                else
                {
                    graph.AddConnectionColored(connections[i].from, connections[i].to, connections[i].weight, i.ToString(), Color.DarkGray);
                }
            }
        }
    }
}
