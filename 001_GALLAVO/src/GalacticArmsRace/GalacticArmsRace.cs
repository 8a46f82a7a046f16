/*
 * Runs the game: it sets up the graphics device and a bloom component, loads every manager and
 * data set on the first frame, then sends each Update and Draw to a handler chosen by
 * StateManager.gameState. Initialize puts the game in the loading state, so the first Update calls
 * LoadAdditionalContent, which ends by moving to the MineVex logo state. The in-space handlers run
 * a fixed order: player, cameras, mode-specific managers, every entity kind, projectiles, network,
 * collisions, then effects and HUD. An exception in Update or Draw goes to ExitGameWithError,
 * which sets the static crashed flag so later frames do nothing until Exit completes. Display,
 * bloom and volume settings are kept in a six-line text file that LoadGameSettings and
 * SaveGameSettings read and write in the same order.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Runtime.InteropServices;
#endregion

namespace GalacticArmsRace
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class GalacticArmsRace : Game
    {
        #region Variables
        #region Errors
        /// <summary>
        /// Static flag that makes Update and Draw return at once. Only ExitGameWithError sets it,
        /// and only for a non-null error string, so frames scheduled between the crash and the exit
        /// do no more work.
        /// </summary>
        private static bool crashed = false;
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Publishes this instance through Globals before anything else, then creates the device
        /// manager, which must exist before Initialize reads its GraphicsDevice. If
        /// Globals.bloomEffect is still null here, InitBloomEffect adds the bloom component with
        /// Visible true.
        /// </summary>
        public GalacticArmsRace()
            : base()
        {
            Globals.refToGalacticArmsRaceMain = this;
            Globals.graphicsDevMgr = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            Window.AllowUserResizing = false;
            InitBloomEffect();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Normal shutdown: Steam is closed only if it was started, and Exit then ends the run,
        /// which reaches EndRun and shuts the network down.
        /// </summary>
        public void ExitGame()
        {
            //Shutdown Steam
            if (SteamManager.isInitialized) SteamManager.SteamShutdown();

            Exit();
        }

        /// <summary>
        /// Shuts Steam down and exits in every case. Only a non-null errorStr also sets crashed,
        /// writes the crash log and constructs the crash screen; a null string exits quietly.
        /// </summary>
        public void ExitGameWithError(string errorStr)
        {
            //Shutdown Steam
            if (SteamManager.isInitialized) SteamManager.SteamShutdown();

            if (errorStr != null)
            {
                crashed = true;
                Log.WriteToCrashLog(errorStr);

                new CrashScreen(errorStr);
            }

            Exit();
        }
        #endregion Constructors

        #region Initialize Methods
        /// <summary>
        /// The network manager is shut down before the base class finishes ending the run, on both
        /// the normal and the error exit paths.
        /// </summary>
        protected override void EndRun()
        {
            NetworkManager.ShutDown();
            base.EndRun();
        }

        /// <summary>
        /// The content manager and sprite batch are created before base.Initialize, which
        /// initializes the registered components such as bloom.
        /// </summary>
        protected override void Initialize()
        {
            Globals.contentManager = new ContentManager(Services, "Content");
            Globals.spriteBatch = new SpriteBatch(Globals.graphicsDevMgr.GraphicsDevice);

            // Setting the loading state after base.Initialize means the first Update call sees
            // State.atLoading and runs LoadAdditionalContent.
            base.Initialize();

            //Change the game state to loading
            StateManager.BeginStateAtLoading();

            //Set default graphics mode
            Globals.graphicsDevMgr.PreferredBackBufferWidth = 1024;
            // These are only preferences; nothing here calls ApplyChanges. InitGraphicsMode later
            // applies the mode from the settings file or the defaults.
            Globals.graphicsDevMgr.PreferredBackBufferHeight = 768;
            Globals.graphicsDevMgr.IsFullScreen = false;
        }

        /// <summary>
        /// Reads the six lines written by SaveGameSettings, in the same order: width, height,
        /// fullscreen, bloom, sound volume, music volume. Each line is "key value". Split() with no
        /// arguments splits on whitespace, so data[1] is the value: "screenWidth 1920" gives
        /// ["screenWidth", "1920"] and width 1920. A short file makes ReadLine return null, and a
        /// missing token or bad value makes parsing throw. Every such failure falls into the catch,
        /// which logs and applies the defaults.
        /// </summary>
        private void LoadGameSettings()
        {
            string filepath = Globals.IOPath + @"/Save/Settings.txt";

            try
            {
                //If the file dont exist, write in the default settings.
                if (!File.Exists(filepath)) 
                { 
                    // A missing file gets the defaults written out, so the next start takes the
                    // parsing branch.
                    SetDefaultGameSettings();
                    SaveGameSettings();
                }
                else
                {
                    using (StreamReader streamReader = new StreamReader(filepath))
                    {
                        string[] data = streamReader.ReadLine().Split();
                        int width = int.Parse(data[1].Replace(" ", ""));

                        data = streamReader.ReadLine().Split();
                        int height = int.Parse(data[1].Replace(" ", ""));

                        data = streamReader.ReadLine().Split();
                        bool fullscreen = bool.Parse(data[1].Replace(" ", ""));

                        data = streamReader.ReadLine().Split();
                        bool bloomEffect = bool.Parse(data[1].Replace(" ", ""));

                        data = streamReader.ReadLine().Split();
                        // The invariant culture matches how SaveGameSettings formats the volumes,
                        // so "0.5" parses the same on a machine whose locale uses a comma decimal
                        // separator.
                        float soundVolume = float.Parse(data[1].Replace(" ", ""), System.Globalization.CultureInfo.InvariantCulture);

                        data = streamReader.ReadLine().Split();
                        float musicVolume = float.Parse(data[1].Replace(" ", ""), System.Globalization.CultureInfo.InvariantCulture);

                        // Bloom visibility is set before InitGraphicsMode because that call
                        // rebuilds the bloom component and copies the current Visible flag onto
                        // the new one.
                        if (bloomEffect)
                            Globals.bloomEffect.Visible = true;
                        else
                            Globals.bloomEffect.Visible = false;

                        // No setting is applied until all six lines have parsed, so a failure
                        // partway leaves the current graphics and volumes untouched until the
                        // catch applies the defaults.
                        InitGraphicsMode(width, height, fullscreen);

                        SoundManager.SetSoundEffectVolume(soundVolume);
                        SoundManager.SetMusicVolume(musicVolume);
                    }
                }
            }
            catch
            {
                Log.WriteToDebugLog("Error loading game settings: " + filepath);
                // The defaults do not touch bloom visibility, so after a read error it stays at
                // whatever the component already had.
                SetDefaultGameSettings();
            }
        }

        /// <summary>
        /// Uses the desktop's current resolution in fullscreen. InitGraphicsMode applies that only
        /// if the adapter lists an exact width and height match; otherwise the preferred back
        /// buffer stays as it was. Volumes become 0.5 and 0.4, and the result is saved straight
        /// away.
        /// </summary>
        public void SetDefaultGameSettings()
        {
            int width = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            int height = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            
            InitGraphicsMode(width, height, true);

            SoundManager.SetSoundEffectVolume(0.5f);
            SoundManager.SetMusicVolume(0.4f);

            SaveGameSettings();
        }

        /// <summary>
        /// Builds the file in the order LoadGameSettings reads it. Width, height and fullscreen
        /// come from the device manager's preferred values, so they reflect the last mode
        /// InitGraphicsMode accepted, or the 1024x768 windowed preference from Initialize if none
        /// was.
        /// </summary>
        public void SaveGameSettings()
        {
            string settings = "";

            settings = settings + "screenWidth " + Globals.graphicsDevMgr.PreferredBackBufferWidth.ToString() + Environment.NewLine;
            settings = settings + "screenHeight " + Globals.graphicsDevMgr.PreferredBackBufferHeight.ToString() + Environment.NewLine;
            // bool.ToString writes "True" or "False", which bool.Parse accepts on load.
            settings = settings + "fullscreen " + Globals.graphicsDevMgr.IsFullScreen.ToString() + Environment.NewLine;
            settings = settings + "bloomEffect " + Globals.bloomEffect.Visible.ToString() + Environment.NewLine;
            settings = settings + "soundVolume " + SoundManager.soundEffectVolume.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
            // The last line has no newline of its own; WriteLine below adds it.
            settings = settings + "musicVolume " + SoundManager.musicVolume.ToString(System.Globalization.CultureInfo.InvariantCulture);

            string filepath = Globals.IOPath + @"/Save/Settings.txt";

            try
            {
                // false overwrites the file rather than appending, so the reader always finds
                // exactly these six lines at the top.
                StreamWriter streamWriter = new StreamWriter(filepath, false);
                streamWriter.WriteLine(settings);
                streamWriter.Flush();
                streamWriter.Close();
            }
            catch
            {
                // A write failure is only logged; the settings in memory stay in effect for this
                // run.
                Log.WriteToDebugLog("Error saving game settings: " + filepath);
            }
        }

        protected override void LoadContent()
        {
            //All the content loading should be done in the LoadAdditionalContent
            //So that the content can be loaded while the load screen is being drawn.
        }

        /// <summary>
        /// Runs inside the first Update while the loading screen is shown. The cameras are created
        /// first because LoadGameSettings calls InitGraphicsMode, which initializes both cameras.
        /// SoundManager is initialized before the settings set its volumes.
        /// </summary>
        private void LoadAdditionalContent()
        {
            Globals.chaseCamera = new ChaseCamera(true);
            Globals.chaseCamera.Initialize();

            // The two cameras differ only by the constructor flag; chaseCamera is updated in every
            // scene, staticCamera only in space.
            Globals.staticCamera = new ChaseCamera(false);
            Globals.staticCamera.Initialize();

            TextureMgr.Initialize();
            ModelMgr.Initialize();
            MessageQueue.Initialize();
            SoundManager.Initialize();
            DialogueManager.Initialize();

            RenderManager.InitRasterizerStates();

            BillBoard.Initialize();

            //Steam Init
            SteamManager.isInitialized = SteamManager.SteamInitialize();

            // On failure ExitGameWithError returns normally, so the file loading below still runs
            // before the exit takes effect. The saved settings are not loaded on this path.
            if (!SteamManager.isInitialized)
            {
                ExitGameWithError("Steam initialize failed!");
            }
            else
            {
                //Move the Steam Icon so that it doesn't show up on the game
                SteamManager.SetOverlayPosition(1);

                //Get user ID
                SteamManager.steamID = SteamManager.GetSteamID();

                //Get Steam user name
                SteamManager.steamName = Marshal.PtrToStringAnsi(SteamManager.GetSteamName());

                //Get statistic stats
                SteamManager.statsInit = SteamManager.RequestCurrentStats();

                //Initialize cgNEAT
                cgNEATManager.Initialize();

                //Load Game Settings
                LoadGameSettings();
            }

            //Load the grid system, they don't require any game data to start
            FileManager.LoadGrids();
            // The data loads below run in order: archetypes before the objects of the same kind,
            // and the player is created after the ship data.
            FileManager.LoadTargetReticles();
            FileManager.LoadGlowEffect();

            //load game data first
            FileManager.LoadStationArchetypes();
            FileManager.LoadStations();
            FileManager.LoadAlienStations();
            FileManager.LoadPirateStations();

            FileManager.LoadPlayerWeaponArchtypes();

            //Get Jump Gate data
            FileManager.LoadJumpGates();

            //Get Item Pickup data
            FileManager.LoadWeaponPickups();
            FileManager.LoadItemPickups();

            //Get ships data
            FileManager.LoadPlayerShipArchetypes();
            FileManager.LoadNPCShipArchetypes();
            FileManager.LoadAlienShipArchetypes();
            FileManager.LoadPirateShipArchetypes();

            FileManager.LoadNPCShips();
            FileManager.LoadRepairDrones();

            FileManager.LoadAlienShips();
            FileManager.LoadPirateShips();
            FileManager.LoadSpaceBlobs();
            FileManager.LoadAlienDrones();
            FileManager.LoadAlienSuperElites();
            FileManager.LoadGeonoids();

            //initialize the stats of the player
            Globals.player = new Player();

            //Load 3D display model for other online players
            FileManager.LoadOtherPlayers();
            FileManager.LoadOtherPlayerProjectiles();
            FileManager.LoadOtherPlayerWarheads();

            //Get starfields data
            FileManager.LoadPointStarField();
            FileManager.LoadTexturedStarFields();
            FileManager.LoadNebula();


            //Get planet data
            FileManager.LoadDeepSpaceFog();
            FileManager.LoadPlanets();
            FileManager.LoadCapitalShips();

            //Get asteroid data
            FileManager.LoadAsteroids();
            FileManager.LoadAsteroidFields();
            FileManager.LoadNebulaWisps();

            //Get Projectiles Data
            FileManager.LoadPlayerProjectiles();
            FileManager.LoadPlayerWarheads();
            FileManager.LoadAlienProjectiles();
            FileManager.LoadPirateProjectiles();
            FileManager.LoadNPCProjectiles();
            FileManager.LoadSpaceBlobProjectiles();
            FileManager.LoadGeonoidProjectiles();

            //Get Effects Data
            FileManager.LoadProjectileImpacts();
            FileManager.LoadExplosions();
            FileManager.LoadBigExplosions();
            FileManager.LoadVortex();

            //Get Other Data
            FileManager.LoadFloatingText();
            FileManager.LoadChatBubbles();

            FontMgr.Initialize();

            AIManager.Initialize();
            SpatialHashManager.Initialize();

            UIManager.Initialize();
            // Input needs the window handle, so it is initialized last among the managers, after
            // the UI.
            InputManager.Initialize(Window.Handle);

            // Leaving State.atLoading is what stops Update from calling this loader again on the
            // next frame.
            StateManager.BeginStateAtMineVexLogo();
        }
        #endregion

        #region Mouse Methods
        /// <summary>
        /// Shows the system cursor when it is over a UI element with the HUD visible, or when a HUD
        /// menu is open other than the system radar or scan screen. Otherwise it hides the cursor
        /// and draws the two reticles at the picked world position.
        /// </summary>
        protected void DrawMouseReticle()
        {
            if ((UIManager.mouseIsOverUiElement && HUD.showHUD) ||
                (HUD.hudMenu != HUDMenu.NONE &&
                HUD.hudMenu != HUDMenu.SYSTEM_RADAR &&
                HUD.hudMenu != HUDMenu.SCAN_SCREEN))
            {
                IsMouseVisible = true;
            }
            else
            {
                IsMouseVisible = false;

                Globals.mouseReticle.Draw(InputManager.pickedPosition, 3000);
                Globals.mouseReticle2.Draw(InputManager.pickedPosition, 3500);
            }
        }
        #endregion

        #region Update Methods
        /// <summary>
        /// The loading branch sits outside the try, so an exception thrown while loading is not
        /// caught by the handler below. Globals.gameTime and timeElapsed are also not set on that
        /// frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (crashed) { return; }

            if (StateManager.gameState == State.atLoading)
            {
                UpdateAtLoading();
            }
            else
            {
                #region Basic Methods
                Globals.gameTime = gameTime;

                //Calculate time elapsed (in milliseconds)
                Globals.timeElapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

                try
                {
                    // Input, UI and sound only update while the window has focus; the state update
                    // below still runs when it does not.
                    if (IsActive)
                    {
                        InputManager.UpdateKeyboard();
                        InputManager.UpdateMouse();
                        InputManager.UpdateGamePad();
                        UIManager.Update();
                        SoundManager.Update();
                    }

                    // All six in-space and dead states share UpdateInSpace, which branches on the
                    // mode itself. States not listed here, including atLoading, update nothing in
                    // this switch.
                    switch (StateManager.gameState)
                    {
                        case State.inSpaceSP:
                            UpdateInSpace();
                            break;
                        case State.inSpaceMP:
                            UpdateInSpace();
                            break;
                        case State.inSpaceDefense:
                            UpdateInSpace();
                            break;
                        case State.isDeadSP:
                            UpdateInSpace();
                            break;
                        case State.isDeadMP:
                            UpdateInSpace();
                            break;
                        case State.isDeadDefense:
                            UpdateInSpace();
                            break;
                        case State.atMainMenu:
                            UpdateAtMainMenu();
                            break;
                        case State.atSPMenu:
                            UpdateAtSPMenu();
                            break;
                        case State.atMPMenu:
                            UpdateAtMPMenu();                            
                            break;
                        case State.atCredits:
                            UpdateAtCredits();
                            break;
                        case State.atIntro:
                            UpdateAtIntro();
                            break;
                        case State.atOptions:
                            UpdateAtOptions();
                            break;
                        case State.atDataMgmt:
                            UpdateAtDataMgmt();
                            break;
                        case State.atValdaviaLogo:
                            UpdateAtValdaviaLogo();
                            break;
                        case State.atMineVexLogo:
                            UpdateAtMineVexLogo();
                            break;
                    }
                }
                catch (Exception e)
                {
                    // The exception text is queued as a message and then passed to
                    // ExitGameWithError, which sets crashed so the remaining frames return early.
                    MessageQueue.AddPrioritySmallMessage(e.ToString());
                    ExitGameWithError(e.ToString());
                }

                #endregion
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// The dead states use this too, so the world keeps moving while the dead screen is shown.
        /// Collisions run after every mover and projectile, and in multiplayer after the network
        /// update, so they test this frame's positions. Effects, pickups, selection, reticles and
        /// HUD run after collisions.
        /// </summary>
        private void UpdateInSpace()
        {                        
            //The player needs to be update before the UpdateManager running objects
            //So that when left mouse is still down they don't spawn projectiles not in sync
            FPSCounter.Update();
            Globals.player.Update();

            //Update the player's drone ship
            Globals.player.drone.Update();            

            //Update Camera            
            Globals.chaseCamera.Update();
            Globals.staticCamera.Update();

            //When we are in single player, update the zone path
            if (StateManager.gameState == State.inSpaceSP || StateManager.gameState == State.isDeadSP)
            {
                ZoneManager.Update();
            }
            else if(StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
            {
                UpdateManager.UpdateOtherPlayers();
                UpdateManager.UpdateOtherPlayerProjectiles();
                UpdateManager.UpdateOtherPlayerWarheads();
            }
            else if (StateManager.gameState == State.inSpaceDefense || StateManager.gameState == State.isDeadDefense)
            {
                DefenseModeManager.Update();                
            }

            AIManager.Update();
            UpdateManager.UpdateNPCShips();
            UpdateManager.UpdateRepairDrones();

            UpdateManager.UpdateAlienShips();
            UpdateManager.UpdatePirateShips();
            UpdateManager.UpdateSpaceBlobs();
                    
            UpdateManager.UpdateAlienSuperElites();
            UpdateManager.UpdateAlienDrones();

            UpdateManager.UpdateGeonoids();
            UpdateManager.UpdateNebulaWisps();
            
            UpdateManager.UpdateAsteroidFields();
            UpdateManager.UpdateAsteroids();

            UpdateManager.UpdateStarfields();

            UpdateManager.UpdatePlanets();
            UpdateManager.UpdateVortexes();

            UpdateManager.UpdateAlienStations();
            UpdateManager.UpdatePirateStations();
            UpdateManager.UpdateStations();
            UpdateManager.UpdateJumpGates();

            UpdateManager.UpdateAlienMotherShips();

            UpdateManager.UpdatePlayerProjectiles();
            UpdateManager.UpdatePlayerWarheads();

            UpdateManager.UpdateAlienProjectiles();
            UpdateManager.UpdatePirateProjectiles();
            UpdateManager.UpdateGeonoidProjectiles();
            UpdateManager.UpdateNPCProjectiles();
            UpdateManager.UpdateSpaceBlobProjectiles();

            // The multiplayer check is repeated so the network update comes after all local
            // projectiles and before collisions.
            if (StateManager.gameState == State.inSpaceMP
                || StateManager.gameState == State.isDeadMP)
            {
                NetworkManager.Update();
            }

            CollisionManager.CollideAllObjects();

            UpdateManager.UpdateImpacts();
            UpdateManager.UpdateExplosions();
            UpdateManager.UpdateBigExplosions();
            UpdateManager.UpdateFloatingText();
            UpdateManager.UpdateChatBubbles();
            UpdateManager.UpdatePickups();

            UpdateManager.UpdateSelectedObjects();

            Globals.mouseReticle.Update();
            Globals.mouseReticle2.Update();
            Globals.targetReticle.Update();

            HUD.Update();
        }

        /// <summary>
        /// LoadAdditionalContent does the whole load in this one call and leaves the loading state
        /// at its end.
        /// </summary>
        private void UpdateAtLoading()
        {
            LoadAdditionalContent();
        }

        private void UpdateAtValdaviaLogo()
        {
            ValdaviaLogoScreen.Update();
        }

        private void UpdateAtMineVexLogo()
        {
            MineVexLogoScreen.Update();
        }

        private void UpdateAtMainMenu()
        {
            // Only the main menu forces the cursor visible each frame; the other menu handlers
            // leave IsMouseVisible as it is.
            IsMouseVisible = true;
            MainMenuScreen.Update();
            ToolTip.Update();

            UpdateMainMenuScene();
        }

        private void UpdateAtSPMenu()
        {
            SpMenuScreen.Update();
            ToolTip.Update();

            UpdateMainMenuScene();
        }

        private void UpdateAtMPMenu()
        {
            // The network keeps updating on the multiplayer menu, not only in space.
            NetworkManager.Update();
            MpMenuScreen.Update();
            ToolTip.Update();

            UpdateMainMenuScene();
        }

        private void UpdateAtCredits()
        {
            CreditsScreen.Update();
            ToolTip.Update();

            UpdateMainMenuScene();
        }

        private void UpdateAtIntro()
        {
            IntroductionScreen.Update();
            ToolTip.Update();

            UpdateMainMenuScene();
        }

        private void UpdateAtOptions()
        {
            OptionsScreen.Update();
            ToolTip.Update();

            UpdateMainMenuScene();
        }

        private void UpdateAtDataMgmt()
        {
            DataMgmtScreen.Update();
            ToolTip.Update();

            UpdateMainMenuScene();
        }

        /// <summary>
        /// A reduced world update for the scene behind the menus: the player, the chase camera,
        /// gates, motherships, starfields, planets, asteroids and stations. Collisions still run
        /// over them.
        /// </summary>
        private void UpdateMainMenuScene()
        {
            Globals.player.Update();

            //Update Camera            
            Globals.chaseCamera.Update();

            UpdateManager.UpdateJumpGates();
            UpdateManager.UpdateAlienMotherShips();
            UpdateManager.UpdateStarfields();
            UpdateManager.UpdatePlanets();

            UpdateManager.UpdateAsteroidFields();
            UpdateManager.UpdateAsteroids();

            UpdateManager.UpdateStations();

            CollisionManager.CollideAllObjects();
        }

        #endregion

        #region Draw Methods
        /// <summary>
        /// BeginDraw is called before the clear so the clear and the frame that follows start on
        /// the bloom component's terms. This method never calls base.Draw itself; each state
        /// handler does. States not listed draw nothing after the black clear.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            if (crashed) { return; }

            try
            {
                Globals.bloomEffect.BeginDraw();
                Globals.graphicsDevMgr.GraphicsDevice.Clear(Color.Black);

                switch (StateManager.gameState)
                {
                    case State.inSpaceMP:
                        DrawInSpaceAlive(gameTime);
                        break;
                    case State.inSpaceSP:
                        DrawInSpaceAlive(gameTime);
                        break;
                    case State.inSpaceDefense:
                        DrawInSpaceAlive(gameTime);
                        break;
                    case State.isDeadMP:
                        DrawInSpaceDead(gameTime);
                        break;
                    case State.isDeadSP:
                        DrawInSpaceDead(gameTime);
                        break;
                    case State.isDeadDefense:
                        DrawInSpaceDead(gameTime);
                        break;
                    case State.atMainMenu:
                        DrawAtMainMenu(gameTime);
                        break;
                    case State.atSPMenu:
                        DrawAtSPMenu(gameTime);
                        break;
                    case State.atMPMenu:
                        DrawAtMPMenu(gameTime);
                        break;
                    case State.atCredits:
                        DrawAtCredits(gameTime);
                        break;
                    case State.atIntro:
                        DrawAtIntroduction(gameTime);
                        break;
                    case State.atOptions:
                        DrawAtOptions(gameTime);
                        break;
                    case State.atDataMgmt:
                        DrawAtDataMgmt(gameTime);
                        break;
                    case State.atLoading:
                        DrawAtLoading(gameTime);
                        break;
                    case State.atValdaviaLogo:
                        DrawAtValdaviaLogo(gameTime);
                        break;
                    case State.atMineVexLogo:
                        DrawAtMineVexLogo(gameTime);
                        break;
                }
            }
            catch (Exception e)
            {
                MessageQueue.AddPrioritySmallMessage(e.ToString());
                ExitGameWithError(e.ToString());
            }
        }

        /// <summary>
        /// Background layers are drawn first and the ships later. base.Draw runs the registered
        /// game components, bloom among them, partway through. Name tags, floating text, chat
        /// bubbles, the reticle, HUD, chat log and tooltips are drawn after it, on top of the
        /// components' output.
        /// </summary>
        private void DrawInSpaceAlive(GameTime gameTime)
        {
            RenderManager.DrawNebula();
            RenderManager.DrawDeepSpaceFog();
            RenderManager.DrawPointStarFields();
            RenderManager.DrawTexturedStarFields();
            RenderManager.DrawPlanets();
            RenderManager.DrawCapitalShips();
            RenderManager.DrawJumpGates();
            // The spatial hash grid is drawn only when Globals.drawGrid is set.
            if (Globals.drawGrid) SpatialHashManager.Draw();

            RenderManager.DrawAlienProjectiles();
            RenderManager.DrawPirateProjectiles();
            RenderManager.DrawGeonoidProjectiles();
            RenderManager.DrawNPCProjectiles();
            RenderManager.DrawSpaceBlobProjectiles();

            RenderManager.DrawOtherPlayerProjectiles();
            RenderManager.DrawOtherPlayerWarheads();

            RenderManager.DrawWeaponPickupParticles();

            RenderManager.DrawVortexes();
            RenderManager.DrawAlienSuperEliteShields();
            RenderManager.DrawTeleportGlows();
            RenderManager.DrawWeaponPickups();
            RenderManager.DrawAsteroids();

            RenderManager.DrawTargetReticles();
            RenderManager.DrawAlienStationLandingReticles();
            RenderManager.DrawAlienShipLandingReticles();
            RenderManager.DrawPirateStationLandingReticles();
            RenderManager.DrawPirateShipLandingReticles();
            RenderManager.DrawSpaceBlobLandingReticles();
            RenderManager.DrawWeaponPickupReticles();
            RenderManager.DrawGeonoidLandingReticles();

            RenderManager.DrawOtherPlayerWeapons();
            RenderManager.DrawPlayerWeapon();

            RenderManager.DrawStations();
            RenderManager.DrawAlienStationsNotLanding();
            RenderManager.DrawPirateStationsNotLanding();
            RenderManager.DrawSpaceBlobs();
            RenderManager.DrawItemPickups();
            RenderManager.DrawPlayerProjectiles();
            RenderManager.DrawProjectileImpacts();
            RenderManager.DrawPlayerWarheads();
            RenderManager.DrawPlayerWarheadReticles();

            RenderManager.DrawOtherPlayerShips();
            RenderManager.DrawPlayerShip();
            RenderManager.DrawPlayerDrones();
            RenderManager.DrawNPCShips();
            RenderManager.DrawRepairDrones();
            RenderManager.DrawAlienShips();
            RenderManager.DrawPirateShips();
            RenderManager.DrawAlienSuperElites();
            RenderManager.DrawAlienDrones();
            RenderManager.DrawAlienStationsLanding();
            RenderManager.DrawPirateStationsLanding();
            RenderManager.DrawGeonoids();
            RenderManager.DrawNebulaWisps();
            
            RenderManager.DrawExplosions();
            RenderManager.DrawBigExplosions();

            base.Draw(gameTime);

            RenderManager.DrawNameTags();

            RenderManager.DrawOtherPlayerNameTags();
            RenderManager.DrawOtherPlayerHealthBars();

            RenderManager.DrawFloatingText();
            RenderManager.DrawChatBubbles();

            #region draw sprites
            DrawMouseReticle();
            HUD.Draw();
            ChatLog.Draw();

            ToolTip.Draw();
            #endregion
        }

        /// <summary>
        /// Like DrawInSpaceAlive, but without the grid, the player ship, player weapon, drones,
        /// landing and target reticles, name tags, text, HUD and tooltips. The dead screen is drawn
        /// after base.Draw.
        /// </summary>
        private void DrawInSpaceDead(GameTime gameTime)
        {
            RenderManager.DrawNebula();
            RenderManager.DrawDeepSpaceFog();
            RenderManager.DrawPointStarFields();
            RenderManager.DrawTexturedStarFields();
            RenderManager.DrawPlanets();
            RenderManager.DrawCapitalShips();
            RenderManager.DrawJumpGates();

            RenderManager.DrawAlienProjectiles();
            RenderManager.DrawPirateProjectiles();
            RenderManager.DrawGeonoidProjectiles();
            RenderManager.DrawNPCProjectiles();
            RenderManager.DrawSpaceBlobProjectiles();

            RenderManager.DrawOtherPlayerProjectiles();
            RenderManager.DrawOtherPlayerWarheads();

            RenderManager.DrawWeaponPickupParticles();

            RenderManager.DrawVortexes();
            RenderManager.DrawAlienSuperEliteShields();
            RenderManager.DrawTeleportGlows();
            RenderManager.DrawWeaponPickups();
            RenderManager.DrawAsteroids();
            RenderManager.DrawOtherPlayerWeapons();
            RenderManager.DrawStations();
            RenderManager.DrawAlienStationsNotLanding();
            RenderManager.DrawPirateStationsNotLanding();
            RenderManager.DrawSpaceBlobs();
            RenderManager.DrawItemPickups();
            RenderManager.DrawPlayerProjectiles();
            RenderManager.DrawProjectileImpacts();
            RenderManager.DrawPlayerWarheads();
            RenderManager.DrawPlayerWarheadReticles();
            RenderManager.DrawOtherPlayerShips();
            RenderManager.DrawNPCShips();
            RenderManager.DrawRepairDrones();
            RenderManager.DrawAlienShips();
            RenderManager.DrawPirateShips();
            RenderManager.DrawAlienSuperElites();
            RenderManager.DrawAlienDrones();
            RenderManager.DrawAlienStationsLanding();
            RenderManager.DrawPirateStationsLanding();
            RenderManager.DrawGeonoids();
            RenderManager.DrawNebulaWisps();        
            RenderManager.DrawExplosions();
            RenderManager.DrawBigExplosions();

            base.Draw(gameTime);

            // The dead screen is updated here, once per drawn frame, rather than in Update.
            DeadScreen.Update();
            DeadScreen.Draw();
        }

        private void DrawAtLoading(GameTime gameTime)
        {
            // The clear to black in Draw has already run; this clears again so the loading frame
            // shows this color.
            Globals.graphicsDevMgr.GraphicsDevice.Clear(Color.CornflowerBlue);
            base.Draw(gameTime);
        }

        private void DrawAtValdaviaLogo(GameTime gameTime)
        {
            ValdaviaLogoScreen.Draw();
            base.Draw(gameTime);
        }

        private void DrawAtMineVexLogo(GameTime gameTime)
        {
            MineVexLogoScreen.Draw();
            base.Draw(gameTime);
        }

        /// <summary>
        /// Each menu draws the background scene, which calls base.Draw, and then its screen and
        /// tooltip, so the menus are drawn after the components.
        /// </summary>
        private void DrawAtMainMenu(GameTime gameTime)
        {
            DrawMenuBackground(gameTime);
            MainMenuScreen.Draw();
            ToolTip.Draw();
        }

        private void DrawAtSPMenu(GameTime gameTime)
        {
            DrawMenuBackground(gameTime);
            SpMenuScreen.Draw();
            ToolTip.Draw();
        }

        private void DrawAtMPMenu(GameTime gameTime)
        {
            DrawMenuBackground(gameTime);
            MpMenuScreen.Draw();
            ToolTip.Draw();
        }

        private void DrawAtCredits(GameTime gameTime)
        {
            DrawMenuBackground(gameTime);
            CreditsScreen.Draw();
            ToolTip.Draw();
        }

        private void DrawAtIntroduction(GameTime gameTime)
        {
            DrawMenuBackground(gameTime);
            IntroductionScreen.Draw();
            ToolTip.Draw();
        }

        private void DrawAtOptions(GameTime gameTime)
        {
            DrawMenuBackground(gameTime);
            OptionsScreen.Draw();
            ToolTip.Draw();
        }

        private void DrawAtDataMgmt(GameTime gameTime)
        {
            DrawMenuBackground(gameTime);
            DataMgmtScreen.Draw();
            ToolTip.Draw();
        }

        /// <summary>
        /// The static scene behind the menus: a subset of the in-space layers, with no ships or
        /// projectiles, followed by base.Draw.
        /// </summary>
        private void DrawMenuBackground(GameTime gameTime)
        {
            RenderManager.DrawNebula();
            RenderManager.DrawPointStarFields();
            RenderManager.DrawTexturedStarFields();
            RenderManager.DrawPlanets();
            RenderManager.DrawCapitalShips();
            RenderManager.DrawJumpGates();
            RenderManager.DrawAsteroids();
            RenderManager.DrawStations();

            base.Draw(gameTime);
        }
        #endregion

        #region Init Graphics Methods
        /// <summary>
        /// Windowed mode is applied only if it fits within the desktop. For example, 1920x1080 on a
        /// 1366x768 desktop is rejected and nothing changes. Fullscreen is applied only if the
        /// adapter lists an exact width and height; ApplyChanges then runs once for each listed
        /// mode of that size. If anything throws, it falls back to windowed 1024x768. In every case
        /// the cameras are reinitialized, Steam initialize is called again and the bloom component
        /// is rebuilt.
        /// </summary>
        public void InitGraphicsMode(int iWidth, int iHeight, bool bFullScreen)
        {
            try
            {
                if (bFullScreen == false)
                {
                    if ((iWidth <= GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width) &&
                        (iHeight <= GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height))
                    {
                        // Fixed time step is turned off and vertical sync on, so frame pacing
                        // follows the display and Update receives a varying timeElapsed.
                        IsFixedTimeStep = false;

                        Globals.graphicsDevMgr.PreferredBackBufferWidth = iWidth;
                        Globals.graphicsDevMgr.PreferredBackBufferHeight = iHeight;
                        Globals.graphicsDevMgr.IsFullScreen = bFullScreen;
                        Globals.graphicsDevMgr.SynchronizeWithVerticalRetrace = true;

                        Globals.graphicsDevMgr.PreferMultiSampling = true;
                        Globals.graphicsDevMgr.ApplyChanges();
                    }
                }
                else
                {
                    //Check if fullscreen resolution is supported, there might be some slight 
                    //performance hit from the for loop here.			

                    foreach (DisplayMode dm in GraphicsAdapter.DefaultAdapter.SupportedDisplayModes)
                    {
                        if ((dm.Width == iWidth) &&
                            (dm.Height == iHeight))
                        {
                            IsFixedTimeStep = false;

                            Globals.graphicsDevMgr.PreferredBackBufferWidth = iWidth;
                            Globals.graphicsDevMgr.PreferredBackBufferHeight = iHeight;
                            Globals.graphicsDevMgr.IsFullScreen = bFullScreen;
                            Globals.graphicsDevMgr.SynchronizeWithVerticalRetrace = true;

                            Globals.graphicsDevMgr.PreferMultiSampling = true;
                            Globals.graphicsDevMgr.ApplyChanges();
                        }
                    }
                }
            }
            catch
            {
                // The fallback uses the same timing and multisampling choices as the normal paths,
                // only with the fixed 1024x768 windowed size.
                IsFixedTimeStep = false;

                Globals.graphicsDevMgr.PreferredBackBufferWidth = 1024;
                Globals.graphicsDevMgr.PreferredBackBufferHeight = 768;
                Globals.graphicsDevMgr.IsFullScreen = false;
                Globals.graphicsDevMgr.SynchronizeWithVerticalRetrace = true;

                Globals.graphicsDevMgr.PreferMultiSampling = true;
                Globals.graphicsDevMgr.ApplyChanges();
            }

            // Both cameras must already exist here, which is why LoadAdditionalContent creates
            // them before the settings are loaded.
            Globals.chaseCamera.Initialize();
            Globals.staticCamera.Initialize();

            // Steam Init
            SteamManager.SteamInitialize();

            //Reload the bloom effect
            InitBloomEffect();
        }

        /// <summary>
        /// Any previous bloom component is removed before the new one is added, so only one bloom
        /// component runs. The new one keeps the old one's Visible flag, the bloom setting.
        /// </summary>
        private void InitBloomEffect()
        {
            // With no previous component, the flag starts true: the first construction gives
            // visible bloom until the settings say otherwise.
            bool visible = Globals.bloomEffect == null || Globals.bloomEffect.Visible;
            if (Globals.bloomEffect != null)
            {
                //Remove the old one if it's already added.
                Components.Remove(Globals.bloomEffect);
            }

            Globals.bloomEffect = new BloomComponent(this);
            Globals.bloomEffect.Visible = visible;
            Components.Add(Globals.bloomEffect);
        }
        #endregion
    }
}
