/// <summary>
/// One alien or pirate ship slot of a zone, with the values its spawn message carries.
/// </summary>
public class EnemyShip
{
    public bool active;  //true if an actual ship is in this slot.  False if not.
    public int level;
    public int archetype;
    public bool elite;
    public AICombatType combatType;
    public int orbitalDirection; // -1 or 1
    public int orbitalDistance;
    public int cppnID;

    //position
    public int px;
    public int pz;

    /// <summary>
    /// Starts as an empty, inactive slot at level 1.
    /// </summary>
    public EnemyShip()
    {
        active = false;
        level = 1;
        archetype = 0;
        elite = false;
        combatType = AICombatType.standard;
        orbitalDirection = 1;
        orbitalDistance = Zone.minOrbitalDistance;
        cppnID = 0;

        px = 0;
        pz = 0;
    }
}
