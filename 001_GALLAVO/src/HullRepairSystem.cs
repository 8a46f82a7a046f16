/// <summary>
/// Keeps a level and derives an integer repair rate from it, truncating level × 0.1 (level 25 gives
/// 2, and any level below 10 gives 0). Each Install also rebuilds the cached ToString label.
/// </summary>
public class HullRepairSystem
{
    public HullRepairSystem(int level)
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
        this.repairRate = (int)(this.level * 0.1f);
        this.CreateString();
    }

    private void CreateString()
    {
        this.toString = "Hull System [" + this.level + "]";
    }

    public override string ToString()
    {
        return this.toString;
    }

    public int level;
    public int repairRate;
    private string toString;
}
