/*
 * Pickups appear in the world, expire after a fixed lifetime and are drawn as a screen-space icon.
 * A pickup starts inactive as a level-1 weapon reactor. Spawn places it, activates it, resets its
 * timer, rolls a random level and type through Randomize, and records its spatial-hash sector.
 * Randomize sets the icon, name and effect text, and marks the item as an upgrade when its level
 * beats the player's matching subsystem. Update deactivates the pickup once its lifetime passes,
 * and Draw projects it onto the screen using static scratch vectors shared by every pickup.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// The numeric values matter: Randomize draws an int between minType and maxType and casts it back
/// to this enum, so the members must stay contiguous.
/// </summary>
public enum ItemPickupType
{
    armorPlating = 0,
    armorRepair = 1,
    hullPlating = 2,
    hullRepair = 3,
    shieldGenerator = 4,
    shieldRepair = 5,
    weaponReactor = 6
};

public class ItemPickup : GameObject
{
    /// <summary>
    /// These are the bounds for the random type roll and follow the first and last enum members, so
    /// maxType must move if a type is added after weaponReactor.
    /// </summary>
    private static int minType = (int)ItemPickupType.armorPlating;
    private static int maxType = (int)ItemPickupType.weaponReactor;

    public ItemPickupType pickupType;
    private float timer;
    /// <summary>
    /// The lifetime is compared against a timer that grows by Globals.timeElapsed on each Update,
    /// so it is in that value's unit.
    /// </summary>
    private static float ttl = 30000.0f;

    private Texture2D texture;
    private static Texture2D armorIconTexture;
    private static Texture2D hullIconTexture;
    private static Texture2D shieldIconTexture;
    private static Texture2D weaponIconTexture;

    private static Color color = Color.White;
    private static Vector2 textureOrigin = new Vector2(32.0f, 32.0f);
    /// <summary>
    /// This is scratch space for Draw, shared by all pickups because it is static, so concurrent
    /// draws would overwrite each other's values.
    /// </summary>
    private static Vector3 projectedPosition;
    private static Vector2 position2d;
    public string upgradeStatusStr = "";
    public string upgradeEffectStr = "";
    
    /// <summary>
    /// Constructor
    /// </summary>
    public ItemPickup() : base()
    {
        this.collisionRadius = 5000;
        this.active = false;
        this.level = 1;
        this.pickupType = ItemPickupType.weaponReactor;
        this.name = "Weapon Reactor [" + level.ToString() + "]";
        this.upgradeStatusStr = "";

        // Init textures
        this.InitTextures();
    }

    /// <summary>
    /// The constructor calls this while texture is still null, so every new pickup fetches the four
    /// icons again into the shared static fields. It starts with the weapon icon until Randomize
    /// picks another.
    /// </summary>
    private void InitTextures()
    {
        if (this.texture == null)
        {
            ItemPickup.armorIconTexture = TextureMgr.GetTextureByName("icon-armor");
            ItemPickup.hullIconTexture = TextureMgr.GetTextureByName("icon-hull");
            ItemPickup.shieldIconTexture = TextureMgr.GetTextureByName("icon-shield");
            ItemPickup.weaponIconTexture = TextureMgr.GetTextureByName("icon-weapon");
            
            this.texture = ItemPickup.weaponIconTexture;
        }
    }

    /// <summary>
    /// Randomizes the item pickup between min and max levels.
    /// </summary>
    /// <param name="minLevel"></param>
    /// <param name="maxLevel"></param>
    public void Randomize(int minLevel, int maxLevel)
    {
        // Anything less than 5 is too low
        if (minLevel < 5)
        {
            // Both bounds are replaced, not just raised: Randomize(3, 20) rolls within 5 and 10,
            // while Randomize(6, 20) keeps its range.
            minLevel = 5;
            maxLevel = 10;
        }
        // Set level
        this.level = RNG.GetRandomInt(minLevel, maxLevel);

        // Set type
        this.pickupType = (ItemPickupType)RNG.GetRandomInt(minType, maxType);

        // Set name according to type.
        switch (this.pickupType)
        {
            case ItemPickupType.armorPlating:
                this.texture = armorIconTexture;
                this.name = "Armor Plating [" + level.ToString() + "]";
                this.upgradeEffectStr = "Max armor increased.";
                // The comparison is strictly greater, so a level-7 plating against an equipped
                // level 7 gets no marker. Every case reads Globals.player, so a player must exist
                // before a pickup is randomized.
                if (this.level > Globals.player.armorPlating.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
            case ItemPickupType.armorRepair:
                this.texture = armorIconTexture;
                this.name = "Armor Repair [" + level.ToString() + "]";
                this.upgradeEffectStr = "Armor repair rate increased.";

                if (this.level > Globals.player.armorRepairSystem.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
            case ItemPickupType.hullPlating:
                this.texture = hullIconTexture;
                this.name = "Hull Plating [" + level.ToString() + "]";
                this.upgradeEffectStr = "Hull plating increased.";

                if (this.level > Globals.player.hullPlating.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
            case ItemPickupType.hullRepair:
                this.texture = hullIconTexture;
                this.name = "Hull Repair [" + level.ToString() + "]";
                this.upgradeEffectStr = "Hull repair rate increased.";

                if (this.level > Globals.player.hullRepairSystem.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
            case ItemPickupType.shieldGenerator:
                this.texture = shieldIconTexture;
                this.name = "Shield Generator [" + level.ToString() + "]";
                this.upgradeEffectStr = "Shield capacity increased.";

                if (this.level > Globals.player.shieldCapacitor.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
            case ItemPickupType.shieldRepair:
                this.texture = shieldIconTexture;
                this.name = "Shield Recharge [" + level.ToString() + "]";
                this.upgradeEffectStr = "Shield recharge rate increased.";

                if (this.level > Globals.player.shieldRecharger.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
            case ItemPickupType.weaponReactor:
                this.texture = weaponIconTexture;
                this.name = "Weapon Reactor [" + level.ToString() + "]";
                this.upgradeEffectStr = "Weapon damage increased.";

                if (this.level > Globals.player.weaponReactor.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
            // This is reached only if the rolled int is not a defined member, and it falls back to
            // the weapon reactor setup.
            default:
                this.texture = weaponIconTexture;
                this.name = "Weapon Reactor [" + level.ToString() + "]";
                this.upgradeEffectStr = "Weapon damage increased.";

                if (this.level > Globals.player.weaponReactor.level)
                {
                    this.upgradeStatusStr = "<Upgrade>";
                }
                else
                {
                    this.upgradeStatusStr = "";
                }
                break;
        }
    }

    /// <summary>
    /// Spawn the ItemPickup with random level and type.
    /// </summary>
    /// <param name="position"></param>
    /// <param name="minLevel"></param>
    /// <param name="maxLevel"></param>
    public void Spawn(int minLevel, int maxLevel, Vector3 position)
    {
        // Set new position
        this.position = position;
        this.active = true;
        this.timer = 0;

        // Set randomized level and type        
        this.Randomize(minLevel, maxLevel);

        // The sector is hashed from the new X and Z after the position is set, so spatial lookups
        // find the pickup where it spawned.
        sectorX = SpatialHashManager.HashX(position.X);
        sectorZ = SpatialHashManager.HashZ(position.Z);
    }    

    /// <summary>
    /// Update
    /// </summary>
    public void Update()
    {
        // Expiry only deactivates the pickup. Only Spawn resets the timer, so an expired pickup
        // stays inactive until it is spawned again.
        this.timer += Globals.timeElapsed;
        if (this.timer > ItemPickup.ttl)
        {
            this.active = false;
        }
    }

    /// <summary>
    /// Draw
    /// </summary>
    public void Draw()
    {
        // The world position is projected through the chase camera's view and projection with an
        // identity world matrix, and only X and Y are kept. The icon is then drawn at a third of
        // its size with textureOrigin as its pivot.
        ItemPickup.projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(this.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        ItemPickup.position2d.X = ItemPickup.projectedPosition.X;
        ItemPickup.position2d.Y = ItemPickup.projectedPosition.Y;
        Globals.spriteBatch.Draw(this.texture, ItemPickup.position2d, null, ItemPickup.color, 0f, ItemPickup.textureOrigin, 0.33f, SpriteEffects.None, 0f);
    }
}
