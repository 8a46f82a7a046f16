/*
 * Drives a point that circles its owner in the XZ plane and fires pooled projectiles at the local
 * player and at other players who come within range. The vertex buffer and effect are static: the
 * first instance builds them and every instance shares them. Each instance builds a pool of eight
 * projectiles in its constructor and reuses them. Spawn resets the timers and sets the range from
 * the owner's level. Each Update then moves the point, tries a launch once the cooldown has
 * passed, and updates the active projectiles. Draw renders the point as three crossed textured
 * quads plus the active projectiles.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class PointDefenseSystem
{
    GameObject owner;

    Vector3 position = Vector3.Zero;
    static float rotationRate = 0.005f;
    float rotation;

    /// <summary>
    /// The point stays 20000 units from the owner, starting on the owner's +X side.
    /// </summary>
    static float orbitRadius = 20000;
    Vector3 basePosition = new Vector3(orbitRadius, 0f, 0f);
    static float orbitRate = 0.02f;
    /// <summary>
    /// Static, so every instance shares one angle in degrees, and each instance's Update moves it.
    /// </summary>
    static float orbitAngle = 0f;

    List<PointDefenseProjectile> projectileList;

    /// <summary>
    /// Starts at baseRange and is reset by Spawn.
    /// </summary>
    public float range = 50000f;
    static float baseRange = 50000f;
    static float cooldown = 5000;
    static int maxProjectiles = 8;
    float cooldownTimer;

    static VertexBuffer vBuffer;
    static BasicEffect basicEffect;

    public PointDefenseSystem(GameObject owner)
    {
        this.owner = owner;

        InitVertexBuffer();
        InitBasicEffect();
        InitProjectiles();
    }

    private void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.8f;
            basicEffect.Texture = TextureMgr.GetTextureByName("spiral-green");
        }
    }

    private void InitVertexBuffer()
    {
        if (vBuffer == null)
        {
            // Two triangles make a 2x2 quad in the XZ plane whose UVs cover the whole texture. A
            // scale argument therefore gives half the quad's width.
            VertexPositionTexture[] vectices = new VertexPositionTexture[6];
            vectices[0] = new VertexPositionTexture(new Vector3(-1f, 0f, -1f), new Vector2(0f, 0f));
            vectices[1] = new VertexPositionTexture(new Vector3(1f, 0f, 1f), new Vector2(1f, 1f));
            vectices[2] = new VertexPositionTexture(new Vector3(-1f, 0f, 1f), new Vector2(0f, 1f));
            vectices[3] = new VertexPositionTexture(new Vector3(-1f, 0f, -1f), new Vector2(0f, 0f));
            vectices[4] = new VertexPositionTexture(new Vector3(1f, 0f, -1f), new Vector2(1f, 0f));
            vectices[5] = new VertexPositionTexture(new Vector3(1f, 0f, 1f), new Vector2(1f, 1f));
            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), vectices.Length, BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(vectices);
        }
    }

    /// <summary>
    /// Each pooled projectile is built with the owner known at construction. Fire later passes the
    /// current owner to projectile.Spawn.
    /// </summary>
    private void InitProjectiles()
    {
        if (projectileList == null)
        {
            projectileList = new List<PointDefenseProjectile>();
            for (int i = 0; i < maxProjectiles; i++)
            {
                projectileList.Add(new PointDefenseProjectile(owner));
            }
        }
    }

    public void Spawn(GameObject owner)
    {
        this.owner = owner;
        this.cooldownTimer = 0;
        this.rotation = 0;

        // level is converted to float before dividing, which avoids integer division. Example:
        // level 40 gives 0.4 and a range of 70000. Level 100 or higher gives 100000, and a
        // negative level gives 50000.
        float amount = MathHelper.Clamp((float)owner.level / 100f, 0f, 1f);

        this.range = baseRange + MathHelper.Lerp(0f, 50000f, amount);
    }

    public void DetonateProjectiles()
    {
        foreach (PointDefenseProjectile p in projectileList)
        {
            if (p.active)
            {
                p.Detonate();
            }
        }
    }

    /// <summary>
    /// Moving the point first makes launches start from this frame's position.
    /// </summary>
    public void Update()
    {
        UpdatePosition();

        UpdateLaunch();

        UpdateProjectiles();
    }

    private void UpdatePosition()
    {
        rotation += rotationRate * Globals.timeElapsed;
        rotation %= 360;

        // orbitAngle is in degrees and is converted to radians below. With timeElapsed at 16 it
        // drops by 0.32 degrees.
        orbitAngle -= orbitRate * Globals.timeElapsed;
        orbitAngle %= 360;

        position = owner.position + Vector3.Transform(basePosition, Matrix.CreateRotationY(MathHelper.ToRadians(orbitAngle)));
    }

    /// <summary>
    /// Distance is measured from the owner, but shots leave from the orbiting point. The timer
    /// resets only when something was fired. Otherwise it stays at or above cooldown, and the check
    /// repeats on every call until a target is in range.
    /// </summary>
    public void UpdateLaunch()
    {
        if (cooldownTimer < cooldown)
        {
            cooldownTimer += Globals.timeElapsed;
            return;
        }

        bool fired = false;

        if (Globals.player.active)
        {
            if (Vector3.Distance(Globals.player.position, owner.position) < range)
            {
                Fire(Globals.player.position);
                fired = true;
            }
        }

        // Each target in range gets its own shot in the same launch, so one launch can use several
        // pooled projectiles.
        foreach (OtherPlayer player in Globals.otherPlayerList)
        {
            if (player.active)
            {
                if (Vector3.Distance(player.position, owner.position) < range)
                {
                    Fire(player.position);
                    fired = true;
                }
            }
        }

        if (fired)
        {
            SpawnManager.SpawnProjectileImpact(position, Color.LimeGreen, owner.sectorX, owner.sectorZ);
            SpawnManager.SpawnProjectileImpact(position, Color.Green, owner.sectorX, owner.sectorZ);

            SoundManager.AlienStationFireWeapon(owner.sectorX, owner.sectorZ);

            cooldownTimer = 0f;
        }
    }

    /// <summary>
    /// Uses the first inactive projectile and stops. When all eight are active, nothing is fired
    /// and no error is raised.
    /// </summary>
    public void Fire(Vector3 targetPosition)
    {
        foreach (PointDefenseProjectile projectile in projectileList)
        {
            if (!projectile.active)
            {
                projectile.Spawn(owner, position, targetPosition);
                break;
            } 
        }
    }

    public void UpdateProjectiles()
    {
        foreach (PointDefenseProjectile projectile in projectileList)
        {
            if (projectile.active)
            {
                projectile.Update();
            }
        }
    }

    public void Draw()
    {
        DrawPoint();
        DrawProjectiles();
    }

    /// <summary>
    /// Draws this instance's point at its orbit position at scale 3000 (6000 units across), then
    /// draws its active projectiles.
    /// </summary>
    public void DrawPoint()
    {
        DrawPoint(position, rotation, 3000f);

        DrawProjectiles();
    }

    /// <summary>
    /// Static, so vBuffer and basicEffect must already exist, which means some instance must have
    /// been constructed first. The same quad is drawn three times: tipped about X by about 90
    /// degrees, flat, and tipped about Z. This gives three perpendicular planes that all share the
    /// Y spin.
    /// </summary>
    public static void DrawPoint(Vector3 pos, float rot, float scale)
    {
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);

        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rot) * Matrix.CreateRotationX(1.57f) * Matrix.CreateTranslation(pos);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rot) * Matrix.CreateTranslation(pos);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rot) * Matrix.CreateRotationZ(1.57f) * Matrix.CreateTranslation(pos);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }

    public void DrawProjectiles()
    {
        foreach (PointDefenseProjectile projectile in projectileList)
        {
            if (projectile.active)
            {
                projectile.Draw();
            }
        }
    }
}
