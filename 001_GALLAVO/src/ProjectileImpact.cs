/*
 * Shows a short burst of sprite particles where a projectile hits. The constructor allocates a
 * fixed pool of particles and picks one of four textures. Spawn reuses the pool: it rearms every
 * particle at the impact point with a random velocity, spin, lifetime and pivot, and it restarts
 * the impact timer. Update advances that timer and each live particle, slowing them as it goes.
 * Draw projects each live particle's 3D position to the screen and draws it in the spawn color.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class ProjectileImpact : GameObject {
    public static float maxVelocity = 5f;
    private static float minTtl = 1000.0f;
    private static float maxTtl = 2000.0f;

    /// <summary>
    /// Size of the pool; the particles are created once and reused by every Spawn.
    /// </summary>
    private static int numberOfParticles = 8;
    private float ttlTimer;
    private ProjectileImpactParticle[] particleList;
    private Color color;

    //optimization
    private static Vector2 origin;
    private Texture2D texture;
    private static Vector3 projectedPosition;
    private static Vector2 position2d;

    // Constructor -----------------
    public ProjectileImpact() {
        position = Vector3.Zero;
        active = false;
        particleList = new ProjectileImpactParticle[numberOfParticles];
        for (int i = 0; i < numberOfParticles; i++) {
            particleList[i] = new ProjectileImpactParticle();
        }
        // Opaque white leaves the texture colors unchanged until Spawn supplies a tint.
        color = new Color(new Vector4(1f, 1f, 1f, 1f));
        // Values 1 to 3 pick the matching texture; any other value falls through to the fourth.
        int textureIndex = RNG.GetRandomInt(1, 4);
        if (textureIndex == 1) {
            texture = TextureMgr.GetTextureByName("impact-projectile-01");
        } else if (textureIndex == 2) {
            texture = TextureMgr.GetTextureByName("impact-projectile-02");
        } else if (textureIndex == 3) {
            texture = TextureMgr.GetTextureByName("impact-projectile-03");
        } else {
            texture = TextureMgr.GetTextureByName("impact-projectile-04");
        }
        // origin is static, so each instance writes its own texture's half size into the same
        // field; Spawn uses it only as the range for the random particle pivots.
        origin.X = texture.Width / 2;
        origin.Y = texture.Height / 2;
    }

    // Public Methods ---------------
    public void Spawn(Vector3 position, Color color) {
        active = true;
        this.position = position;
        this.color = color;
        ttlTimer = 0;

        foreach (ProjectileImpactParticle particle in particleList) {
            particle.active = true;
            particle.position = position;
            particle.velocity.X = RNG.GetRandomFloat(-maxVelocity, maxVelocity);
            particle.velocity.Y = RNG.GetRandomFloat(-maxVelocity, maxVelocity);
            particle.velocity.Z = RNG.GetRandomFloat(-maxVelocity, maxVelocity);
            particle.rotation = RNG.GetRandomFloat(-1, 1);
            particle.rotationRate = RNG.GetRandomFloat(-0.01f, 0.01f);
            particle.ttlTimer = 0;
            particle.ttl = RNG.GetRandomFloat(minTtl, maxTtl);
            // This reduces to 1 - 0.5/ttl. Update raises it to the elapsed time, so over a full
            // lifetime the speed shrinks by about e^-0.5. Example: ttl 1000 gives 0.9995, and
            // 0.9995^1000 leaves about 0.61 of the starting speed.
            particle.decayRate = 1 - (particle.ttl * 0.5f / (particle.ttl * particle.ttl));
            // The pivot is drawn from zero to twice the texture size on each axis, so many sprites
            // sit away from the projected point and swing around it as they rotate.
            particle.origin.X = RNG.GetRandomFloat(0, origin.X * 4);
            particle.origin.Y = RNG.GetRandomFloat(0, origin.Y * 4);
        }
    }

    // Update
    public void Update() {
        ttlTimer += Globals.timeElapsed;

        // Check for max time to live
        if (ttlTimer > maxTtl) {
            // maxTtl is the longest possible particle lifetime, and the particle timers grow in
            // step with this one from Spawn, so every particle has already expired when the impact
            // goes inactive.
            active = false;
            return;
        }

        // Do particle updates
        foreach (ProjectileImpactParticle particle in particleList) {
            if (particle.active == true) {
                particle.ttlTimer += Globals.timeElapsed;

                // Check for max time to live
                if (particle.ttlTimer > particle.ttl) {
                    particle.active = false;
                    continue;
                }

                // velocity falloff rate
                particle.velocity *= (float)Math.Pow(particle.decayRate, Globals.timeElapsed);
                particle.position += particle.velocity * Globals.timeElapsed;

                particle.rotation += particle.rotationRate * Globals.timeElapsed;
            }
        }
    }

    /// <summary>
    /// Call between Begin and End on Globals.spriteBatch. projectedPosition and position2d are
    /// static scratch values that are overwritten for each particle.
    /// </summary>
    public void Draw() {
        foreach (ProjectileImpactParticle particle in particleList) {
            if (particle.active == true) {
                // The world matrix is identity because particle positions are already in world
                // space; only X and Y of the projected point are kept, and depth is dropped.
                projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
                position2d = new Vector2(projectedPosition.X, projectedPosition.Y);
                Globals.spriteBatch.Draw(texture,
                    position2d,
                    null,
                    color,
                    particle.rotation,
                    particle.origin,
                    1f,
                    SpriteEffects.None,
                    0f
                    );
            }
        }
    }
}
