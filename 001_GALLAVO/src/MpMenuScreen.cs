/*
 * Runs the multiplayer menu, where the player can page through servers, refresh the list from the
 * master server, connect to a LAN server or go back. Initialize builds the container and the
 * player-info text box before Update or Draw run. Each frame, Update refreshes the player line and
 * the NetworkManager server list. The static loginInProgress flag keeps connect calls from
 * overlapping.
 */
using System.Net;
using System.IO;

public static class MpMenuScreen
{
    /// <summary>
    /// The flag is set and cleared within one synchronous connect call; RefreshServerList only
    /// reads it and skips the request while a connect is running.
    /// </summary>
    static bool loginInProgress = false;
    static UiContainer uiContainer;
    static StringBox sBoxPlayerInfo;
       
    public static void Initialize()
    {
        InitContainers();

        uiContainer.AddBitMap(new BitMap(455, 50, 1.0f, "decor-mp-center", UiAlignment.LEFT_TOP));
        // The returned reference is kept so RefreshPlayerStats can rewrite the name and level text
        // later.
        sBoxPlayerInfo = uiContainer.AddStringBox(new StringBox(800, 72, Globals.player.ToStringNameLevel(),
                                         UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 40, 0));
        uiContainer.AddButton(new Button(680, 998, 1.0f, "button-serverlist-previous", null, new ClickEvent(DecrementServerDisplay), new ClickEvent(SoundManager.UIError),
                                     UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(940, 998, 1.0f, "button-serverlist-next", null, new ClickEvent(IncrementServerDisplay), new ClickEvent(SoundManager.UIError),
                                     UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(460, 968, 1.0f, "button-lan", "Connect to LAN or VPN server.", new ClickEvent(ConnectToLanServer), new ClickEvent(SoundManager.UIError),
                                     UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(1116, 968, 1.0f, "button-refresh", "Refresh public server list.", new ClickEvent(RefreshServerList), new ClickEvent(SoundManager.UIError),
                                     UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(16, 18, 1.0f, "button-back", null, new ClickEvent(StateManager.BeginStateAtMainMenu), new ClickEvent(SoundManager.UIError),
                                     UiAlignment.LEFT_TOP, false));
    }

    static void InitContainers()
    {
        uiContainer = new UiContainer();
    }

    public static void RefreshPlayerStats()
    {
        sBoxPlayerInfo.SetText(Globals.player.ToStringNameLevel());
    }

    public static void RefreshServerList()
    {
        if (!loginInProgress)
        {
            // The status is set before the request, and any exception below replaces it with the
            // error message.
            MainMenuScreen.SetStatusMsg("contacting the GALLAVO Master Server ...");

            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(NetworkManager.masterServerUrl);
                // GetResponse blocks the calling thread until the master server answers or the
                // request fails.
                WebResponse response = httpWebRequest.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader streamReader = new StreamReader(stream);

                // put the response string into the server list
                string serverListText = streamReader.ReadToEnd();
                // The whole response body is read as one string and handed to NetworkManager to
                // parse.
                NetworkManager.ParseMasterServerListReply(serverListText);
                
                streamReader.Close();
                stream.Close();
                response.Close();
            }
            catch
            {
                // Any exception from creating, sending or reading the request ends up here.
                MainMenuScreen.SetStatusMsg("error contacting the GALLAVO Master Server.");
            }
        }
    }

    public static void ConnectToServer(string ip, string name)
    {
        if (!loginInProgress)
        {
            loginInProgress = true;

            // This runs synchronously, so the flag is already false again when the method returns.
            NetworkManager.DiscoverGameServer(name, ip);         
            
            loginInProgress = false;
        }
    }

    public static void ConnectToLanServer()
    {
        if (!loginInProgress)
        {
            loginInProgress = true;

            NetworkManager.DiscoverLANServer();           

            loginInProgress = false;
        }
    }

    public static void Update()
    {
        uiContainer.Update();
        // This is called every frame, so the player line follows level changes without any
        // explicit refresh.
        RefreshPlayerStats();
        NetworkManager.serverList.Update();
    }

    // Let ServerList change the display count
    public static void IncrementServerDisplay()
    {
        NetworkManager.serverList.IncrementDisplay();
    }

    public static void DecrementServerDisplay()
    {
        NetworkManager.serverList.DecrementDisplay();
    }

    public static void Draw()
    {
        MainMenuScreen.DrawBackground();
        MainMenuScreen.DrawStatusAndVersion();
        // The server list is drawn before the container, so the buttons are painted over it.
        NetworkManager.serverList.Draw();
        uiContainer.Draw();
    }
}
