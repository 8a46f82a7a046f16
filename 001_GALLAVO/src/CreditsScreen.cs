/*
 * Builds and runs the credits screen, which holds a UI container with a decorative bitmap, a back
 * button and a pause button, plus a scrolling list of credit entries. Initialize creates both the
 * container and the list. It must run before Update, Draw, Reset or PressPauseButton, since they
 * all dereference them. Update handles the container's controls and advances the scroll. Draw
 * paints the shared main-menu background and status line first, then the buttons and the list on
 * top. The pause button and Reset act only on the scrolling list.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Lidgren.Network;
using Microsoft.Xna.Framework;


/// <summary>
/// This class handles the creation of the credits selection screen
/// </summary>
public static class CreditsScreen
{

    /// <summary>
    /// PRIVATE - Container holding Buttons
    /// </summary>
    private static UiContainer uiContainer;

    /// <summary>
    /// Created in InitCreditsList, it holds one scrolling entry per AddText call and owns the
    /// scroll state that Reset and TogglePause change.
    /// </summary>
    private static ScrollingTextList creditsList;




    /// <summary>
    /// Initialize the credits screen
    /// </summary>
    public static void Initialize()
    {
        // Containers come first because the AddBitMap and AddButton calls below need uiContainer
        // to exist.
        InitContainers();

        //add things to containers
        uiContainer.AddBitMap(new BitMap(455, 50, 1, "decor-credits-center", UiAlignment.LEFT_TOP));
        // Clicking begins the main menu state. SoundManager.UIError is passed as the button's
        // second click handler.
        uiContainer.AddButton(new Button(16, 17 + 1, 1, "button-back", null, new ClickEvent(StateManager.BeginStateAtMainMenu), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP));
        // Sits 120 pixels below the back button in the same column. Its click only toggles the
        // credits scroll and does not affect the buttons.
        uiContainer.AddButton(new Button(16, 137 + 1, 1, "button-pause", null, new ClickEvent(PressPauseButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP));


    }
    /// <summary>
    /// Initialize all containers
    /// </summary>
    private static void InitContainers()
    {
        // Calling Initialize again replaces the container and the list with new ones, dropping any
        // scroll state.
        uiContainer = new UiContainer();
        InitCreditsList();
    }


    /// <summary>
    /// Intializes whole damn credits list
    /// </summary>
    private static void InitCreditsList()
    {
        creditsList = new ScrollingTextList(480, 880, 140, UIManager.dialogueTextColor, FontMgr.font14);
        // Entries appear in the order they are added. This single-line marker opens the list and a
        // matching one closes it.
        creditsList.AddText("<GALLAVO 1.2 Team>");
        // A multi-line entry is one string joined with Environment.NewLine, so each block is a
        // single list item. The breaks use the host platform's newline sequence.
        creditsList.AddText(
            "client, server, and master server programming," + Environment.NewLine +
            " cgneat algorithm, 2d art, sound design:" + Environment.NewLine +
            "- Alex Rowan <alex.rowan@example.com>");
        creditsList.AddText(
            "faculty supervisor, cgneat algorithm, business" + Environment.NewLine +
            "- Sam Porter <sam.porter@university.example>");
        creditsList.AddText(
            "client and server programming, game design," + Environment.NewLine +
            "sound design, steam interop:" + Environment.NewLine +
            "- Chris Doyle <chris.doyle@example.com>");
        creditsList.AddText(
            "ui design:" + Environment.NewLine +
            "- Pat Ellis");
        creditsList.AddText(
            "music and sound effects" + Environment.NewLine +
            "- Jordan Hale <jordan.hale@example.com> " + Environment.NewLine +
            "- jhale-music.example");
        creditsList.AddText(
            "space blob soft body algorithm:" + Environment.NewLine +
            "- Lee Carver <lee.carver@university.example>");
        creditsList.AddText(
            "special thanks for steam interop assistance:" + Environment.NewLine +
            "- Dana Moss <dana.moss@studio.example>");
        creditsList.AddText(
            "additional 3d models and 2d art:" + Environment.NewLine +
            "- Robin Shaw <robin.shaw@example.com>");
        creditsList.AddText(
            "additional programming and design:" + Environment.NewLine +
            "- Terry Blake <terry.blake@example.com>");
        creditsList.AddText(
            "boids npc flocking:" + Environment.NewLine +
            "- Casey Nolan <casey.nolan@example.com>");
        creditsList.AddText(
            "additional data and file processing:" + Environment.NewLine +
            "- Morgan Reed <morgan.reed@example.com>");
        creditsList.AddText(
            "additional writing:" + Environment.NewLine +
            "- Jamie Frost <jamie.frost@example.com>");
        creditsList.AddText(
            "additional music and sound effects:" + Environment.NewLine +
            "- Drew Walsh <drew.walsh@example.com >" + Environment.NewLine +
            "- Quill <quill@quill.example>" + Environment.NewLine + 
            "- Sprocket <sprocket.example>" );
        creditsList.AddText(
            "additional music and sound effects:" + Environment.NewLine +
            "- NineEightDelta <nineeightdelta@example.com>" + Environment.NewLine +
            "- Avery Stone <avery-stone.example>");
        // The FreeSound attributions are spread over four consecutive entries with the same
        // heading, each listing a batch of file names.
        creditsList.AddText(
            "creative commons sound effects from FreeSound.org:" + Environment.NewLine +
            "btn100.wav, btn106.wav, btn107.wav, string_1_loop.wav," + Environment.NewLine +
            "explosion6.wav, Flick3r_Cold3.wav, blast_revisited.wav," + Environment.NewLine +
            "hvylas.wav, levelUp.wav, Flick3r_Bounce_seq.wav");
        creditsList.AddText(
            "creative commons sound effects from FreeSound.org:" + Environment.NewLine +
            "hvrl.wav, laser15.wav, laser23.wav, rocket.wav, " + Environment.NewLine +
            "possiblelazer.wav, rocket_exhaust_1.wav, rlhvyx.wav");
        creditsList.AddText(
            "creative commons sound effects from FreeSound.org:" + Environment.NewLine +
            "CinematicBoomNorm.wav, distant_shot.wav, " + Environment.NewLine +
            "digital_system_boom.wav, freqman__lightbulbwink.wav");
        creditsList.AddText(
            "creative commons sound effects from FreeSound.org:" + Environment.NewLine +
            "phased.wav, deepscan.wav, " + Environment.NewLine +
            "freqman__spark-fm-tri-90-sin-110.wav" + Environment.NewLine +
            "shields1.ogg, smalllas.wav, slighlas.wav");
        creditsList.AddText(
            "gunship ai voice created with:" + Environment.NewLine +
            "Natural Reader <naturalreaders.com>");
        creditsList.AddText(
            "fonts: " + Environment.NewLine +
            "Neuropol X, Space Marine, " + Environment.NewLine +
            "Swiss 721 Light Extended BT, Xolonium");
        creditsList.AddText(
            "developed by:" + Environment.NewLine +
            "Studio Nova <studionova.example>");
        creditsList.AddText(
            "developed in association with:" + Environment.NewLine +
            "Adaptive Systems Lab @ State University" + Environment.NewLine +
            "<lab.university.example>");
        creditsList.AddText(
            "special thanks to lead beta testers:" + Environment.NewLine +
            "Vega, NineEightDelta, Kestrel, " + Environment.NewLine +
            "Orion, Driftwood");
        creditsList.AddText("RIP: XNA");
        // Added last, so it follows every other entry in the scroll.
        creditsList.AddText("<end of transmission>");
    }

    public static void Reset()
    {
        // Only the scrolling list is rewound. The buttons and bitmap built in Initialize are kept
        // as they are.
        creditsList.Reset();
    }


    public static void PressPauseButton()
    {
        // Flips the list's pause state on each click, so one button both pauses and resumes.
        creditsList.TogglePause();
    }

    /// <summary>
    /// Update it...
    /// </summary>
    public static void Update()
    {
        // The container updates its buttons, toggle buttons and sliders. Bitmaps have no update
        // step.
        uiContainer.Update();
        creditsList.Update();
    }

    /// <summary>
    /// Draw it...
    /// </summary>
    public static void Draw()
    {
        // Drawn first so the buttons and credits text appear over the shared main-menu backdrop.
        MainMenuScreen.DrawBackground();

        MainMenuScreen.DrawStatusAndVersion();
       
        // The container opens and closes its own additive sprite batch, so no batch may be open
        // when it is called.
        uiContainer.Draw();
        // Drawn last so the credits text sits above the buttons and decor.
        creditsList.Draw();
    }

}
