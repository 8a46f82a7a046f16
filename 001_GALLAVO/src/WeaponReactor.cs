/// <summary>
/// Stores a level, sets damage equal to it and caches a description. Install(level) sets the level
/// and recomputes; plain Install recomputes from the current level, so level 3 gives "+3 dmg.".
/// </summary>
public class WeaponReactor
{
	public int level;
	public int damage;
	private string toString;

	#region METHODS
	
	public WeaponReactor(int level)
	{
		this.Install(level);
	}
	
	public void Install(int level)
	{
		this.level = level;
		this.Install();
	}
	
	public void Install()
	{
		//update dependent variables
		this.damage = this.level;
		this.CreateString();
	}
	
	#endregion

	#region ToString
	
	private void CreateString()
	{
		toString = "Weapon Reactor [" + level.ToString() + "]: +" + damage.ToString() + " dmg.";
	}
	
	
	override public string ToString()
	{
		return toString;
	}
	#endregion
}
