/*
 * One trail particle's world position, draw scale and tint; a new one starts at the origin with
 * size zero.
 */
using Microsoft.Xna.Framework;

public class ProjectileParticle
{
    public Vector3 position;
    public float size;
    public Color color;

    public ProjectileParticle()
    {
        position = Vector3.Zero;
        size = 0f;
        color = Color.White;
    }
}
