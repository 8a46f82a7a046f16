/*
 * Plain data holder shared by projectile types: motion, hit size, damage, texture rotation, the
 * owning object, and the sectorX/sectorZ cell indices used to pick spatial-hash cells.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

public class BaseProjectile
{
    //properties---------------------------
    public Vector3 position;
    public Vector3 velocity;
    public float collisionRadius;
    public int damage;
    public bool active;
    public float rotation;  //of texture

    public GameObject owner;

    //for optimal control flow
    public int sectorX;
    public int sectorZ;

    //constructors------------------------

}
