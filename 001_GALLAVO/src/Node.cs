/*
 * Holds one network node: function_ptr reads accumulator and writes the activated value into data.
 * The activation is an integer from 0 to 9, either random or given, and
 * AssignActivationFunctionPointer maps it to one of the private methods below. Every path that
 * sets activationFunction calls that mapping straight afterwards; without it, function_ptr would
 * keep the previous function or stay null.
 */
using System;
using System.Globalization;

public class Node
{
    //generic node object

    public float data;
    public float accumulator;
    public int activationFunction;
    public int historicalMarking;
    public float row;

    public Node()
    {
        data = 0.0f;
        accumulator = 0.0f;
        historicalMarking = 0;
        row = -1;
        // The range of the random pick depends on RNG.GetRandomInt and
        // cgNEATManager.maxActivationFunctions. The result must fall between 0 and 9 for the
        // switch to assign function_ptr.
        activationFunction = RNG.GetRandomInt(0, cgNEATManager.maxActivationFunctions);
        AssignActivationFunctionPointer();
    }

    public Node(int activation_function)
    {
        data = 0.0f;
        accumulator = 0.0f;
        historicalMarking = 0;
        row = -1;
        activationFunction = activation_function;
        AssignActivationFunctionPointer();
    }

    public Node(int activation_function, int historicalMarking)
    {
        data = 0.0f;
        accumulator = 0.0f;
        row = -1;
        this.historicalMarking = historicalMarking;
        activationFunction = activation_function;
        AssignActivationFunctionPointer();
    }

    //called after creation for mutation purposes to prevent
    //the accumulation of homogeneous nodes
    public void RandomizeActivationFunction()
    {
        activationFunction = RNG.GetRandomInt(0, cgNEATManager.maxActivationFunctions);
        AssignActivationFunctionPointer();
    }

    //set the activation function delegate from the enum int
    private void AssignActivationFunctionPointer()
    {
        // A value outside 0 to 9 matches no case and leaves function_ptr unchanged, which is null
        // on a new node.
        switch(activationFunction)
        {
            case 0: 
                function_ptr = sin; 
                break; 
            case 1: 
                function_ptr = cos; 
                break;
            case 2: 
                function_ptr = tanh; 
                break; 
            case 3: 
                function_ptr = ramp; 
                break;
            case 4: 
                function_ptr = step; 
                break; 
            case 5: 
                function_ptr = gaussian; 
                break;
            case 6: 
                function_ptr = spike; 
                break; 
            case 7: 
                function_ptr = tangent; 
                break; 
            case 8:
                function_ptr = increment;
                break;
            case 9:
                function_ptr = identity;
                break; 
        }
    }

    public override string ToString()
    {
        return "Data:" + data.ToString(CultureInfo.InvariantCulture) + " Accumulator:" + accumulator.ToString(CultureInfo.InvariantCulture) + " Function:" + activationFunction.ToString(CultureInfo.InvariantCulture);
    }

    //setup the delegate for all node activation functions
    public delegate void activation_function_delegate();
    /// <summary>
    /// Stays null until AssignActivationFunctionPointer assigns one of the private methods.
    /// </summary>
    public activation_function_delegate function_ptr;

    //internal functions
    private void sin()
    {
        data = (float)Math.Sin(accumulator);
    }

    private void cos()
    {
        data = (float)Math.Cos(accumulator);
    }

    private void tanh()
    {
        data = (float)Math.Tanh(accumulator);
    }

    private void ramp()
    {
        // Builds a sawtooth from the fractional part. An accumulator of 2.25 gives 1 - 2 * 0.25 =
        // 0.5, and the value falls toward -1 just before the next integer.
        data = 1.0f - 2.0f * (accumulator - (float)Math.Floor(accumulator));
    }

    private void step()
    {
        // Gives a square wave over integer intervals: 2.7 floors to 2 and gives 1, while 3.1
        // floors to 3 and gives -1. For -0.5 the floor is -1, and -1 % 2 is -1, so it also gives
        // -1.
        if (Math.Floor(accumulator) % 2 == 0)
        {
            data = 1.0f;
        }
        else
        {
            data = -1.0f;
        }
    }

    private void gaussian()
    {
        // Bell curve that peaks at 1 when accumulator is 0; an accumulator of 1 gives about 0.368.
        data = (float)Math.Exp(-1.0f * (accumulator * accumulator));
    }

    private void spike()
    {
        // Even intervals fall from 1 and odd intervals rise from -1, so 2.25 gives 0.5 and 3.25
        // gives -0.5.
        if ((int)Math.Floor(accumulator) % 2 == 0)
        {
            data = 1.0f - 2.0f * (accumulator - (float)Math.Floor(accumulator));
        }
        else
        {
            data = -1.0f + 2.0f * (accumulator - (float)Math.Floor(accumulator));
        }
    }

    private void tangent()
    {
        // Unlike the other functions, this one overwrites accumulator with its result, so the
        // input sum is gone once it has run.
        accumulator = (float)Math.Tan(accumulator);

        //clamp so the weird values don't stack up from endless tan(tan(tan(tan(tan(5))))))
        if (accumulator < 10000.0f && accumulator > -10000.0f)
        {
            data = accumulator;
            return;
        }
        else if (accumulator > 10000.0f)
        {
            data = 10000.0f;
            return;
        }

        data = -10000.0f;        
    }

    private void increment()
    {
        data = accumulator + 1.0f;
    }

    private void identity()
    {
        data = accumulator;
    }

    public string GetFunctionName()
    {
        // The short labels follow the same numbering as the switch in
        // AssignActivationFunctionPointer, so the two must change together.
        switch(activationFunction)
        {
            case 0:
                return "sin";
            case 1:
                return "cos";
            case 2:
                return "tanh";
            case 3:
                return "ramp";
            case 4:
                return "step";
            case 5:
                return "gauss";
            case 6:
                return "spike";
            case 7:
                return "tan";
            case 8:
                return "inc";
            case 9:
                return "idty";
        }

        //error
        return "error";
    }
}
