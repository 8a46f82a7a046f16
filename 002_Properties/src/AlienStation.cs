public class AlienStation
{
    public bool active;  //true if an actual alien station is in this slot.  False if not.
    public int level;
    public int px;
    public int pz;

    /// <summary>
    /// Starts as an empty, inactive slot at level 1.
    /// </summary>
    public AlienStation()
    {
        active = false;
        level = 1;
        px = 0;
        pz = 0;
    }
}
