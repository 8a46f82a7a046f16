/*
 * Base type for world objects. Its public fields hold a name, 3D position and velocity, sector
 * coordinates, sensor sector bounds and AI settings. Three empty virtual draw hooks let subclasses
 * render health bars and a portrait.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

public class GameObject
{
    public string name;
    public Vector3 position;
    public Vector3 velocity;
    public bool active;
    public int level;
    public float collisionRadius;
    public int sectorX;
    public int sectorZ;

    public int minSensorSectorX;
    public int maxSensorSectorX;
    public int minSensorSectorZ;
    public int maxSensorSectorZ;
    public AIState aiState;
    public AICombatType aiCombatType;
    public float pursueDistance;
    public float turretDistance;

    public virtual void DrawHealthBar(int topLeftX, int topLeftY)
    {
    }

    public virtual void DrawHealthBar(int topLeftX, int topLeftY, int width)
    {        
    }

    public virtual void DrawPortrait(Viewport viewport)
    {
    }
}
