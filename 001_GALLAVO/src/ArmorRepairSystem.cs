/// <summary>
/// Holds a repair system's level and derives repairRate as a quarter of it, truncated: level 7
/// gives 1, and levels 0 to 3 give 0. The rate and the cached label update only through Install.
/// </summary>
public class ArmorRepairSystem
{
    public int level;
    public int repairRate;

    private string toString;

    public ArmorRepairSystem(int level)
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
        repairRate = (int)(level * 0.25f);        
        CreateString();
    }

    private void CreateString()
    {
        toString = "Armor Repair System [" + level.ToString() + "]";
    }

    public override string ToString()
    {
        return toString;
    }
}
