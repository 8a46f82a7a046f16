using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A zone event: a drifting blob of red, green or blue shield quads that sprays rings of blob
/// projectiles. Its colour picks the disruption its shots cause (see CollisionManager). Offline it
/// wanders on its own; online the server owns its level, colour, health and heading, and sends them
/// to UpdateMP.
/// </summary>
public class SpaceBlob : GameObject
{
    #region Properties
    public int health;
    private int maxHealth;
    public SpaceBlobColor spaceBlobColor;

    public bool landing;
    private float landingTimer;

    private Zone owner;

    private float speed;
    private float changeDirectionTimer;
    private float timeToNextDirectionChange;

    private float weaponTimer;
    static float weaponCooldown = 2000f;
    static float weaponSpeed = 40f;
    /// <summary>
    /// Shots per ring, evenly spaced. The ring turns by weaponAngleStep each volley.
    /// </summary>
    static int shotsPerVolley = 12;
    static float weaponAngleStep = 15f;
    private float weaponAngleOffset;
    private int weaponDamage;

    private float innerYaw;
    private float outerYaw;
    static float innerScale = 8000f;
    static float outerScale = 12000f;
    static float rotationRateInner = 0.001f;
    static float rotationRateOuter = -0.0015f;

    /// <summary>
    /// Indexed by SpaceBlobColor: Red, Green, Blue.
    /// </summary>
    private static List<Texture2D> textureList;
    static private VertexBuffer vBuffer;
    static BasicEffect basicEffect;

    #endregion

    #region Constructor and Initializers
    public SpaceBlob()
    {
        name = "Space Blob";
        position = Vector3.Zero;
        active = false;
        landing = false;
        level = 1;
        maxHealth = 500;
        health = maxHealth;

        // Matches the distance the player's shots and hull are tested against.
        collisionRadius = 8000f;

        InitTextureList();
        InitBasicEffect();
        InitVertexBuffer();
    }

    private void InitTextureList()
    {
        if (textureList == null)
        {
            textureList = new List<Texture2D>();
            textureList.Add(TextureMgr.GetTextureByName("shield-red"));
            textureList.Add(TextureMgr.GetTextureByName("shield-green"));
            textureList.Add(TextureMgr.GetTextureByName("shield-blue"));
        }
    }

    private void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.8f;
        }
    }

    private void InitVertexBuffer()
    {
        if (vBuffer == null)
        {
            VertexPositionTexture[] vertices = new VertexPositionTexture[6];
            vertices[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vertices[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
            vertices[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));

            vertices[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vertices[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
            vertices[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice,
                typeof(VertexPositionTexture),
                vertices.Length,
                BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(vertices);
        }
    }
    #endregion

    /// <summary>
    /// Local spawn by a zone, which is told when the blob dies.
    /// </summary>
    public void Spawn(Vector3 position, int level, Zone owner)
    {
        active = true;
        this.position = position;
        this.owner = owner;

        landing = true;
        landingTimer = 0f;
        weaponTimer = 0f;
        changeDirectionTimer = 0f;
        timeToNextDirectionChange = 0f;
        velocity = Vector3.Zero;

        spaceBlobColor = (SpaceBlobColor)RNG.GetRandomInt(0, 2);

        ScaleStatsToLevel(level);
        health = maxHealth;
    }

    /// <summary>
    /// The server's blob has 500 health a level and moves at most level / 100 a millisecond on each
    /// axis; the same numbers are used here.
    /// </summary>
    private void ScaleStatsToLevel(int level)
    {
        this.level = level;
        name = "Space Blob [" + level + "]";
        maxHealth = 500 * level;
        speed = (float)level / 100f;
        weaponDamage = Globals.spaceBlobWeaponBaseDamage * level;
    }

    public void TakeDamage(int damage, GameObject from)
    {
        health -= damage;

        if (from == Globals.player)
        {
            FPSCounter.LogDamage(damage);
        }

        // Online the server keeps the blob's health: every hit is reported, the local player's
        // with their ID and all others as -1, and the blob dies when the server's status says so.
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            if (from == Globals.player)
            {
                NetworkManager.SendSpaceBlobDamaged(Globals.player.playerID, ZoneManager.currentZone.zoneID, damage);
            }
            else
            {
                NetworkManager.SendSpaceBlobDamaged(-1, ZoneManager.currentZone.zoneID, damage);
            }
            return;
        }

        if (health < 1)
        {
            Die();

            if (from == Globals.player)
            {
                Globals.player.ScoreBlobKill(this);
            }
        }
    }

    public void Die()
    {
        active = false;
        landing = false;
        SpawnManager.SpawnBigExplosion(position, sectorX, sectorZ);
        SoundManager.StationDestroyed(sectorX, sectorZ);

        if (owner != null)
        {
            owner.LoseSpaceBlob();
        }
    }

    public void Update()
    {
        innerYaw += rotationRateInner * Globals.timeElapsed;
        innerYaw %= MathHelper.TwoPi;
        outerYaw += rotationRateOuter * Globals.timeElapsed;
        outerYaw %= MathHelper.TwoPi;

        // While landing the blob only turns; it neither moves nor fires.
        if (landing == true)
        {
            landingTimer += Globals.timeElapsed;
            if (landingTimer > Globals.landingTime)
            {
                landing = false;
                position.Y = 0f;
            }
            return;
        }

        // Online the heading comes from UpdateMP.
        if (StateManager.gameState != State.inSpaceMP &&
            StateManager.gameState != State.isDeadMP)
        {
            changeDirectionTimer += Globals.timeElapsed;
            if (changeDirectionTimer > timeToNextDirectionChange)
            {
                velocity.X = RNG.GetRandomFloat(-1f, 1f) * speed;
                velocity.Z = RNG.GetRandomFloat(-1f, 1f) * speed;

                changeDirectionTimer = 0f;
                timeToNextDirectionChange = 5000f + RNG.GetRandomFloat(0f, 5000f);
            }
        }

        position += velocity * Globals.timeElapsed;

        weaponTimer += Globals.timeElapsed;
        if (weaponTimer > weaponCooldown)
        {
            Fire();
            weaponTimer = 0f;
        }
    }

    /// <summary>
    /// Level, colour, health, position and heading as the server sends them in its blob status
    /// message (level in 0..1024, colour in 0..2; the heading is in units a millisecond).
    /// </summary>
    public void UpdateMP(int level, int color, int health, int px, int pz, float vx, float vz)
    {
        ScaleStatsToLevel(level);
        spaceBlobColor = (SpaceBlobColor)color;
        this.health = health;
        // The server's blob belongs to no local zone.
        owner = null;

        // The descent plays only when the blob appears, not on every status.
        if (active == false)
        {
            landing = true;
            landingTimer = 0f;
            position.X = px;
            position.Z = pz;
        }
        active = true;

        Vector3 servPosition = new Vector3(px, 0f, pz);
        // Far off, snap to the server; near, only take its heading.
        if (Vector3.Distance(servPosition, position) > 5000f)
        {
            position.X = px;
            position.Z = pz;
        }
        velocity.X = vx;
        velocity.Z = vz;
    }

    /// <summary>
    /// One ring of shots around the blob, turned a little further each volley.
    /// </summary>
    void Fire()
    {
        SoundManager.SpaceBlobFireWeapon(sectorX, sectorZ);

        weaponAngleOffset += weaponAngleStep;
        weaponAngleOffset %= 360f;

        for (int i = 0; i < shotsPerVolley; i++)
        {
            float angle = MathHelper.ToRadians(weaponAngleOffset + i * 360f / shotsPerVolley);
            Vector3 dir = Vector3.Transform(Vector3.Forward, Matrix.CreateRotationY(angle));
            SpawnManager.SpawnBlobProjectile(position + dir * collisionRadius, dir * weaponSpeed, weaponDamage, this);
        }
    }

    #region Draw methods
    /// <summary>
    /// Two sets of three crossing quads turning in opposite directions. Render states are the
    /// caller's.
    /// </summary>
    public void Draw()
    {
        Vector3 landingOffset = Vector3.Zero;
        if (landing == true)
        {
            float landingScale = 1f - (landingTimer / Globals.landingTime);
            landingOffset = Globals.landingOffset * landingScale;
        }

        basicEffect.Texture = textureList[(int)spaceBlobColor];
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);

        DrawQuads(innerScale, innerYaw, position + landingOffset);
        DrawQuads(outerScale, outerYaw, position + landingOffset);
    }

    /// <summary>
    /// Flat, then turned about X, then about Z: three crossing planes that show from any angle.
    /// </summary>
    static readonly Matrix[] quadTilts = { Matrix.Identity, Matrix.CreateRotationX(1.57f), Matrix.CreateRotationZ(1.57f) };

    private void DrawQuads(float scale, float yaw, Vector3 drawPosition)
    {
        foreach (Matrix tilt in quadTilts)
        {
            basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * tilt * Matrix.CreateTranslation(drawPosition);
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
            }
            Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        }
    }
    #endregion

    public override string ToString()
    {
        return name + Environment.NewLine +
               "Faction: Space Blob" + Environment.NewLine +
               "Health: " + health + " / " + maxHealth + Environment.NewLine +
               spaceBlobColor.ToString() + " Disruptor";
    }
}
