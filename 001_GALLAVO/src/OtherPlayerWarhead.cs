/*
 * Mirrors a warhead fired by another networked player. Spawn places it from integer coordinates
 * and sets a velocity that covers the distance to the target in exactly the detonation delay.
 * Update moves it each frame until the timer runs out. Detonate then applies area damage across
 * the warhead's sector and its neighbours, and may hit the local player in PvP. Draw and
 * DrawReticle render the spinning sprite and the target marker.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

public class OtherPlayerWarhead : BaseProjectile
{
    //properties------------------------------
    public Vector3 targetPos;

    float detonationDelay = 2500f;  //2.5 seconds
    float detonationTimer;

    float speed;

    public string nameTag;
    public string targetNameTag;

    static Color color = Color.SlateBlue;

    static Vector2 origin = Vector2.Zero;
    Texture2D texture;

    /// <summary>
    /// Radians added on each Update call, whatever the elapsed time.
    /// </summary>
    float rotationRate = 0.25f;

    /// <summary>
    /// Distance within which Detonate damages objects and the local player.
    /// </summary>
    float damageRadius = 50000f;

    Reticle targetReticle;


    //constructors-------------------------------
    public OtherPlayerWarhead()
    {
        this.owner = null;
        this.position = Vector3.Zero;
        this.targetPos = Vector3.Zero;
        this.speed = 0f;
        this.detonationTimer = 0f;
        this.active = false;

        this.nameTag = "Warhead";

        targetReticle = new Reticle(Color.Red);

        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-04");
            
            // Sets the static origin to the texture centre, so the sprite spins about its middle.
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }
    }

    //methods----------------------------------
    public void Spawn(int pid, int level, int px, int pz, int tx, int tz)
    {
        // An out-of-range player index leaves the warhead unchanged.
        if (pid >= 0 && pid < Globals.otherPlayerList.Count)
        {
            this.nameTag = Globals.otherPlayerList[pid].name + "'s Warhead";
            this.targetNameTag = "Warhead Target:" + Environment.NewLine + Globals.otherPlayerList[pid].name;
            this.active = true;
            this.owner = Globals.otherPlayerList[pid];
            // Only X and Z come from the arguments; Y keeps whatever value position and targetPos
            // already held.
            this.position.X = px;
            this.position.Z = pz;
            this.targetPos.X = tx;
            this.targetPos.Z = tz;

            SoundManager.WarheadLaunchDistant(Globals.otherPlayerList[pid].sectorX, Globals.otherPlayerList[pid].sectorZ);

            this.detonationTimer = 0f;

            // Example: a level 4 launch deals 400 damage.
            this.damage = level * 100;

            Vector3 deltaPos = targetPos - position;

            // A warhead launched on top of its target stays put instead of normalizing a zero
            // vector.
            if (deltaPos.Length() < 0.1f)
            {
                velocity = Vector3.Zero;
            }
            else
            {
                // Speed is in units per ms because timeElapsed is added in ms. A 25000-unit flight
                // gives 10 per ms, so the warhead arrives just as the 2500 ms timer expires.
                speed = deltaPos.Length() / detonationDelay;

                deltaPos.Normalize();

                velocity = deltaPos * speed;
            }
        }
    }

    public void Update()
    {
        detonationTimer += Globals.timeElapsed;
        if (detonationTimer > detonationDelay)
        {
            Detonate();
        }
        else
        {
            targetReticle.Update();

            position += velocity * Globals.timeElapsed;
            rotation += rotationRate;
        }
    }

    public void Detonate()
    {
        active = false;
        // The explosion effect is placed at targetPos, while damage is centred on position, which
        // has flown to near the target by this point.
        SoundManager.WarheadExplodeDistant(sectorX, sectorZ);
        SpawnManager.SpawnWarheadExplosion(targetPos, sectorX, sectorZ);

        // Covers the 3x3 block of sectors around the warhead, clamped to the grid, with gridWidth
        // bounding both axes. Example: sector (0,5) scans x from 0 to 1 and z from 4 to 6.
        int sx0 = sectorX - 1;
        int sx1 = sectorX + 1;
        int sz0 = sectorZ - 1;
        int sz1 = sectorZ + 1;

        if (sx0 < 0) sx0 = 0;
        if (sx1 >= SpatialHashManager.gridWidth) sx1 = SpatialHashManager.gridWidth - 1;
        if (sz0 < 0) sz0 = 0;
        if (sz1 >= SpatialHashManager.gridWidth) sz1 = SpatialHashManager.gridWidth - 1;

        for (int i = sx0; i <= sx1; i++)
        {
            for (int j = sz0; j <= sz1; j++)
            {
                // A cell with no objects of a given kind is skipped instead of calling that damage
                // routine.
                if (SpatialHashManager.hashTable[i, j].asteroidCount > 0)
                {
                    SpatialHashManager.AEdamageAsteroids(i, j, this.position, damageRadius, damage, this.owner);
                }

                if (SpatialHashManager.hashTable[i, j].alienShipCount > 0)
                {
                    SpatialHashManager.AEdamageAlienShips(i, j, this.position, damageRadius, damage, this.owner);
                }

                if (SpatialHashManager.hashTable[i, j].pirateShipCount > 0)
                {
                    SpatialHashManager.AEdamagePirateShips(i, j, this.position, damageRadius, damage, this.owner);
                }

                if (SpatialHashManager.hashTable[i, j].alienStationCount > 0)
                {
                    SpatialHashManager.AEdamageAlienStations(i, j, this.position, damageRadius, damage, this.owner);
                }

                if (SpatialHashManager.hashTable[i, j].pirateStationCount > 0)
                {
                    SpatialHashManager.AEdamagePirateStations(i, j, this.position, damageRadius, damage, this.owner);
                }

                if (SpatialHashManager.hashTable[i, j].alienDroneCount > 0)
                {
                    SpatialHashManager.AEdamageAlienDrones(i, j, this.position, damageRadius, damage, this.owner);
                }

            
            }
        }


        // These three calls look only at the warhead's own sector.
        SpatialHashManager.AEdamageSpaceBlob(sectorX, sectorZ, position, damageRadius, damage, owner);
        SpatialHashManager.AEdamageSuperElites(sectorX, sectorZ, position, damageRadius, damage, owner);
        SpatialHashManager.AEdamageNebulaWisps(sectorX, sectorZ, position, damageRadius, damage, owner);

        //PvP
        if (ZoneManager.currentZone.pvpZone == true
            && StateManager.gameState == State.inSpaceMP
            && SquadronManager.IsMember(owner.name) == false
            && Globals.player.invulnerable == false
            && Vector3.Distance(Globals.player.position, position) < damageRadius)
        {
            // The local player is hit only in a PvP zone during multiplayer, when the firing
            // player isn't in the player's squadron, the player isn't invulnerable, and the player
            // lies inside damageRadius.
            Globals.player.TakeDamage(damage, owner);
        }
        
    }

    public void Draw()
    {
        // Projects the world position to screen space with the chase camera, then layers
        // counter-rotating copies of the sprite at scales 5 and 2.5.
        Vector3 screenPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        Vector2 loc;
        loc.X = screenPosition.X;
        loc.Y = screenPosition.Y;
        Globals.spriteBatch.Draw(texture, loc, null, color, rotation, origin, 5f, SpriteEffects.None, 0f);
        Globals.spriteBatch.Draw(texture, loc, null, color, -rotation, origin, 2.5f, SpriteEffects.None, 0f);
        Globals.spriteBatch.Draw(texture, loc, null, color, rotation, origin, 0f, SpriteEffects.None, 0f);
    }

    public void DrawReticle()
    {
        targetReticle.Draw(targetPos, 5000f);
    }
    
}
