/*
 * A pirate station placed in a zone. It can be started for single player (Spawn) or multiplayer
 * (SpawnMP), descends during a landing phase, and then rotates and runs its EMP blaster from level
 * 20. In single player it keeps launching pirate ships up to maxSpawns. Ships report their loss
 * through LoseShip, which lowers the count and may restart the respawn timer. TakeDamage lowers
 * health; at zero, Die deactivates the station, informs the owning zone, spawns explosions and, in
 * multiplayer, sends a destruction message. Drawing uses the chase camera in space and a static
 * camera for the target portrait, and the shield is a textured quad whose effect and vertex buffer
 * are static and shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


public class PirateStation : GameObject {

    public int id;

    Model stationModel;

    List<Model> stationModelList;

    /// <summary>
    /// The yaw change per unit of elapsed time. It is negative, so the station's yaw decreases
    /// while shieldYaw, which subtracts three times this rate, increases.
    /// </summary>
    public static float rotationRate = -0.0001f;

    /// <summary>
    /// Static, so every station shares one scale. The constructor resets it to 50.
    /// </summary>
    static float scale = 50.0f;

    public float yaw;

    public int currentHealth;
    public int maxHealth;

    public int currentSpawns;
    public int maxSpawns;

    public float spawnRadius;

    float shipRespawnTimer;
    float shipRespawnTime;

    Zone owner;

    public bool landing;
    float landingTimer;

    public PirateStation(int id) {

        this.id = id;

        name = "Pirate Station";

        position = Vector3.Zero;

        active = false;

        scale = 50.0f;

        collisionRadius = 10000.0f;

        this.yaw = 0.0f;

        level = 1;
        // The constructor's value, 250 at level 1, is replaced by Spawn and SpawnMP with 500 per
        // level; for example, level 3 gives 1500.
        maxHealth = (int)(250.0f * level);
        currentHealth = maxHealth;

        currentSpawns = 0;
        maxSpawns = 10;

        spawnRadius = 20000.0f;

        shipRespawnTimer = 0.0f;
        shipRespawnTime = Globals.pirateStationRespawnTime;

        owner = null;

        // The effect and vertex buffer are static and built only once. The model list is per
        // instance.
        InitStationModelList();
        InitBasicEffect();
        InitVertexBuffer();

        empBlaster = new EmpBlaster(this);
    }

    static private void InitBasicEffect() {

        if (basicEffect == null) {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.7f;
            // The shield is drawn textured at 70% alpha, with no vertex colours.
            basicEffect.Texture = TextureMgr.GetTextureByName("shield-red");
        }
    }

    static private void InitVertexBuffer() {

        if (vBuffer == null) {
            // Six vertices form two triangles covering the square from -1 to 1 in the XZ plane at
            // Y 0, with UVs mapped to the texture corners. Draw calls scale this quad by
            // shieldScale.
            VertexPositionTexture[] quad = new VertexPositionTexture[6];
            quad[0] = new VertexPositionTexture(new Vector3(-1.0f, 0.0f, -1.0f), new Vector2(0, 0));
            quad[1] = new VertexPositionTexture(new Vector3(1.0f, 0.0f, 1.0f), new Vector2(1, 1));
            quad[2] = new VertexPositionTexture(new Vector3(-1.0f, 0.0f, 1.0f), new Vector2(0, 1));

            quad[3] = new VertexPositionTexture(new Vector3(-1.0f, 0.0f, -1.0f), new Vector2(0, 0));
            quad[4] = new VertexPositionTexture(new Vector3(1.0f, 0.0f, -1.0f), new Vector2(1, 0));
            quad[5] = new VertexPositionTexture(new Vector3(1.0f, 0.0f, 1.0f), new Vector2(1, 1));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), quad.Length, BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(quad);
        }
    }

    void InitStationModelList() {

        if (stationModelList == null) {

            stationModelList = new List<Model>();

            Model test = ModelMgr.GetRefToModelByName("station-pirate-01");
            stationModelList.Add(test);

            Model test2 = ModelMgr.GetRefToModelByName("station-pirate-02");
            stationModelList.Add(test2);
        }
    }

    public void Spawn(Vector3 position, int level, Zone owner, int maxSpawns) {

        this.position = position;
        this.level = level;
        this.owner = owner;
        this.maxSpawns = maxSpawns;

        empBlaster.Spawn(this);

        // One of the loaded station models is picked at random on each spawn.
        int randomStationIndex = RNG.GetRandomInt(0, stationModelList.Count - 1);
        stationModel = stationModelList[randomStationIndex];

        maxHealth = 500 * level;
        currentHealth = maxHealth;

        active = true;

        // The respawn interval is shortened by a random amount. The timer starts full, but each
        // SpawnShip below resets it to zero.
        shipRespawnTime = Globals.pirateStationRespawnTime - RNG.GetRandomFloat(0.0f, Globals.stationRespawnRandomess);
        shipRespawnTimer = shipRespawnTime;

        currentSpawns = 0;

        landing = true;
        landingTimer = 0.0f;

        // Integer division launches half the cap at once; for example, 10 gives 5 ships and 7
        // gives 3. With maxSpawns 1, no ship launches here, and the full timer lets Update launch
        // one soon after landing.
        for (int i = 0; i < maxSpawns / 2; i++)
            SpawnShip();
    }

    public void SpawnMP(Vector3 position, int level, bool isLanding) {

        this.position = position;
        this.level = level;
        this.owner = null;
        // With a cap of 0, currentSpawns < maxSpawns is never true, so Update never calls
        // SpawnShip, which reads owner.
        this.maxSpawns = 0;

        active = true;

        empBlaster.Spawn(this);

        int randomStationIndex = RNG.GetRandomInt(0, stationModelList.Count - 1);
        stationModel = stationModelList[randomStationIndex];

        maxHealth = 500 * level;
        currentHealth = maxHealth;

        shipRespawnTime = Globals.pirateStationRespawnTime;
        shipRespawnTimer = shipRespawnTime;

        currentSpawns = 0;

        // isLanding chooses whether the descent animation plays or the station appears already
        // settled.
        if (isLanding) {
            landing = true;
            landingTimer = 0.0f;
        }
        else {
            landing = false;
            landingTimer = 0.0f;
        }
    }

    public void LoseShip() {
        if (currentSpawns > 0)
            currentSpawns--;

        // The timer restarts only if it had already run out, meaning the station was waiting at
        // its cap. A countdown that is still running is not reset.
        if (shipRespawnTimer >= shipRespawnTime)
            shipRespawnTimer = 0.0f;
    }

    public void TakeDamage(int damage, GameObject from) {

        currentHealth -= damage;

        // Only damage from the local player is logged.
        if (from == Globals.player)
            FPSCounter.LogDamage(damage);

        if (currentHealth < 1) {

            Die();

            // Kill credit goes to the local player if the killer is an OtherPlayer who belongs to
            // the player's squadron, or if the killer is the local player.
            if (from.GetType() == typeof(OtherPlayer)) {
                OtherPlayer op = (OtherPlayer)from;
                if (SquadronManager.IsMember(op.name)) {
                    Globals.player.ScorePirateStationKill(this);
                }
            }
            else if (from == Globals.player) {
                Globals.player.ScorePirateStationKill(this);
            }

        }
    }

    public void Die() {

        active = false;
        landing = false;

        // The owner is null for multiplayer stations, so no zone is told.
        if (owner != null)
            owner.LosePirateStation();

        SoundManager.StationDestroyed(sectorX, sectorZ);

        SpawnManager.SpawnExplosion(position, sectorX, sectorZ);
        SpawnManager.SpawnBigExplosion(position + explosionOffset1, sectorX, sectorZ);
        SpawnManager.SpawnBigExplosion(position + explosionOffset2, sectorX, sectorZ);

        // The destruction is broadcast only in the multiplayer states.
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
            NetworkManager.SendDestroyedPirateStationMessage(ZoneManager.currentZone.zoneID, this.id);
    }

    static Vector3 explosionOffset1 = new Vector3(0.0f, 5000.0f, 0.0f);
    static Vector3 explosionOffset2 = new Vector3(0.0f, -5000.0f, 0.0f);

    public void Update() {

        if (landing) {

            landingTimer += Globals.timeElapsed;

            // The landing lasts Globals.landingTime, and at its end the station snaps to height 0.
            if (landingTimer > Globals.landingTime) {
                landing = false;
                this.position.Y = 0.0f;
            }
        }
        else {

            landing = false;

            this.position.Y = 0.0f;

            UpdateEmpBlaster();

            if (StateManager.gameState == State.inSpaceSP) {

                // The timer counts up to shipRespawnTime. After that, each update launches a ship
                // while under the cap, and because SpawnShip resets the timer, at most one ship
                // launches per interval.
                if (shipRespawnTimer < shipRespawnTime)
                    shipRespawnTimer += Globals.timeElapsed;
                else {

                    if (currentSpawns < maxSpawns)
                        SpawnShip();
                }
            }
        }

        yaw += rotationRate * Globals.timeElapsed;
        // The modulo keeps the angle within one turn; with a negative rate, yaw stays between -2π
        // and 0.
        yaw %= (2.0f * (float)Math.PI);

        shieldYaw -= rotationRate * 3.0f * Globals.timeElapsed;
        shieldYaw %= (2.0f * (float)Math.PI);
    }

    EmpBlaster empBlaster;

    void UpdateEmpBlaster() {
        if (level >= 20)
            empBlaster.Update();
    }

    void SpawnShip() {

        currentSpawns++;

        // The ship is placed at a random point in a square of ±spawnRadius around the station, on
        // the XZ plane.
        Vector3 randomOffset = new Vector3(RNG.GetRandomFloat(-spawnRadius, spawnRadius), 0.0f, RNG.GetRandomFloat(-spawnRadius, spawnRadius));

        float eliteChance = RNG.GetRandomFloat(0.0f, 100.0f);

        // A roll from 0 to 100 below owner.chanceForElitePirate makes an elite ship. Both branches
        // pick a random archetype and a level between the zone's minimum and maximum.
        if (eliteChance < owner.chanceForElitePirate)
            SpawnManager.SpawnPirateShip(position + randomOffset, RNG.GetRandomInt(0, Globals.pirateShipArchetypesList.Count - 1), RNG.GetRandomInt(owner.minLevel, owner.maxLevel), true, this);
        else
            SpawnManager.SpawnPirateShip(position + randomOffset, RNG.GetRandomInt(0, Globals.pirateShipArchetypesList.Count - 1), RNG.GetRandomInt(owner.minLevel, owner.maxLevel), false, this);

        shipRespawnTimer = 0.0f;
    }


    public void Draw() {

        Vector3 landingOffset = Vector3.Zero;

        if (landing) {
            // distPercent falls from 1 to 0 over the landing. The model starts at position plus
            // Globals.landingOffset and slides to position; halfway through, it sits at half the
            // offset.
            float distPercent = 1.0f - (landingTimer / Globals.landingTime);
            landingOffset = Globals.landingOffset * distPercent;
        }

        foreach (ModelMesh mesh in stationModel.Meshes) {
            foreach (BasicEffect effect in mesh.Effects) {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // Scale, then rotation about Y, then translation, so the model turns about its own
                // centre before it is placed.
                effect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(position + landingOffset);
            }
            mesh.Draw();
        }
    }

    static Rectangle rect = new Rectangle();

    public override void DrawHealthBar(int topLeftX, int topLeftY) {

        rect.X = topLeftX;
        rect.Y = topLeftY + 16;
        rect.Width = 96;
        rect.Height = 6;

        float percent = (float)currentHealth / (float)maxHealth;
        // A full bar is 96 pixels wide; for example, 250 of 500 health gives 48 pixels.
        rect.Width = (int)((float)rect.Width * percent);

        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.DarkRed);
    }

    public override void DrawPortrait(Viewport viewport) {

        // The caller's viewport is saved so it can be restored after the portrait is drawn into
        // the given one.
        Viewport oldViewPort = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh mesh in stationModel.Meshes) {
            foreach (BasicEffect effect in mesh.Effects) {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.Projection = Globals.staticCamera.projectionMatrix;
                effect.View = Globals.staticCamera.viewMatrix;
                // The portrait draws the model 1.5 times larger at the origin, seen through the
                // static camera.
                effect.World = Matrix.CreateScale(scale * 1.5f) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(0.0f, 0.0f, 0.0f);
            }

            mesh.Draw();
        }

        DrawShieldPortrait();

        Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldViewPort;
    }

    public static float shieldScale = 20000.0f;

    static VertexBuffer vBuffer;
    float shieldYaw;
    static BasicEffect basicEffect;

    public void DrawShieldPortrait() {

        // Additive blending adds the shield texture onto the model already drawn.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        basicEffect.View = Globals.staticCamera.viewMatrix;
        basicEffect.Projection = Globals.staticCamera.projectionMatrix;

        basicEffect.World = Matrix.CreateScale(shieldScale) * Matrix.CreateRotationY(shieldYaw);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes) {
            pass.Apply();
        }

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        // Two primitives from the shared buffer make the shield quad.
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }

    public void DrawEmpBlast() {
        // The EMP is drawn only from level 20, the same threshold UpdateEmpBlaster uses.
        if (level >= 20)
            empBlaster.Draw();
    }

    public void DrawShield() {

        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

        // The shield is centred on position without the landing offset that Draw adds to the
        // model.
        basicEffect.World = Matrix.CreateScale(shieldScale) * Matrix.CreateRotationY(shieldYaw) * Matrix.CreateTranslation(this.position);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes) {
            pass.Apply();
        }

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }

    public override string ToString() {

        // The Range line shows the EMP blaster's blast radius.
        return name + Environment.NewLine + "Faction: Pirate" + Environment.NewLine + "Level: " + this.level + Environment.NewLine + "Hull: " + this.currentHealth + Environment.NewLine + "Range: " + this.empBlaster.blastRadius;
    }
}
