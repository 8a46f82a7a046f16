using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Player-launched projectile that flies toward a target point and detonates after detonationDelay.
/// It damages everything within damageRadius of its own position, in its sector and the eight
/// around it.
/// </summary>
public class Warhead : BaseProjectile
{
    private float detonationTimer;      //used to autodetonate if no command sent to detonate
    private Vector3 targetPos;

    private static readonly float damageRadius = 50000;
    private static readonly float detonationDelay = 2500;   //ms
    private static readonly float rotationRate = 0.25f;
    private float speed;
    private static Color color = Color.SlateBlue;
    private static Reticle targetReticle;
    private static Texture2D texture;
    private static Vector2 origin = Vector2.Zero;

    public Warhead()
    {
        detonationTimer = 0;
        active = false;

        // The reticle and texture are static, created by the first constructor and shared by every
        // warhead.
        if (targetReticle == null)
        {
            targetReticle = new Reticle(Color.Red);
        }//many instances of this can share the same reticle.

        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-04");
            // Sets the rotation pivot to the texture centre using integer division, e.g. a 33 px
            // wide texture gives 16.
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }
    }

    /// <summary>
    /// Damage is fixed at launch as player level times 100, e.g. level 20 gives 2000.
    /// </summary>
    public void Spawn(Vector3 position, Vector3 target)
    {
        active = true;
        this.position = position;
        this.targetPos = target;
        detonationTimer = 0;

        //this projectile flies from current position to selected target
        //add a timer, count it down, detonate when up

        damage = Globals.player.level * 100;

        Vector3 toTarget = target - position;
        // A target less than 0.1 units away leaves the warhead still. It still detonates when the
        // timer expires.
        if (toTarget.Length() < 0.1f)
        {
            velocity = Vector3.Zero; //No movement
            return;
        }
        else
        {
            // The speed is chosen to cover the distance in exactly detonationDelay, e.g. 10000
            // units away gives 4 units per ms.
            speed = toTarget.Length() / detonationDelay;
            toTarget.Normalize();
            velocity = toTarget * speed;
        }
    }

    public void Detonate()
    {
        //make a large vissual effects
        active = false;
        SoundManager.WarheadExplode();
        // The explosion effect appears at targetPos, while damage is centred on the warhead's
        // current position.
        SpawnManager.SpawnWarheadExplosion(targetPos, sectorX, sectorZ);

        //damage all objects in playfield within range of target position
        int ourLeft, ourRight, ourTop, ourBottom;

        // Scans the 3×3 block of sectors around the warhead, clamped to the grid. gridWidth bounds
        // both axes, e.g. sector (0,5) scans x 0 to 1 and z 4 to 6.
        ourLeft = sectorX - 1;
        ourRight = sectorX + 1;
        ourTop = sectorZ - 1;
        ourBottom = sectorZ + 1;

        if (ourLeft < 0)
            ourLeft = 0;
        if (ourRight >= SpatialHashManager.gridWidth)
            ourRight = SpatialHashManager.gridWidth - 1;
        if (ourTop < 0)
            ourTop = 0;
        if (ourBottom >= SpatialHashManager.gridWidth)
            ourBottom = SpatialHashManager.gridWidth - 1;

        for (int x = ourLeft; x <= ourRight; x++)
        {
            for (int z = ourTop; z <= ourBottom; z++)
            {
                // Each category is damaged only when its count in the sector is above zero.
                if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                    SpatialHashManager.AEdamageAsteroids(x, z, position, damageRadius, damage, Globals.player);
                if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                    SpatialHashManager.AEdamageAlienShips(x, z, position, damageRadius, damage, Globals.player);
                if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                    SpatialHashManager.AEdamagePirateShips(x, z, position, damageRadius, damage, Globals.player);
                if (SpatialHashManager.hashTable[x, z].alienStationCount > 0)
                    SpatialHashManager.AEdamageAlienStations(x, z, position, damageRadius, damage, Globals.player);
                if (SpatialHashManager.hashTable[x, z].pirateStationCount > 0)
                    SpatialHashManager.AEdamagePirateStations(x, z, position, damageRadius, damage, Globals.player);
                if (SpatialHashManager.hashTable[x, z].alienDroneCount > 0)
                    SpatialHashManager.AEdamageAlienDrones(x, z, position, damageRadius, damage, Globals.player);
                if (SpatialHashManager.hashTable[x, z].geonoidCount > 0)
                    SpatialHashManager.AEdamageGeonoids(x, z, position, damageRadius, damage, Globals.player);
            }
        }

        //Focus on current sector for Events
        SpatialHashManager.AEdamageSpaceBlob(sectorX, sectorZ, position, damageRadius, damage, Globals.player);
        // Event targets are damaged only in the warhead's own sector, not in the 3×3 block.
        SpatialHashManager.AEdamageSuperElites(sectorX, sectorZ, position, damageRadius, damage, Globals.player);
        SpatialHashManager.AEdamageNebulaWisps(sectorX, sectorZ, position, damageRadius, damage, Globals.player);
    }

    public void Update()
    {
        detonationTimer += Globals.timeElapsed;
        // Detonate clears active, so movement stops once the delay has passed.
        if (detonationTimer > detonationDelay)
        {
            Detonate();
            return;
        }

        targetReticle.Update();
        position += (velocity * Globals.timeElapsed);
        // Spin advances by a fixed step per Update, not scaled by elapsed time.
        rotation += rotationRate;
    }

    public void Draw()
    {
        Vector3 screenPosVec3 = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(this.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        Vector2 screenPos;
        screenPos.X = screenPosVec3.X;
        screenPos.Y = screenPosVec3.Y;

        //Draw main warhead
        Globals.spriteBatch.Draw(texture, screenPos, null, color, rotation, origin, 5.0f, SpriteEffects.None, 0);

        //Draw counter-rotating warhead
        Globals.spriteBatch.Draw(texture, screenPos, null, color, -rotation, origin, 2.5f, SpriteEffects.None, 0);

        //Draw albedo warhead - helps to 'read' the sprite
        Globals.spriteBatch.Draw(texture, screenPos, null, color, rotation, origin, 0.0f, SpriteEffects.None, 0);
    }


    public void DrawReticle()
    {
        //Draw reticle where we are targeting
        targetReticle.Draw(targetPos, 5000);
    }

}
