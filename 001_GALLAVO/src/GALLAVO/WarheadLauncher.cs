/*
 * Tracks ownership of the player's warhead launcher and its fixed cooldown, which Update counts in
 * Globals.timeElapsed units. Purchase and Fire check their conditions in order, report failures
 * with a message and an error sound, and both start the cooldown on success; EndCooldown closes
 * it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
namespace GALLAVO {
public class WarheadLauncher
{
    public static readonly int price = 50000;
    public static readonly int minLevel = 50;
    public static readonly float cooldown = 30000f;
    public bool purchased;
    /// <summary>
    /// Starts false and only EndCooldown sets it true, so a newly bought launcher must wait one
    /// full cooldown.
    /// </summary>
    public bool readyToFire;
    public float cooldownTimer;

    public WarheadLauncher()
    {
        this.purchased = false;
        this.cooldownTimer = 0f;
    }

    public void Purchase()
    {
        // Checks run in order, so only the first failing condition is reported.
        if (this.purchased == true)
        {
            MessageQueue.AddPrioritySmallMessage("You already own a Warhead Launcher!");
            SoundManager.UIError();
        }
        else if (Globals.player.level < WarheadLauncher.minLevel)
        {
            MessageQueue.AddPrioritySmallMessage("Level " + WarheadLauncher.minLevel.ToString() + " required to purchase Warhead Launcher!");
            SoundManager.UIError();
        }
        else if (Globals.player.credits < WarheadLauncher.price)
        {
            MessageQueue.AddPrioritySmallMessage("Not enough credits to buy Warhead Launcher!");
            SoundManager.UIError();
        }
        else
        {
            this.purchased = true;
            Globals.player.credits -= WarheadLauncher.price;
            MessageQueue.AddPrioritySmallMessage("Purchased Warhead Launcher!");
            SoundManager.BuyShip();
            this.StartCooldown();
        }
    }

    public void StartCooldown()
    {
        // Does nothing for an unowned launcher, so the cooldown never runs before purchase.
        if (this.purchased == true)
        {
            this.cooldownTimer = 0f;
            this.readyToFire = false;
        }
    }

    public void EndCooldown()
    {
        if (this.purchased == true)
        {
            this.readyToFire = true;
            // Drops any overshoot from the last Update step.
            this.cooldownTimer = WarheadLauncher.cooldown;
            SoundManager.WarheadReady();
        }
    }

    public void Update()
    {
        // Warhead Cooldown Timer
        if (this.purchased == true && this.readyToFire == false)
        {
            this.cooldownTimer += Globals.timeElapsed;
            // At 16 per frame the timer passes 30000 on frame 1876 (30016); at exactly 30000 it is
            // not yet ready.
            if (this.cooldownTimer > WarheadLauncher.cooldown)
            {
                this.EndCooldown();
            }
        }
    }

    public void Fire()
    {
        // Only Fire if it's owned, ready and the player has neuralium.
        if (this.purchased == false)
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("You do not own a Warhead Launcher!");
        }
        else if (this.readyToFire == false)
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("Neuralium Warhead still in production!");
        }
        else if (Globals.player.neuralium < 1)
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("Collect more neuralium to produce warheads!");
        }
        else
        {
            // Runs before neuralium is spent or the cooldown restarts.
            MissionManager.ProcessObjective(MissionObjective.LAUNCH_WARHEAD, ZoneManager.currentZone.zoneID, null);

            // Mechanics.
            SoundManager.WarheadLaunch();
            // Guarded above by neuralium < 1, so this never takes the count below zero.
            Globals.player.neuralium--;
            this.StartCooldown();

            // Spawn Warhead.
            SpawnManager.SpawnPlayerWarhead(Globals.player.position, InputManager.pickedPosition);
            // Turns the player 15 to 25 degrees, converted to radians because yaw feeds
            // Matrix.CreateRotationY.
            Globals.player.yaw += MathHelper.ToRadians(RNG.GetRandomFloat(15, 25));

            // Send network message if in MP.
            if (StateManager.gameState == State.inSpaceMP)
            {
                // Casting to int truncates toward zero, so 1234.9 is sent as 1234 and -7.6 as -7;
                // Y is not sent.
                NetworkManager.SendFireWarheadMsg(Globals.player.level, (int)Globals.player.position.X, (int)Globals.player.position.Z, (int)InputManager.pickedPosition.X, (int)InputManager.pickedPosition.Z);
            }
        }
    }
}
}
