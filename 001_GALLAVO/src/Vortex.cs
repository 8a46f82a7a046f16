/*
 * Implements a timed radiation-storm hazard: a spinning set of textured quads that grows, then
 * shrinks, and deals damage at fixed intervals around its position. The constructor builds an
 * inactive instance and its graphics resources. Spawn (given an owning Zone) or SpawnMP (given a
 * color and lifetime, using the current zone) activates it, registers it with SpatialHashManager
 * and resets scale, yaw, rotation rates and damage. Update advances the lifetime, adjusts the
 * scales and calls UpdateDamage; on expiry it deactivates, spawns impacts and tells the owner zone
 * through LoseVortex. Draw advances the yaw angles and renders five quads from one vertex buffer.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Lidgren.Network;

public class Vortex : GameObject
{
    // Rendering
    private int textureIndex;
    /// <summary>
    /// Per-instance list; indices 0 to 4 are the plain, red, blue, green and yellow spiral
    /// textures, in the order InitTextureList adds them.
    /// </summary>
    private List<Texture2D> textureList;
    /// <summary>
    /// Static, so every vortex shares the one quad built by the first constructor call.
    /// </summary>
    private static VertexBuffer ringVbuffer;
    /// <summary>
    /// Each vortex keeps its own effect because the texture and world matrix are set per instance.
    /// </summary>
    private BasicEffect basicEffect;

    // Motion
    private static float minScale = 1000;
    /// <summary>
    /// The upper scale limits only stop growth from starting; a frame can push a scale slightly
    /// past them.
    /// </summary>
    private static float maxInnerScale = 30000;
    private static float maxOuterScale = 60000;
    private float innerScale;
    private float outerScale;
    private float innerYaw;
    private float outerYaw;
    /// <summary>
    /// Yaw change per unit of elapsed time, in radians.
    /// </summary>
    private static float minRotationRate = .0004f;
    private static float maxRotationRate = .0009f;
    private float rotationRateInner;
    private float rotationRateOuter;

    // TTL - Lifetime info
    private static float minTtl = 30000;
    private static float maxTtl = 60000;
    private float ttl;
    private float ttlTimer;

    // Damage
    public static int baseDamage = 5;
    public int damage;
    /// <summary>
    /// Used only for the player distance check; AI ships and stations are damaged within outerScale
    /// instead.
    /// </summary>
    private static float damageRadius = 65000;
    private Zone owner; // For tracking clustervortices state
    private float damageTimer;
    private static float damageTime = 1000; // Tick damage every 1 second

    public Vortex()
    {
        name = "Radiation Storm";
        position = Vector3.Zero;

        textureIndex = RNG.GetRandomInt(4, 8);
        innerScale = minScale;
        outerScale = minScale * 2;
        innerYaw = 1;
        outerYaw = (float)Math.PI;

        // Stays inactive until Spawn or SpawnMP is called.
        active = false;

        InitTextureList();
        InitVBasicEffect();
        InitVertexBuffer();
    }

    private void InitTextureList()
    {
        if (textureList == null)
        {
            textureList = new List<Texture2D>();

            Texture2D texture = TextureMgr.GetTextureByName ("spiral");
            textureList.Add(texture);

            Texture2D redTexture = TextureMgr.GetTextureByName("spiral-red");
            textureList.Add(redTexture);

            Texture2D blueTexture = TextureMgr.GetTextureByName("spiral-blue");
            textureList.Add(blueTexture);

            Texture2D greenTexture = TextureMgr.GetTextureByName("spiral-green");
            textureList.Add(greenTexture);

            Texture2D yellowTexture = TextureMgr.GetTextureByName("spiral-yellow");
            textureList.Add(yellowTexture);
        }
    }

    private void InitVBasicEffect()
    {
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            // Draws the spiral at half opacity.
            basicEffect.Alpha = .5f;
        }
    }

    private void InitVertexBuffer()
    {
        if (ringVbuffer == null)
        {
            // Two triangles forming a 2x2 quad in the XZ plane, centred on the origin, with UVs
            // covering the whole texture; a scale of s therefore spans 2s units.
            VertexPositionTexture[] vertices = new VertexPositionTexture[6];
            vertices[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vertices[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
            vertices[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));
            vertices[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vertices[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
            vertices[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));

            ringVbuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), vertices.Length, BufferUsage.None);
            ringVbuffer.SetData(vertices);
        }
    }

    public void Spawn(Vector3 position, int level, Zone owner)
    {
        textureIndex = RNG.GetRandomInt(0, textureList.Count-1);
        // Spawn and SpawnMP are the only places the effect texture is set, so a vortex must be
        // spawned before Draw.
        basicEffect.Texture = textureList[textureIndex];

        active = true;
        this.owner = owner;
        this.position = position;
        // Hashing comes after the new position is assigned, so the vortex is registered at its
        // spawn point.
        SpatialHashManager.HashVortex(this);
        innerYaw = RNG.GetRandomFloat(0, (float)(Math.PI));
        outerYaw = RNG.GetRandomFloat(0, (float)(Math.PI));
        ttl = RNG.GetRandomFloat(minTtl, maxTtl);
        ttlTimer = 0;
        innerScale = minScale;
        // The outer ring starts at double the inner one, 2000 against 1000.
        outerScale = innerScale * 2;

        rotationRateInner = RNG.GetRandomFloat(minRotationRate, maxRotationRate);
        rotationRateOuter = RNG.GetRandomFloat(minRotationRate, maxRotationRate);

        this.level = level;
        // Damage scales linearly with level; e.g. level 3 gives 5 * 3 = 15 per damage tick.
        damage = baseDamage * level;
    }

    public void SpawnMP(Vector3 position, int color, float ttl)
    {
        active = true;
        this.position = position;
        // Multiplayer vortices take the current zone's maximum level, so damage is baseDamage
        // times that level.
        this.level = ZoneManager.currentZone.maxLevel;
        damage = baseDamage * level;
        owner = ZoneManager.currentZone;
        this.ttl = ttl;
        ttlTimer = 0;
        innerYaw = RNG.GetRandomFloat(0, (float)(Math.PI));
        outerYaw = RNG.GetRandomFloat(0, (float)(Math.PI));
        SpatialHashManager.HashVortex(this);
        innerScale = minScale;
        outerScale = innerScale * 2;

        rotationRateInner = RNG.GetRandomFloat(minRotationRate, maxRotationRate);
        rotationRateOuter = RNG.GetRandomFloat(minRotationRate, maxRotationRate);

        textureIndex = color;
        // An out-of-range color index falls back to index 0, the plain spiral.
        if (textureIndex < 0 || textureIndex >= textureList.Count) { textureIndex = 0; }
        basicEffect.Texture = textureList[textureIndex];
    }
    
    public void Update()
    {
        ttlTimer += Globals.timeElapsed;
        // Once elapsed time exceeds the random lifetime the vortex deactivates and does no more
        // scaling or damage.
        if (ttlTimer > ttl)
        {
            active = false;
            // Single quick general explosion effect
            for (int i = 0; i < 3; i++)
            {
                SpawnManager.SpawnProjectileImpact(position, Color.White, sectorX, sectorZ);
            }
            // Owner can be null, so the zone is only told when one was given.
            if (owner != null) { owner.LoseVortex(); }
        }
        else
        {
        	// Scale the two rings over time
            if (ttlTimer < ttl * .9f)
            {
                // For the first 90% of the lifetime both scales grow; e.g. with ttl 40000 growth
                // runs until 36000, and the inner scale reaches 30000 after about 5800 units at 5
                // per unit.
                if (innerScale < maxInnerScale)
                    innerScale += Globals.timeElapsed * 5;
                if (outerScale < maxOuterScale)
                    outerScale += Globals.timeElapsed * 7;
            }
            else
            {
                // In the last 10% the scales shrink; with ttl 40000 that window is 4000 units, so
                // a full inner scale drops by only about 8000 before expiry.
                if (innerScale > minScale)
                    innerScale -= Globals.timeElapsed * 2;
                if (outerScale > minScale)
                    outerScale -= Globals.timeElapsed * 5;
            }

            // Damage is only checked while the vortex is alive.
            UpdateDamage();
        }
    }

    public void UpdateDamage()
    {
        damageTimer += Globals.timeElapsed;
        if (damageTimer > damageTime)
        {
            // Resetting to zero discards any excess over damageTime, so ticks can land slightly
            // more than one interval apart.
            damageTimer = 0;

            // Damage covers the 3x3 block of hash cells around the vortex's sector, clamped at the
            // grid edges; gridWidth bounds both axes.
            int iMin = sectorX - 1;
            int iMax = sectorX + 1;
            int jMin = sectorZ - 1;
            int jMax = sectorZ + 1;

            if (iMin < 0)
            {
                iMin = 0;
            }
            if (iMax >= SpatialHashManager.gridWidth)
            {
                iMax = SpatialHashManager.gridWidth - 1;
            }
            if (jMin < 0)
            {
                jMin = 0;
            }
            if (jMax >= SpatialHashManager.gridWidth)
            {
                jMax = SpatialHashManager.gridWidth - 1;
            }

            // "Own" vortexes damage player
            if (StateManager.gameState == State.inSpaceSP || StateManager.gameState == State.inSpaceMP)
            {
                // The player is hit by distance from the centre alone, regardless of hash cell.
                if (Vector3.Distance(position, Globals.player.position) < damageRadius)
                {
                    Globals.player.TakeDamage(damage, this);
                    SpawnManager.SpawnProjectileImpact(Globals.player.position, Color.White, sectorX, sectorZ);
                    SoundManager.ProjectileCollision(sectorX, sectorZ);
                    UIManager.SpawnFloatingTextDamageToPlayer(damage, Globals.player.position, sectorX, sectorZ);
                }
            }

            // Damage AI ships and stations in cluster
            for (int i = iMin; i <= iMax; i++)
            {
                for (int j = jMin; j <= jMax; j++)
                {
                    // Cells are skipped when their count for that kind is zero; the area-damage
                    // radius is outerScale, so AI reach follows the visible ring size.
                    if (SpatialHashManager.hashTable[i, j].alienShipCount > 0)
                        SpatialHashManager.AEdamageAlienShips(i, j, position, outerScale, damage, this);
                    if (SpatialHashManager.hashTable[i, j].pirateShipCount > 0)
                        SpatialHashManager.AEdamagePirateShips(i, j, position, outerScale, damage, this);

                    if (SpatialHashManager.hashTable[i, j].alienStationCount > 0)
                        SpatialHashManager.AEdamageAlienStations(i, j, position, outerScale, damage, this);
                    if (SpatialHashManager.hashTable[i, j].pirateStationCount > 0)
                        SpatialHashManager.AEdamagePirateStations(i, j, position, outerScale, damage, this);
                }
            }
        }
         
    }

    public void Draw()
    {
        // The two yaw angles turn in opposite directions and are wrapped to one full turn so they
        // stay small.
        innerYaw -= rotationRateInner * Globals.timeElapsed;
        innerYaw %= (float)(Math.PI * 2);
        outerYaw += rotationRateOuter * Globals.timeElapsed;
        outerYaw %= (float)(Math.PI * 2);

        // Camera matrices are refreshed every frame because the chase camera moves.
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

        // All five quads below reuse this buffer, each with its own world matrix.
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(ringVbuffer);

        // Outer ring 1
        basicEffect.World = Matrix.CreateScale(outerScale)
                            * Matrix.CreateRotationY(outerYaw)
                            * Matrix.CreateRotationX(1.57f)
                            * Matrix.CreateTranslation(position);

        // Each pass is applied before the draw call; the draw uses the state of the last pass
        // applied.
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        // Draws the two triangles of the quad.
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

        // Without a tilt this quad lies flat in the XZ plane, spinning around Y.
        basicEffect.World = Matrix.CreateScale(outerScale)
                            * Matrix.CreateRotationY(outerYaw)
                            * Matrix.CreateTranslation(position);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

        // The world matrix scales, spins around Y, tilts by about a quarter turn, then moves to
        // the vortex position; this quad tilts around Z where the first tilts around X.
        basicEffect.World = Matrix.CreateScale(outerScale)
                            * Matrix.CreateRotationY(outerYaw)
                            * Matrix.CreateRotationZ(1.57f)
                            * Matrix.CreateTranslation(position);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);


        // Outer ring 2
        basicEffect.World = Matrix.CreateScale(outerScale)
                            * Matrix.CreateRotationY(outerYaw)
                            * Matrix.CreateRotationZ(0.785f)
                            * Matrix.CreateTranslation(position);

        // The second ring's quads are tilted about an eighth of a turn, giving in-between angles.
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);


        basicEffect.World = Matrix.CreateScale(outerScale)
                            * Matrix.CreateRotationY(outerYaw)
                            * Matrix.CreateRotationX(0.785f)
                            * Matrix.CreateTranslation(position);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }
}
