/// <summary>
/// Holds an armor plating's level and derives capacity as level × 10, so level 3 gives 30; capacity
/// and the cached ToString label change only when an Install overload runs.
/// </summary>
public class ArmorPlating
{
    public int level;
    public int capacity;

    private string toString;

    public ArmorPlating(int level)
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
        capacity = level * 10;                        
        CreateString();
    }

    private void CreateString()
    {
        toString = "Armor Plating [" + level.ToString() + "]";
    }

    public override string ToString()
    {
        return toString;
    }

}
