/*
 * Holds the current and previous game state and switches between them. Each BeginState method sets
 * the state and prepares what that screen needs: mouse visibility, bloom preset, music, scene, and
 * the network and mode managers. Only SetGameState records previousGameState, and
 * BeginStateAtMainMenu reads it to decide whether to reload the menu scene. The other methods
 * assign gameState directly and leave the previous value untouched.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

public static class StateManager
{
    //properties----------------------
    public static State gameState = State.atValdaviaLogo;
    public static State previousGameState = State.atValdaviaLogo;

    //methods-------------------------
    public static void SetGameState(State newState)
    {
        // Order matters: the old state has to be copied before it is overwritten.
        StateManager.previousGameState = StateManager.gameState;
        StateManager.gameState = newState;
    }

    public static void BeginStateAtLoading()
    {
        StateManager.SetGameState(State.atLoading);
    }

    public static void BeginStateAtMineVexLogo()
    {
        StateManager.SetGameState(State.atMineVexLogo);
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;
        Globals.bloomEffect.SetBloomMainMenu();
        MineVexLogoScreen.Show();
    }

    public static void BeginStateAtValdaviaLogo()
    {
        StateManager.SetGameState(State.atValdaviaLogo);
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;
        Globals.bloomEffect.SetBloomMainMenu();
        ValdaviaLogoScreen.Show();
    }

    public static void BeginStateAtMainMenu()
    {
        SoundManager.UIMenuHide();

        StateManager.SetGameState(State.atMainMenu);
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;
        Globals.bloomEffect.SetBloomMainMenu();
        Globals.player.DisEngageAutoPilot();

        // The menu scene is reloaded only when arriving from a logo, loading, or any in-space or
        // dead state. Coming back from a submenu such as options or credits keeps the scene
        // already shown.
        if (StateManager.previousGameState == State.atValdaviaLogo || StateManager.previousGameState == State.atMineVexLogo || StateManager.previousGameState == State.atLoading ||
            StateManager.previousGameState == State.isDeadSP || StateManager.previousGameState == State.inSpaceDefense || StateManager.previousGameState == State.isDeadDefense ||
            StateManager.previousGameState == State.inSpaceMP || StateManager.previousGameState == State.isDeadMP || StateManager.previousGameState == State.inSpaceSP)
        {
            ZoneManager.LoadMainMenuScene();
        }

        SoundManager.SetMusicVolume(SoundManager.musicVolume);
        SoundManager.MainMenuMusicStart();

        // Networking is shut down on every return to the main menu.
        NetworkManager.ShutDown();

        // Resets the player to the origin and disengages autopilot again, after the scene and
        // network changes.
        Globals.player.position = Vector3.Zero;
        Globals.player.DisEngageAutoPilot();
    }

    public static void BeginStateAtSpMenu()
    {
        SoundManager.UIMenuPresent();

        StateManager.gameState = State.atSPMenu;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;

        // If loading fails, the main menu is entered from atSPMenu, which is not in its reload
        // list, so the current scene stays. The status message is set after that switch.
        bool success = Globals.player.LoadSPDataFromSteamCloud();
        if (success == false)
        {
            StateManager.BeginStateAtMainMenu();
            MainMenuScreen.SetStatusMsg("failed to load SP character data from Steam Cloud!");
        }
        else
        {
            SpMenuScreen.Initialize();
            Globals.bloomEffect.SetBloomMainMenu();
        }
    }

    public static void BeginStateAtMpMenu()
    {
        SoundManager.UIMenuPresent();

        StateManager.gameState = State.atMPMenu;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;

        // On failure this returns to the main menu with no status message. On success it
        // initializes networking and the MP screen, then clears the squadron.
        bool success = Globals.player.LoadMPDataFromSteamCloud();
        if (success == false)
        {
            StateManager.BeginStateAtMainMenu();
        }
        else
        {
            NetworkManager.Initialize();
            MpMenuScreen.Initialize();

            SquadronManager.Clear();

            Globals.bloomEffect.SetBloomMainMenu();
        }
    }

    public static void BeginStateAtDataMenu()
    {
        // Character levels are refreshed before the data screen becomes active.
        DataMgmtScreen.UpdateCharacterLevels();
        SoundManager.UIMenuPresent();

        StateManager.gameState = State.atDataMgmt;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;

        Globals.bloomEffect.SetBloomMainMenu();
    }

    public static void BeginStateCredits()
    {
        SoundManager.UIMenuPresent();

        StateManager.gameState = State.atCredits;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;

        CreditsScreen.Reset();

        Globals.bloomEffect.SetBloomMainMenu();
    }

    public static void BeginStateIntroduction()
    {
        SoundManager.UIMenuPresent();

        StateManager.gameState = State.atIntro;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;

        IntroductionScreen.Reset();

        Globals.bloomEffect.SetBloomMainMenu();
    }

    public static void BeginStateOptions()
    {
        SoundManager.UIMenuPresent();

        // Options only switches state and shows the mouse; no screen reset or bloom change happens
        // here.
        StateManager.gameState = State.atOptions;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;
    }
    
    public static void BeginStateInSpaceSP()
    {
        // In-space states leave mouse visibility as it was.
        StateManager.gameState = State.inSpaceSP;
        Globals.bloomEffect.SetBloomInGameAlive();

        ZoneManager.JumpToNewZone(0);
    }

    public static void BeginStateInSpaceDefense()
    {
        // Clears the message queue before entering the zone.
        MessageQueue.Clear();

        StateManager.gameState = State.inSpaceDefense;
        Globals.bloomEffect.SetBloomInGameAlive();

        // Defense mode jumps to zone 28 before DefenseModeManager starts its game, whereas SP and
        // MP start in zone 0.
        ZoneManager.JumpToNewZone(28);
        DefenseModeManager.BeginGame();
    }

    public static void BeginStateInSpaceMP()
    {
        MessageQueue.Clear();

        StateManager.gameState = State.inSpaceMP;
        Globals.bloomEffect.SetBloomInGameAlive();

        ZoneManager.JumpToNewZone(0);
    }

    public static void BeginStateIsDeadSP()
    {
        StateManager.gameState = State.isDeadSP;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;
        Globals.bloomEffect.SetBloomInGameDead();
    }

    public static void BeginStateIsDeadDefense()
    {
        StateManager.gameState = State.isDeadDefense;
        // The defense game ends as soon as the player dies.
        DefenseModeManager.EndGame();
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;
        Globals.bloomEffect.SetBloomInGameDead();
    }

    public static void BeginStateIsDeadMP()
    {
        StateManager.gameState = State.isDeadMP;
        Globals.refToGalacticArmsRaceMain.IsMouseVisible = true;
        Globals.bloomEffect.SetBloomInGameDead();
        // Sends the player's details, scores and CPPN data over the network on death.
        NetworkManager.SendDetailedUpdate();
        NetworkManager.SendScoresUpdate();
        NetworkManager.SendAllCPPNUpdate();
    }

    public static void EndStateIsDeadSP()
    {
        // Leaving a dead state restores in-game bloom and respawns the player; the MP version also
        // sends a detailed update.
        StateManager.gameState = State.inSpaceSP;
        Globals.bloomEffect.SetBloomInGameAlive();
        Globals.player.ReSpawn();
    }

    public static void EndStateIsDeadMP()
    {
        StateManager.gameState = State.inSpaceMP;
        Globals.bloomEffect.SetBloomInGameAlive();
        Globals.player.ReSpawn();
        NetworkManager.SendDetailedUpdate();
    }
}
