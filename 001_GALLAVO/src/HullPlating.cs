#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

public class HullPlating
{
	public int level; //Stores the level of this Hull
	public int capacity; //Stores the Hull capacity
	private string toString; //Stores a string equivalent of this hull

	public HullPlating(int level)
	{
		Install(level);
	}

	public void Install(int level)
	{
		this.level = level;

		Install();
	}

	public void Install()
	{
		// Capacity is 20 per level. For example, level 3 gives 60.
		capacity = level * 20;

		// The string is cached. Setting level directly without calling Install leaves both
		// capacity and the string unchanged.
		CreateString();
	}

	private void CreateString()
	{
		toString = "Hull Plating [" + level + "]";
	}

	//Returns the toString of this class
	public override string ToString()
	{
		return toString;
	}
}
