/*
 * Shows the game's introduction as a scrolling list of story and rules text over the main-menu
 * background, with back and pause buttons. Initialize must run before Update or Draw, because it
 * builds the container and fills the text list in a fixed order. Reset and PressPauseButton both
 * act on that same list. Each frame, Update advances the buttons and then the text list, and Draw
 * paints the background, status line, buttons and text in that order.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class IntroductionScreen
{
    /// <summary>
    /// Holds the back and pause buttons and the centre decor; InitContainers creates it.
    /// </summary>
    static UiContainer uiContainer;
    /// <summary>
    /// One list holds every intro entry, and Reset and PressPauseButton pass their calls on to it.
    /// </summary>
    static ScrollingTextList introTextList;

    public static void Initialize()
    {
        // This must come first because it creates uiContainer, and the Add calls below would
        // otherwise hit null.
        InitContainers();

        uiContainer.AddBitMap(new BitMap(455, 50, 1.0f, "decor-intro-center", UiAlignment.LEFT_TOP));
        // Back returns to the main menu; each button on this screen also receives
        // SoundManager.UIError as its second click event.
        uiContainer.AddButton(new Button(16, 18, 1.0f, "button-back", null, new ClickEvent(StateManager.BeginStateAtMainMenu),
                                         new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        // Pause sits below Back at the same x and only flips the text list's pause state.
        uiContainer.AddButton(new Button(16, 138, 1.0f, "button-pause", null, new ClickEvent(PressPauseButton),
                                         new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
    }

    static void InitContainers()
    {
        uiContainer = new UiContainer();
        InitIntroTextList();
    }

    static void InitIntroTextList()
    {
        // The list is built fresh on each call, so calling Initialize again discards the old list
        // and its state.
        introTextList = new ScrollingTextList(480, 880, 140.0f, UIManager.dialogueTextColor, FontMgr.font14);

        // Entries keep the order they are added in, and Environment.NewLine joins several lines
        // into a single AddText call.
        introTextList.AddText("Out here in The Perimeter there are countless stars." + Environment.NewLine +
                              "There are also as many ways to die.");
        introTextList.AddText("You are a recruit in the Sol Federation Navy.");
        introTextList.AddText("Your mission: bring civilization to Cygnus," + Environment.NewLine +
                              "one of the most dangerous sectors of the galaxy.");
        introTextList.AddText("At first, Pirates were the only constant threat," + Environment.NewLine +
                              "attacking recklessly through one-way jump gates.");
        introTextList.AddText("Their cloning vats and manufacturing facilities" + Environment.NewLine +
                              "are hidden amongst remote dwarf stars.");
        introTextList.AddText("Then came the Xindo, a remorseless race whose only" + Environment.NewLine +
                              "apparent goal is the extermination of all others.");
        introTextList.AddText("The Xindo home systems are unknown, but they control" + Environment.NewLine +
                              "bases in the nearby Serpentis System.");
        // Angle-bracket entries such as this one open each topic group, but they are passed as
        // plain strings like every other entry.
        introTextList.AddText("<Neuralium>");
        introTextList.AddText("All spacefaring races have one common goal : " + Environment.NewLine +
                              "the search for Neuralium.");
        introTextList.AddText("Nearly every Neuralium Isotope is unique," + Environment.NewLine +
                              "thereby powering a novel weapon.");
        introTextList.AddText("As you search the universe, Neuralium-powered" + Environment.NewLine +
                              "weapons continue to evolve.");
        introTextList.AddText("The result is a GALACTIC ARMS RACE in which every" + Environment.NewLine +
                              "faction searches for increasingly powerful Neuralium" + Environment.NewLine +
                              "isotopes to power their arsenals.");
        introTextList.AddText("<Allied Factions>");
        introTextList.AddText("Three factions have formed an uneasy truce" + Environment.NewLine +
                              "in this corner of the galaxy.");
        introTextList.AddText("HUMANS: Your race which evolved on Sol and more " + Environment.NewLine +
                              "recently began to colonize other systems.");
        introTextList.AddText("VULPAN: A crude, dog-like race that is prone to" + Environment.NewLine +
                              "favor war over negotiation.");
        introTextList.AddText("GRUBA: Diminutive green humanoids with great intelligence" + Environment.NewLine +
                              "but also great hubris.");
        introTextList.AddText("<Enemy Factions>");
        introTextList.AddText("Ever-present threats in the galaxy include ...");
        introTextList.AddText("XINDO: A devious alien race bent on galactic domination.");
        introTextList.AddText("PIRATES: Civilians turned against humanity.");
        introTextList.AddText("SPACE BLOBS: Unintelligent but incredibly destructive.");
        introTextList.AddText("MERCENARIES: A secretive human faction in deep space.");
        introTextList.AddText("GEONOIDS: Curious creatures made of crystalline energy.");
        introTextList.AddText("<Weapon Slots>");
        // Counts and commands in this text, such as three slots and right-click, are string
        // literals, so they must be edited by hand if the controls change.
        introTextList.AddText("Your Gunship includes three WEAPON SLOTS." + Environment.NewLine +
                              "RIGHT-CLICK isotopes to load them into a slot.");
        introTextList.AddText("Almost every neuralium isotope is unique;" + Environment.NewLine +
                              "you never know what you may find.");
        introTextList.AddText("SALVAGE unwanted isotopes for Neuralium sludge" + Environment.NewLine +
                              "used to modify your weapons in the WEAPON LAB.");
        introTextList.AddText("<Weapon Lab>");
        introTextList.AddText("Access the WEAPON LAB at any friendly station." + Environment.NewLine +
                              "The lab enables experimental weapon customization." + Environment.NewLine +
                              "Modding weapon isotope costs NEURALIUM.");
        introTextList.AddText("<Missions and Ranks>");
        introTextList.AddText("Complete MISSIONS to gain Federation Navy RANKS." + Environment.NewLine +
                              "Note that your pilot LEVEL is limited by your rank.");
        introTextList.AddText("<Star Systems and Jump Gates>");
        introTextList.AddText("STAR SYSTEMS are connected by JUMP GATES.");
        introTextList.AddText("Right-click a jump gate to move to a new system.");
        introTextList.AddText("The STAR MAP displays your current system.");
        introTextList.AddText("Most jump gates also have a RANK REQUIREMENT.");
        introTextList.AddText("<Ships and Mods>");
        introTextList.AddText("Purchase SHIPS and MODS at friendly STATIONS.");
        introTextList.AddText("Right-click a station to initiate a transaction.");
        introTextList.AddText("Make sure you have enough CREDITS!");
        introTextList.AddText("<Other Weapons>");
        // These level numbers are literal text, not read from any gameplay setting, so they must
        // be kept in step by hand.
        introTextList.AddText("NEURALIUM WARHEAD LAUNCHER: requires level 50.");
        introTextList.AddText("AUTONOMOUS DRONE: requires level 100.");
        introTextList.AddText("<Single Player>");
        introTextList.AddText("GALLAVO is fully playable OFFLINE.");
        introTextList.AddText("Your discovered weapons may be shared" + Environment.NewLine +
                              "with the GALLAVO MASTER SERVER.");
        introTextList.AddText("Similarly, weapons found by other players" + Environment.NewLine +
                              "may be shared with you.");
        introTextList.AddText("<Multiplayer>");
        // The player caps, penalties and timers in the sections below (32 players, 1%, 5 seconds,
        // 15 minutes) are also fixed text.
        introTextList.AddText("Go ONLINE with up to 32 players where weapons" + Environment.NewLine +
                              "are more diverse due to more Pilots searching.");
        introTextList.AddText("PVP SYSTEMS have no guards so you can explore the" + Environment.NewLine +
                              "tactical implications of your discovered isotopes.");
        introTextList.AddText("WARNING: in PVP systems there is no law," + Environment.NewLine +
                              "so watch your back!");
        introTextList.AddText("<Death Penalty>");
        introTextList.AddText("PVE: a credit penalty for a new ship and clone.");
        introTextList.AddText("PVP: your killer gets 1% of your credits.");
        introTextList.AddText("<PVP Invulnerability>");
        introTextList.AddText("After respawning or jumping, you will be" + Environment.NewLine +
                              "PVP INVULNERABLE for 5 seconds.");
        introTextList.AddText("<Squadrons>");
        introTextList.AddText("Join up to three other players in a SQUADRON.");
        introTextList.AddText("In PVP systems, friendly fire will not affect" + Environment.NewLine +
                              "your squadron mates.");
        // The chat command spellings listed here are text only; this list does not register or
        // parse them.
        introTextList.AddText("'/invite player' or '/i player' to invite.");
        introTextList.AddText("'/leave' or '/l' to leave your squadron.");
        introTextList.AddText("'/squad msg' or '/s msg' transmits messages" + Environment.NewLine +
                              "to your squadron only.");
        introTextList.AddText("<Arena>");
        introTextList.AddText("The ARENA is a scored FFA battle.");
        introTextList.AddText("Every 15 minutes a new Arena battle occurs.");
        // This is the last entry added, so it closes the sequence.
        introTextList.AddText("<end of transmission>");
    }

    /// <summary>
    /// Lets callers reset the text list without rebuilding its entries.
    /// </summary>
    public static void Reset()
    {
        introTextList.Reset();
    }

    /// <summary>
    /// It is public so it can serve as the pause button's click handler and also be called
    /// directly; each call flips the state again.
    /// </summary>
    public static void PressPauseButton()
    {
        introTextList.TogglePause();
    }

    public static void Update()
    {
        // Buttons update before the text list, so a pause click handled here is already applied
        // when the list updates.
        uiContainer.Update();
        introTextList.Update();
    }

    public static void Draw()
    {
        // The shared main-menu background and status line are drawn first, then the buttons, then
        // the text, so later items are painted over earlier ones.
        MainMenuScreen.DrawBackground();
        MainMenuScreen.DrawStatusAndVersion();
        uiContainer.Draw();
        introTextList.Draw();
    }

}
