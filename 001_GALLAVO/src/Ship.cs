/*
 * Holds one ship's stats and its shield, armor and hull pools. Update regenerates the pools on a
 * timer, TakeDamage drains them in the order shield, armor, hull, and the repair methods refill
 * them. Archetype ships built by the parameterized constructor are copied into a piloted ship by
 * CopyShipStats, which scales the maxima by pilot level. The store text prices a ship against the
 * player's current archetype. Draw places the model in the world with the chase camera, and
 * DrawPortrait renders it into a given viewport with the static camera.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

public class Ship
{
    //STATIC
    public static int collisionDamage = 10;
    /// <summary>
    /// Shared by both draw methods; the portrait multiplies it by 13.
    /// </summary>
    public static float scale = 5f;
    /// <summary>
    /// Static, so every ship shares one cooldown, in the same units as Globals.timeElapsed; each
    /// parameterized construction writes it again.
    /// </summary>
    private static float repairCooldown = 1000f;
    /// <summary>
    /// Added to the caller's yaw in both draw methods, which turns every model half a turn before
    /// the ship's own heading is applied.
    /// </summary>
    public static float defaultYaw = MathHelper.ToRadians(180f); //ALL art assets should face DOWN +X
    public static Vector3 defaultFacingVector = new Vector3(0f, 0f, -1f);
    //variables
    public String name;
    public float collisionRadius;
    public float speed;
    public float rotationSpeed;
    public Model model;
    /// <summary>
    /// Counts up to repairCooldown and is reset only when a pool is actually repaired.
    /// </summary>
    private float repairTimer;

    //needed to pass a reference to the player pilot to get things like level
    private GameObject pilot;

    //store shop price
    public int price; //default price - might not matter

    //and his stats
    public int maxShield;
    /// <summary>
    /// TakeDamage never takes a current value below 0, and Update and DoRepairs never raise one
    /// above its max.
    /// </summary>
    public int currentShield;
    public int shieldRechargeAmount;

    public int maxArmor;
    public int currentArmor;
    public int armorRepairAmount;

    public int maxHull;
    public int currentHull;
    public int hullRepairAmount;

    //default primary weapon
    public int weaponDamage;

    //constructor
    //used by player
    public Ship()
    {
        //default ship for the player
        name = "Default Ship";
        collisionRadius = 2000f;
        rotationSpeed = 0.0025f;
        speed = 15f;
        // Model is fetched by name from ModelMgr; price is left at its default of 0.
        model = ModelMgr.GetRefToModelByName("player-ship-00");

        maxArmor = 2500;
        currentArmor = 2500;
        armorRepairAmount = 10;

        maxHull = 5000;
        currentHull = 5000;
        hullRepairAmount = 5;

        maxShield = 1000;
        currentShield = 1000;
        shieldRechargeAmount = 20;

        weaponDamage = 100;

        repairTimer = 0f;

        //clear pilot pointer
        pilot = null;
        
        
    }

    /// <summary>
    /// Every pool starts full, and the repair amounts are fixed at 4, 2 and 8 whatever the
    /// arguments are.
    /// </summary>
    public Ship(String name, int maxShield, int maxArmor, int maxHull, int weaponDamage, float collisionRadius, float speed, float rotationSpeed, String modelName, int price)
    {
        this.name = name;
        this.collisionRadius = collisionRadius;
        this.speed = speed;
        this.rotationSpeed = rotationSpeed;
        this.price = price;

        this.model = ModelMgr.GetRefToModelByName(modelName);
        this.pilot = null;

        this.weaponDamage = weaponDamage;

        this.maxArmor = maxArmor;
        this.currentArmor = maxArmor;
        this.armorRepairAmount = 4;

        this.maxHull = maxHull;
        this.currentHull = maxHull;
        this.hullRepairAmount = 2;

        this.maxShield = maxShield;
        this.currentShield = maxShield;
        this.shieldRechargeAmount = 8;

        this.repairTimer = 0f;
        
        // Writes the static cooldown, so this resets it for all ships.
        repairCooldown = 1000f;
    }//end ship constructor

    /// <summary>
    /// Each call either advances the timer or, once the timer has reached the cooldown, adds one
    /// step to each pool that is below its max. Because the timer resets only after a repair, an
    /// undamaged ship stays ready and repairs on the first call after it is hit. For example, a
    /// shield of 995/1000 with a recharge of 20 becomes 1015 and is clamped to 1000.
    /// </summary>
    public void Update()
    {
        //repair ship
        //make repairs every 'X' amount of seconds
        if (repairTimer < repairCooldown)
        {
            // The return means that the call which crosses the threshold repairs nothing; the
            // repair happens on the next call.
            repairTimer += Globals.timeElapsed;
            return;
        }

        if (currentShield < maxShield)
        {
            currentShield += shieldRechargeAmount;
            if (currentShield > maxShield)
            {
                currentShield = maxShield;
            }

            //reset timer
            repairTimer = 0f;
        }
        if (currentArmor < maxArmor)
        {
            currentArmor += armorRepairAmount;
            if (currentArmor > maxArmor)
            {
                currentArmor = maxArmor;
            }

            //reset timer
            repairTimer = 0f;
        }
        if (currentHull < maxHull)
        {
            currentHull += hullRepairAmount;
            if (currentHull > maxHull)
            {
                currentHull = maxHull;
            }

            //reset timer
            repairTimer = 0f;
        }


    }//end update

    //copy ship stats from another ship
    public void CopyShipStats(Ship s, GameObject pilot)
    {

        this.name = s.name;
        this.pilot = pilot;
        this.collisionRadius = s.collisionRadius;
        this.speed = s.speed;
        this.model = s.model;
        // The pilot must be non-null. Maxima scale linearly, so an archetype hull of 5000 at level
        // 3 becomes 15000, and level 0 gives 0. Current values are not touched here.
        this.maxShield = s.maxShield * pilot.level;
        // Repair steps depend only on pilot level. At level 4, shield is 1+2=3, armor is
        // 1+(int)0.8=1 and hull is 1+(int)0.4=1.
        this.shieldRechargeAmount = 1 + (int)(pilot.level * 0.5f);
        this.maxArmor = s.maxArmor * pilot.level;
        this.armorRepairAmount = 1 + (int)(pilot.level * 0.2f);
        this.maxHull = s.maxHull * pilot.level;
        this.hullRepairAmount = 1 + (int)(pilot.level * 0.1f);
        this.weaponDamage = s.weaponDamage;

    }

    //build string for current stats
    public override string ToString()
    {
        return name + Environment.NewLine +
               "Shield: " + currentShield + " / " + maxShield + Environment.NewLine +
               "Armor: " + currentArmor + " / " + maxArmor + Environment.NewLine +
               "Hull: " + currentHull + " / " + maxHull + Environment.NewLine;
    }

    public String ToStringBaseStats()
    {
        return name + Environment.NewLine +
               "Base Shield: " + maxShield + Environment.NewLine +
               "Base Armor: " + maxArmor + Environment.NewLine +
               "Base Hull: " + maxHull + Environment.NewLine +
               "Base Speed: " + speed.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    //ship stat string for the shop - uses price
    public String ToStringStoreStats(bool showPrice = false)
    {
        //print trade-in price of current ship
        int adjustedPrice = price;
        int playerShipIndex = Globals.player.shipIndex;
        // The trade-in value is half the price of the player's current archetype, truncated. A
        // 10000 ship against a current archetype of 6001 gives a trade of 3000 and a price of
        // 7000.
        int tradePrice = (int)(Globals.playerShipArchetypesList[playerShipIndex].price * 0.5f);
        adjustedPrice = adjustedPrice - tradePrice;
        // A trade worth more than the price shows 0 instead of a negative cost.
        if (adjustedPrice < 0)
        {
            adjustedPrice = 0;
        }
        //build string
        String retString = "";
        // Without a price the text is labelled as the player's own ship.
        if (!showPrice)
        {
            retString += "Your ship:" + Environment.NewLine;
        }
        retString += name + Environment.NewLine +
               "Base Shield: " + maxShield + Environment.NewLine +
               "Base Armor: " + maxArmor + Environment.NewLine +
               "Base Hull: " + maxHull + Environment.NewLine +
               "Base Speed: " + speed.ToString(System.Globalization.CultureInfo.InvariantCulture);
        if (showPrice)
        {
            retString += Environment.NewLine +
               "Credit Price: " + adjustedPrice + " (with trade)";
        }
            return retString;
    }

    /// <summary>
    /// Damage spills through each layer in turn; each pool absorbs what it can and passes on the
    /// remainder. With a shield of 30, armor of 2500 and damage of 100, the shield drops to -70,
    /// giving a remainder of 70. The shield is set to 0, the armor drops to 2430, and the hull is
    /// untouched.
    /// </summary>
    public void TakeDamage(int damage)
    {
        if (currentShield > 0)
        {
            currentShield = currentShield - damage;
            if (currentShield < 0)
            {
                //remainder
                damage = -1 * currentShield;
                //zero out current shield
                currentShield = 0;
            }
            else
            {
                damage = 0;
            }
        }
        //armor test
        if (damage > 0 && currentArmor > 0)
        {
            currentArmor = currentArmor - damage;
            if (currentArmor < 0)
            {
                //remainder
                damage = -1 * currentArmor;
                //zero out
                currentArmor = 0;
            }
            else
            {
                damage = 0;
            }
        }
        if (damage > 0 && currentHull > 0)
        {
            currentHull = currentHull - damage;
            if (currentHull < 0)
            {
                // The hull is floored at 0, and damage beyond it is discarded.
                currentHull = 0;
            }
        }
    }

    public void RepairFully()
    {
        currentShield = maxShield;
        currentArmor = maxArmor;
        currentHull = maxHull;
    }

    /// <summary>
    /// Returns true if any pool is below its max; the order of the checks does not change the
    /// result.
    /// </summary>
    public bool IsDamaged()
    {
        if (currentArmor < maxArmor)
        {
            return true;
        }
        if (currentShield < maxShield)
        {
            return true;
        }
        if (currentHull < maxHull)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike Update, this adds the same amount to all three pools at once, with no timer, and
    /// clamps each pool to its max.
    /// </summary>
    public void DoRepairs(int repairAmount)
    {
        currentShield += repairAmount;
        if (currentShield > maxShield)
        {
            currentShield = maxShield;
        }
        currentArmor += repairAmount;
        if (currentArmor > maxArmor)
        {
            currentArmor = maxArmor;
        }
        currentHull += repairAmount;
        if (currentHull > maxHull)
        {
            currentHull = maxHull;
        }
    }//end do repairs

    //draw - appends transform to draw in proper position in the world
    public void Draw(float yaw, Vector3 position)
    {
        // The effects belong to the shared model, so the camera, lighting and world matrix are set
        // again on every draw. The world matrix is applied as scale, then rotation, then
        // translation to the given position.
        foreach (ModelMesh mesh in model.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;

                // Only the first default light stays on for in-world ships.
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;

                //scale -> rot -> UP
                effect.World = Matrix.CreateScale(Ship.scale) * //scale up
                    Matrix.CreateRotationY(Ship.defaultYaw + yaw) * //rotate to face forward, to rotation by direction
                    Matrix.CreateTranslation(position); //translate to world position
            }
            //draw the mesh with effect settings
            mesh.Draw();
        }
    }

    //draw a ship image for the shop screen
    //recreate the graphics viewport in the shop screen
    public void DrawPortrait(Viewport viewport, float yaw)
    {
        //save viewport
        Viewport oldViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;

        // The viewport, blend state and depth state are set so the model draws with depth testing
        // inside the shop area. Only the viewport is restored afterward. The world matrix has no
        // translation, so the model sits at the static camera's origin.
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        //hack to draw model ignoring most settings
        foreach (ModelMesh mesh in model.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;

                effect.Projection = Globals.staticCamera.projectionMatrix;
                effect.View = Globals.staticCamera.viewMatrix;

                //scale -> rot -> UP
                effect.World = Matrix.CreateScale(Ship.scale * 13f) *
                    Matrix.CreateRotationY(Ship.defaultYaw + yaw);

            }
            //draw the mesh with effect settings
            mesh.Draw();
        }

        //reset viewport
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldViewport;
    }
}
