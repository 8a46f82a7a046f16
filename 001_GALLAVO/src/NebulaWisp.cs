using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class NebulaWisp : GameObject
{
    //Data
    SystemSide systemSide;
    static readonly float scaleRandomization = 2000;
    static readonly float baseScale = 10000;
    float scale;
    static float baseRotationRate = 0.005f;
    static float rotationRandomization = 0.001f;
    float rotationX;
    float rotationY;
    float rotationZ;
    float rotationRateX;
    float rotationRateY;
    float rotationRateZ;
    static readonly float spawnMin = 930000;
    static readonly float spawnMax = 960000;
    static readonly float baseVelocity = 5;
    public static Color color = Color.LightGray;

    static readonly float velocityRandomization = 1;
    //Wisp ability - Energy Drain
    static readonly float baseEnergyDrainCooldown = 5000; //Wait this much between drains
    static readonly float energyDrainRandomization = 1000; //Each wisp is different
    static readonly float energyDrainRange = 100000; //Player must be within this distance
    float energyDrainCooldown;
    float energyDrainTimer;
    //Rendering
    static Texture2D texture;
    static Vector2 origin;
    static Rectangle rect = new Rectangle();

    static VertexBuffer vBuffer;
    static BasicEffect basicEffect;

    public NebulaWisp()
        : base()
    {
        //Data
        name = "Nebula Wisp";
        collisionRadius = 7500; //Capture
        //Rendering
        InitTexture();
        InitBasicEffect();
        InitVertexBuffer();
    }

    /// <summary>
    /// Runs before InitBasicEffect in the constructor because the effect copies this texture. The
    /// null check makes every wisp share one texture, origin and color.
    /// </summary>
    private void InitTexture()
    {
        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-04");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
            color = Color.LightGray;
        }
    }

    private void InitBasicEffect()
    {
        //vertex color, texture, lighting and fog rendering parameters
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.5f;
            basicEffect.Texture = texture;
        }
    }

    /// <summary>
    /// Two triangles in the Y=0 plane spanning -1..1 form a flat square whose half-width equals the
    /// world scale. The buffer is built once and shared by all wisps.
    /// </summary>
    private void InitVertexBuffer()
    {
        if (vBuffer == null)
        {
            VertexPositionTexture[] verts = new VertexPositionTexture[6];
            //Flip Around X Axis
            verts[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            verts[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
            verts[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));

            //Flip Around Z Axis
            verts[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            verts[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
            verts[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), verts.Length, BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(verts);
        }
    }

    public void Spawn()
    {
        active = true;
        GetRandomPosition();
        sectorX = SpatialHashManager.HashX(position.X);
        sectorZ = SpatialHashManager.HashZ(position.Z);

        rotationX = RNG.GetRandomFloat(-MathHelper.TwoPi, MathHelper.TwoPi);
        rotationY = RNG.GetRandomFloat(-MathHelper.TwoPi, MathHelper.TwoPi);
        rotationZ = RNG.GetRandomFloat(-MathHelper.TwoPi, MathHelper.TwoPi);

        // Rates range 0.004 to 0.006 radians per time unit and are always positive, so every wisp
        // spins the same way on each axis.
        rotationRateX = baseRotationRate + RNG.GetRandomFloat(-rotationRandomization, rotationRandomization);
        rotationRateY = baseRotationRate + RNG.GetRandomFloat(-rotationRandomization, rotationRandomization);
        rotationRateZ = baseRotationRate + RNG.GetRandomFloat(-rotationRandomization, rotationRandomization);

        // Scale ranges 8000 to 12000, so each quad is 16000 to 24000 units across.
        scale = baseScale + RNG.GetRandomFloat(-scaleRandomization, scaleRandomization);

        // Cooldown ranges 4000 to 6000 Globals.timeElapsed units, so wisps spawned together drain
        // at different moments.
        energyDrainCooldown = baseEnergyDrainCooldown + RNG.GetRandomFloat(-energyDrainRandomization, energyDrainRandomization);
    }

    public void Die(GameObject attacker)
    {
        active = false;
        SpawnManager.SpawnBigExplosion(position, sectorX, sectorZ);
        // Only kills by the local player count toward DESTROY_WISP; the explosion spawns for any
        // attacker.
        if(attacker == Globals.player) // the player destroyed the wisp
        {
            MissionManager.ProcessObjective(MissionObjective.DESTROY_WISP, ZoneManager.currentZone.zoneID, null);
        }
    }

    /// <summary>
    /// Places the wisp in a band 930000 to 960000 from the center on one of four sides, with the
    /// other axis anywhere in ±960000. Velocity runs only along that band at 4 to 6 per time unit,
    /// so the wisp stays on its side.
    /// </summary>
    private void GetRandomPosition()
    {
        // Pick out where to spawn
        int side = RNG.GetRandomInt(1, 100);
        if (side < 25)
        {
            systemSide = SystemSide.posX;
            position.X = RNG.GetRandomFloat(spawnMin, spawnMax);
            position.Z = RNG.GetRandomFloat(-spawnMax, spawnMax);
            velocity.X = 0;
            velocity.Z = baseVelocity + RNG.GetRandomFloat(-velocityRandomization, velocityRandomization);
        }
        else if (side < 50)
        {
            systemSide = SystemSide.negX;
            position.X = -1 * RNG.GetRandomFloat(spawnMin, spawnMax);
            position.Z = RNG.GetRandomFloat(-spawnMax, spawnMax);
            velocity.X = 0;
            velocity.Z = -baseVelocity + RNG.GetRandomFloat(-velocityRandomization, velocityRandomization);
        }
        else if (side < 75)
        {
            systemSide = SystemSide.posZ;
            position.X = RNG.GetRandomFloat(-spawnMax, spawnMax);
            position.Z = RNG.GetRandomFloat(spawnMin, spawnMax);
            velocity.X = baseVelocity + RNG.GetRandomFloat(-velocityRandomization, velocityRandomization);
            velocity.Z = 0;
        }
        else
        {
            systemSide = SystemSide.negZ;
            position.X = RNG.GetRandomFloat(-spawnMax, spawnMax);
            position.Z = -1 * RNG.GetRandomFloat(spawnMin, spawnMax);
            velocity.X = -baseVelocity + RNG.GetRandomFloat(-velocityRandomization, velocityRandomization);
            velocity.Z = 0;
        }
    }

    public void Update()
    {
        //Energy Drain Priority
        energyDrainTimer += Globals.timeElapsed;
        // The timer resets inside EnergyDrainPlayer whether or not the player is in range. Range
        // is therefore tested only once per cooldown, not every frame.
        if (energyDrainTimer > energyDrainCooldown)
        {
            EnergyDrainPlayer();
        }
        //Cosmetics
        rotationX += rotationRateX * Globals.timeElapsed;
        rotationY += rotationRateY * Globals.timeElapsed;
        rotationZ += rotationRateZ * Globals.timeElapsed;
        // Wrapping keeps each angle below 2π in magnitude so it does not grow without bound and
        // lose float precision.
        rotationX %= MathHelper.TwoPi;
        rotationY %= MathHelper.TwoPi;
        rotationZ %= MathHelper.TwoPi;

        // Move and wrap around - Velocity should dictate wisp direction
        if (systemSide == SystemSide.posX || systemSide == SystemSide.negX)
        {
            position += velocity * Globals.timeElapsed;
            if (position.Z > spawnMax)
            {
                velocity.Z *= -1;
                position.Z = spawnMax;
            }
            else if (position.Z < -spawnMax)
            {
                velocity.Z *= -1;
                position.Z = -spawnMax;
            }
        }
        else
        {
            position += velocity * Globals.timeElapsed;
            if (position.X > spawnMax)
            {
                velocity.X *= -1;
                position.X = spawnMax;
            }
            else if (position.X < -spawnMax)
            {
                velocity.X *= -1;
                position.X = -spawnMax;
            }
        }

        // Sectors are rehashed after moving so spatial lookups match the new position.
        sectorX = SpatialHashManager.HashX(position.X);
        sectorZ = SpatialHashManager.HashZ(position.Z);
    }

    private void EnergyDrainPlayer()
    {
        energyDrainTimer = 0;
        float distance = Vector3.Distance(position, Globals.player.position);
        // Range 100000 is small next to the 930000 spawn band, so drains happen only when the
        // player is near the system edge.
        if (distance < energyDrainRange)
        {
            // Drains 10% of max shield, truncated to int; e.g. maxShield 255 gives 25. Below 10
            // max shield the drain is 0, but the messages, effects and mission objective still
            // fire.
            int amount = (int)(Globals.player.ship.maxShield * 0.1f);
            Globals.player.ship.currentShield -= amount;
            if (Globals.player.ship.currentShield < 0)
            {
                Globals.player.ship.currentShield = 0;
            }
            UIManager.SpawnFloatingTextMessage("ENERGY DRAIN", Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);
            UIManager.SpawnFloatingTextMessage("ENERGY DRAIN", position, sectorX, sectorZ);
            SpawnManager.SpawnProjectileImpact(Globals.player.position, color, Globals.player.sectorX, Globals.player.sectorZ);
            SpawnManager.SpawnProjectileImpact(position, color, sectorX, sectorZ);
            SoundManager.ProjectileCollision(sectorX, sectorZ);
            MissionManager.ProcessObjective(MissionObjective.WISP_ENERGY_DRAIN, ZoneManager.currentZone.zoneID, null);
        }
    }

    public void Draw()
    {
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        // World must be set before pass.Apply, which uploads the effect parameters. The three
        // quads use different rotations, so the wisp reads as crossed sheets from any angle. 1.57f
        // is about π/2, which tips the flat quad onto another plane.
        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rotationX) * Matrix.CreateRotationX(1.57f) * Matrix.CreateTranslation(position);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rotationY) * Matrix.CreateTranslation(position);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rotationZ) * Matrix.CreateRotationZ(1.57f) * Matrix.CreateTranslation(position);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }

    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY + 16; //under
        // The bar is always drawn at full width, whatever the wisp's state.
        rect.Width = 96;
        rect.Height = 6;
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    public override void DrawPortrait(Viewport viewport)
    {
        // Viewport, depth and rasterizer state are saved in Globals and restored at the end. Depth
        // testing and culling are off, so both faces of every quad draw over each other in the
        // portrait.
        Globals.oldViewPort = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.oldDepthStencilState = Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;
        Globals.oldRasterizerState = Globals.graphicsDevMgr.GraphicsDevice.RasterizerState;
        Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = RenderManager.cullModeNone;

        basicEffect.View = Globals.staticCamera.viewMatrix;
        basicEffect.Projection = Globals.staticCamera.projectionMatrix;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        // Drawn at twice scale with no translation, centered on the static camera's origin.
        basicEffect.World = Matrix.CreateScale(scale * 2) * Matrix.CreateRotationY(rotationX) * Matrix.CreateRotationX(1.57f);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        basicEffect.World = Matrix.CreateScale(scale * 2) * Matrix.CreateRotationY(rotationY);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
        basicEffect.World = Matrix.CreateScale(scale * 2) * Matrix.CreateRotationY(rotationZ) * Matrix.CreateRotationZ(1.57f);
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

        //Reset
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = Globals.oldViewPort;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = Globals.oldDepthStencilState;
        Globals.graphicsDevMgr.GraphicsDevice.RasterizerState = Globals.oldRasterizerState;
    }

    public override string ToString() => "Nebula Wisp" + Environment.NewLine + "Energy Drain";
}
