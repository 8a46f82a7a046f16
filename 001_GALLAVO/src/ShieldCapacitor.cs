/// <summary>
/// This class handle the shield capacitor
/// </summary>
public class ShieldCapacitor
{
    /// <summary>
    /// level holding this item
    /// </summary>
    public int level;

    /// <summary>
    /// Capacity value of the item
    /// </summary>
    public int capacity;

    /// <summary>
    /// Holding the item status
    /// </summary>
    private string toString;

    /// <summary>
    /// constructor takes a level parameter
    /// </summary>
    /// <param name="level">Level holding this item</param>
    public ShieldCapacitor(int level)
    {
        // The constructor goes through Install, so capacity and the cached string are set from the
        // start.
        Install(level);
    }


    /// <summary>
    /// Install a shield capacitor at a certain level
    /// </summary>
    /// <param name="level">the level at which it is to be installed</param>
    public void Install(int level)
    {
        this.level = level;
        Install();
    }


    /// <summary>
    /// initializing the shield capacitor when install in a player's ship
    /// </summary>
    public void Install()
    {
        // Capacity is five per level, so a level 3 capacitor holds 15. After changing the level
        // field directly, call Install() to refresh both values.
        this.capacity = this.level * 5;
        CreateString();
    }


    /// <summary>
    /// CreateString() to return string implementaion
    /// </summary>
    private void CreateString()
    {
        // The text is built once and cached. ToString returns this cached copy, so it only
        // reflects a level change after Install runs again.
        this.toString = "Shield Capacitor [" + this.level + "]";
    }


    /// <summary>
    /// Implement the ToString() of its status
    /// </summary>
    /// <returns>the status of its toString()</returns>
    public override string ToString()
    {
        return (this.toString);
    }
}
