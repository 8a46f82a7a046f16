/// <summary>
/// Holds no state, and the constructor does nothing.
/// </summary>
public class PirateWarheadLauncher
{
    public PirateWarheadLauncher()
    {

    }//end constructor
}//end class
