/// <summary>
/// Records a weighted link from one integer index to another, plus an integer marking; each
/// constructor sets only the values it is given, and any field not passed in takes a default
/// (weight 1.0 or random, marking 0).
/// </summary>
public class Connection
{
	//variables
	public int from;
	public int to;
	public float weight;
	public int historicalMarking;

	//------------------------------------------------------------------
	//	Cons/Destructor
	//------------------------------------------------------------------
	public Connection()
	{
		from = 0;
		to = 0;
		weight = 1.0f;
		historicalMarking = 0;
	}

	public Connection(int from, int to)
	{
		this.from = from;
		this.to = to;
		// The weight comes from RNG.GetRandomFloat, so it is uniform between -0.5 and 0.5 and
		// differs on each construction.
		weight = RNG.GetRandomFloat(-0.5f, 0.5f);
		historicalMarking = 0;
	}

	public Connection(int from, int to, float weight)
	{
		this.from = from;
		this.to = to;
		this.weight = weight;
		historicalMarking = 0;
	}

	public Connection(int from, int to, float weight, int historicalMarking)
	{
		this.from = from;
		this.to = to;
		this.weight = weight;
		this.historicalMarking = historicalMarking;
	}

	~Connection()
	{
	}

	//------------------------------------------------------------------
	//	ToString method
	//------------------------------------------------------------------
	public override string ToString()
	{
		// historicalMarking is not included in this text.
		return "From:" + from + " To:" + to + " Weight:" + weight;
	}
}
