/*
 * Checks single-player and defense-mode rules by calling the game's classes directly inside
 * game.Do and stepping frames with RunOneFrame. StartCampaign enters the single-player state and
 * runs three frames before a test touches the zone or player. Helpers spawn a pirate 5000 units
 * along -Z from the player and wait for the save worker to write. The tests change shared statics
 * such as Globals.player and put several of them back at the end, because the fixture is shared
 * across the collection.
 */
using System;
using System.IO;
using System.Threading;
using GALLAVO;
using GAME;
using GallavoClient1._2;
using Microsoft.Xna.Framework;
using Xunit;

/// <summary>
/// The single-player campaign and defense mode, driven through the game's own classes on the
/// shared running game, and the rules they rest on.
/// </summary>
[Collection("Game")]
public class SinglePlayerTests
{
    readonly GameFixture game;

    public SinglePlayerTests(GameFixture game)
    {
        this.game = game;
    }

    /// <summary>
    /// Read on each use, so it follows whatever Globals.player holds at that moment.
    /// </summary>
    static Player P
    {
        get { return Globals.player; }
    }

    /// <summary>
    /// Whole frames, for use inside game.Do, which runs on the game's thread.
    /// </summary>
    void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // These tests open no network connection, so RunOneFrame can be used here instead of
            // the Tick loop the multiplayer tests need.
            game.game.RunOneFrame();
        }
    }

    void StartCampaign()
    {
        StateManager.BeginStateInSpaceSP();
        Frames(3);
    }

    static PirateShip SpawnPirateNearPlayer(int level)
    {
        SpawnManager.SpawnPirateShip(P.position + new Vector3(0, 0, -5000), 0, level, false, null);
        // FindLast takes the last active pirate of that level in list order. If none matches, it
        // returns null and the test fails on first use.
        return Globals.pirateShipList.FindLast(s => s.active && s.level == level);
    }

    /// <summary>
    /// Saves run on a worker thread: waits until the stand-in storage holds the line.
    /// </summary>
    static void WaitForSave(string expectedLine)
    {
        // Polls every 50 ms, up to 100 times, for about five seconds. The trailing newline keeps
        // "deaths 1" from matching a line "deaths 10".
        for (int i = 0; i < 100; i++)
        {
            if (SteamManager.FileExists("SPSave.txt")
                && SteamManager.GetFileOnRemoteStorage("SPSave.txt").Contains(expectedLine + "\n"))
            {
                return;
            }
            Thread.Sleep(50);
        }
        throw new TimeoutException("SPSave.txt never held " + expectedLine);
    }

    [Fact]
    public void CampaignStartsInZoneZeroAndTheShipFires()
    {
        game.Do(() =>
        {
            StartCampaign();
            Assert.Equal(State.inSpaceSP, StateManager.gameState);
            Assert.Equal(0, ZoneManager.currentZone.zoneID);
            Assert.True(P.active);

            // The timer is set to its maximum so the weapon counts as ready and the shot is not
            // held back by cooldown.
            P.weaponArray[P.selectedWeaponIndex].cooldownTimer = float.MaxValue;
            P.FirePrimaryWeapon();
            // Checked at once: a slow frame may carry a shot past its range.
            Assert.Contains(Globals.playerProjectileList, p => p.active);
        });
    }

    [Fact]
    public void PirateKillGivesXpCreditsAndKillCount()
    {
        game.Do(() =>
        {
            StartCampaign();
            // Level 1 keeps the reward free of the level-gap scaling that only starts at level 50.
            P.level = 1;
            P.xp = 0;
            int credits = P.credits;
            int kills = P.pirateKills;

            PirateShip pirate = SpawnPirateNearPlayer(3);
            pirate.TakeDamage(1000000, P);

            Assert.False(pirate.active);
            Assert.Equal(kills + 1, P.pirateKills);
            // A level 3 pirate gives 30 XP and 15 credits.
            Assert.Equal(30, P.xp);
            Assert.Equal(credits + 15, P.credits);
        });
    }

    [Fact]
    public void XpLevelsAndDropRules()
    {
        game.Do(() =>
        {
            StartCampaign();
            P.level = 1;
            P.xp = 0;
            // Level 1 needs 200 XP, so gaining 250 gives one level up with 50 left over.
            Assert.Equal(200, P.GetXpToNextLevel());
            P.GainExperience(250, 1);
            Assert.Equal(2, P.level);
            Assert.Equal(50, P.xp);

            P.level = 20;
            Assert.Equal(8000, P.GetXpToNextLevel());

            // From level 50 the gap between levels scales XP, and loot needs half the player's level.
            P.level = 60;
            // At level 60, a level 36 source gives 0 of 100 XP, level 40 gives 60 and level 100
            // gives 200.
            Assert.Equal(0, P.ModifyExperience(100, 36));
            Assert.Equal(200, P.ModifyExperience(100, 100));
            Assert.Equal(60, P.ModifyExperience(100, 40));
            P.level = 80;
            // At level 80, a level 39 source fails and level 40, exactly half, passes.
            Assert.False(P.CheckDrop(39));
            Assert.True(P.CheckDrop(40));
            // Restored for the tests that follow on the shared player.
            P.level = 1;
            P.xp = 0;
        });
    }

    [Fact]
    public void LootRollsDropItemsAndWeapons()
    {
        game.Do(() =>
        {
            StartCampaign();
            bool item = false;
            bool weapon = false;
            // Up to 40 rolls, stopping once both kinds have been seen. Every pickup is made
            // inactive before each roll, so the counts see only that roll.
            for (int i = 0; i < 40 && !(item && weapon); i++)
            {
                Globals.itemPickupList.ForEach(p => p.active = false);
                Globals.weaponPickupList.ForEach(p => p.active = false);

                SpawnManager.SpawnLoot(P.position);

                int items = Globals.itemPickupList.FindAll(p => p.active).Count;
                int weapons = Globals.weaponPickupList.FindAll(p => p.active).Count;
                // Each roll yields exactly one pickup, either an item or a weapon.
                Assert.Equal(1, items + weapons);
                item |= items == 1;
                weapon |= weapons == 1;
            }
            Assert.True(item && weapon);
        });
    }

    [Fact]
    public void DeathSavesTheCharacterAndRespawnAndLoadRestoreIt()
    {
        game.Do(() =>
        {
            StartCampaign();
            P.xp = 123;
            int deaths = P.deaths;
            PirateShip pirate = SpawnPirateNearPlayer(2);

            P.Die(pirate);
            Assert.Equal(State.isDeadSP, StateManager.gameState);
            // Death saves on a worker thread. Waiting for the incremented death count ensures the
            // save has finished before the load below.
            WaitForSave("deaths " + (deaths + 1));

            // Clearing xp before loading shows that the 123 came back from storage.
            P.xp = 0;
            Assert.True(P.LoadSPDataFromSteamCloud());
            Assert.Equal(123, P.xp);
            Assert.Equal(deaths + 1, P.deaths);

            // Leaving the death state respawns the player at full hull after two frames.
            StateManager.EndStateIsDeadSP();
            Frames(2);
            Assert.Equal(State.inSpaceSP, StateManager.gameState);
            Assert.True(P.active);
            Assert.Equal(P.ship.maxHull, P.ship.currentHull);
        });
    }

    [Fact]
    public void JumpGateChecksRankAndCooldown()
    {
        game.Do(() =>
        {
            StartCampaign();
            Frames(1);
            JumpGate gate = Globals.jumpGateList.Find(g => g.active && g.destinationZoneIndex == 1);
            JumpGateContextMenu.selectedJumpGate = gate;

            // A Recruit is refused, so the zone stays 0.
            P.rank.currentRank = Rank.Recruit;
            JumpGateContextMenu.ActivateJumpGate();
            Assert.Equal(0, ZoneManager.currentZone.zoneID);

            // An Apprentice with the drive ready jumps to zone 1.
            P.rank.currentRank = Rank.Apprentice;
            P.jumpDriveReady = true;
            JumpGateContextMenu.ActivateJumpGate();
            Assert.Equal(1, ZoneManager.currentZone.zoneID);

            // Straight back through the gate at the arrival point: the drive is still cooling down.
            JumpGateContextMenu.selectedJumpGate = Globals.jumpGateList.Find(g => g.active && g.destinationZoneIndex == 0);
            JumpGateContextMenu.ActivateJumpGate();
            Assert.Equal(1, ZoneManager.currentZone.zoneID);
            // Rank restored for later tests.
            P.rank.currentRank = Rank.Recruit;
        });
    }

    [Fact]
    public void WarheadLauncherNeedsLevelCreditsCooldownAndNeuralium()
    {
        game.Do(() =>
        {
            StartCampaign();
            WarheadLauncher launcher = P.warheadLauncher;
            // Credits equal the price exactly, so a successful purchase leaves 0.
            launcher.purchased = false;
            P.credits = WarheadLauncher.price;
            // One level short: refused even with enough credits.
            P.level = WarheadLauncher.minLevel - 1;
            launcher.Purchase();
            Assert.False(launcher.purchased);

            P.level = WarheadLauncher.minLevel;
            launcher.Purchase();
            Assert.True(launcher.purchased);
            Assert.Equal(0, P.credits);

            // A new launcher cools down first; then each launch spends one neuralium.
            P.neuralium = 1;
            // The first Fire after purchase does nothing, so neuralium stays at 1.
            launcher.Fire();
            Assert.Equal(1, P.neuralium);
            launcher.EndCooldown();
            launcher.Fire();
            Assert.Equal(0, P.neuralium);
            Assert.False(launcher.readyToFire);
            Assert.Contains(Globals.playerWarheadList, w => w.active);

            launcher.purchased = false;
            P.level = 1;
        });
    }

    [Fact]
    public void StationRepairCostsAFifthOfTheDamageThenCoolsDown()
    {
        game.Do(() =>
        {
            StartCampaign();
            P.repairSystemReady = true;
            P.credits = 1000;
            // 100 damage costs a fifth, 20 credits: 1000 becomes 980.
            P.ship.currentHull -= 100;

            StationContextMenu.PressRepairShipButton();
            Assert.Equal(P.ship.maxHull, P.ship.currentHull);
            Assert.Equal(980, P.credits);

            P.ship.currentHull -= 100;
            // A second press straight away is blocked by the cooldown, leaving hull and credits
            // unchanged.
            StationContextMenu.PressRepairShipButton();
            Assert.Equal(P.ship.maxHull - 100, P.ship.currentHull);
            Assert.Equal(980, P.credits);
            // Hull restored for later tests.
            P.ship.RepairFully();
        });
    }

    [Fact]
    public void ScrappedIsotopeBecomesAStarterGunThatCantBeScrappedAgain()
    {
        game.Do(() =>
        {
            StartCampaign();
            CPPN gun = P.weaponArray[P.selectedWeaponIndex].cppn;
            // Scrapping pays the current zone's minimum level times 50.
            int pay = ZoneManager.currentZone.minLevel * 50;
            // The starter is one of ten picked at random: each pick must load.
            for (int i = 0; i < 10; i++)
            {
                // The id is reset on each pass. The first press must turn the gun into a starter
                // with an id from 0 to 9, and across both presses the credits rise by exactly one
                // payment.
                gun.id = 1056;
                int credits = P.credits;
                StationContextMenu.PressScrapGunButton();
                Assert.InRange(gun.id, 0, 9);
                StationContextMenu.PressScrapGunButton();
                Assert.Equal(credits + pay, P.credits);
            }
        });
    }

    [Fact]
    public void DefenseModeScoresKillsAndKeepsTheHighScore()
    {
        game.Do(() =>
        {
            StateManager.BeginStateInSpaceDefense();
            Frames(3);
            // Defense mode runs in zone 28, and each round starts at a score of 0.
            Assert.Equal(28, ZoneManager.currentZone.zoneID);
            Assert.Equal(0, DefenseModeManager.score);

            PirateShip pirate = SpawnPirateNearPlayer(4);
            pirate.TakeDamage(1000000, P);
            // A level 4 pirate adds 40 to the score.
            Assert.Equal(40, DefenseModeManager.score);

            P.highScore = 0;
            P.Die(pirate);
            Assert.Equal(State.isDeadDefense, StateManager.gameState);
            // Death ends the round and stores its 40 as the high score.
            Assert.Equal(40, P.highScore);

            // Enter on the death screen starts a new round with a fresh score.
            StateManager.BeginStateInSpaceDefense();
            Assert.Equal(0, DefenseModeManager.score);
            Assert.Equal(40, P.highScore);

            // Holding out for the five minutes ends the round too.
            pirate = SpawnPirateNearPlayer(5);
            pirate.TakeDamage(1000000, P);
            // 300001 ms is just past five minutes (300000), so the next Update ends the round. The
            // score of 50 from the level 5 pirate then beats the high score of 40.
            Globals.timeElapsed = 300001;
            DefenseModeManager.Update();
            Assert.Equal(State.isDeadDefense, StateManager.gameState);
            Assert.Equal(50, P.highScore);
        });
    }

    [Fact]
    public void CppnMutatesAndSurvivesItsFileRoundTrip()
    {
        game.Do(() =>
        {
            CPPN parent = new CPPN();
            parent.LoadFromSpawningPool(2);
            CPPN child = new CPPN();
            child.EvolveFromTargetCPPN(parent);
            Assert.Equal(parent.id, child.parentID);
            Assert.NotEqual(parent.id, child.id);
            Assert.Equal(parent.generation + 1, child.generation);
            // The mutation must change the connections' text, not just the ids and the generation.
            Assert.NotEqual(parent.ToStringConnections(), child.ToStringConnections());

            // A unique temporary name keeps repeated runs from sharing a file.
            string file = Path.Combine(Path.GetTempPath(), "sp-cppn-" + Guid.NewGuid() + ".txt");
            Assert.True(child.SaveToFile(file));
            CPPN loaded = new CPPN();
            // Loading needs cgNEATManager's bias node and bias value.
            Assert.True(loaded.LoadFromFile(file, cgNEATManager.biasNode, cgNEATManager.biasValue));
            File.Delete(file);
            // The round trip must reproduce the child's full data text.
            Assert.Equal(child.ToStringData(), loaded.ToStringData());
        });
    }

    /// <summary>
    /// A pirate's shot spares an alien ship still warping in, as every other shot does.
    /// </summary>
    [Fact]
    public void PirateShotSparesAnAlienShipStillWarpingIn()
    {
        game.Do(() =>
        {
            StartCampaign();
            Vector3 at = P.position + new Vector3(0, 0, -15000);
            AlienShip alien = Globals.alienShipList.Find(a => !a.active);
            // The pirate shot is placed at the same point with zero velocity, so a collision check
            // there would hit the ship unless its warping state protects it.
            SpawnManager.SpawnAlienShip(at, 0, 1, false, null);
            int hull = alien.ship.currentHull;
            SpawnManager.SpawnPirateProjectile(at, Vector3.Zero, 1000000, null);

            // One collision pass is enough; no frame runs between the spawn and the check.
            CollisionManager.CollideAllObjects();

            Assert.True(alien.active);
            Assert.Equal(hull, alien.ship.currentHull);
        });
    }

    [Fact]
    public void GeonoidShotPastTheMapEdgeIsRetired()
    {
        game.Do(() =>
        {
            StartCampaign();
            SpawnManager.SpawnGeonoidProjectile(P.position, P, Color.White, 10, null);
            GeonoidProjectile shot = Globals.geonoidProjectileList.Find(p => p.active);
            // Moved 5000 past the projectile bounding max X, so BoundAllObjects has to retire it.
            shot.position = new Vector3(SpatialHashManager.projectileBoundingMaxX + 5000, 0, 0);

            CollisionManager.BoundAllObjects();

            Assert.False(shot.active);
        });
    }
}
