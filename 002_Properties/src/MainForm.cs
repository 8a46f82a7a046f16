/*
 * Builds and runs the server's operator window, a Windows Forms form whose tabs show settings, the
 * player, reserve and ban lists, help text and several logs. The constructor lays out the
 * controls, creates the window handle, writes the help text, initialises the server subsystems in
 * a fixed order and then fills the Main tab from their state. Operator actions from context menus,
 * the Apply button and the console text box either call the list classes directly or pass a
 * command string to GALLAVOServer.ParseConsoleCommand. After such an action the affected list
 * boxes are rebuilt from the shared static collections. Other threads push text through the public
 * WriteTo methods, which post onto the UI thread and empty a box once it passes 2048 lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Threading;
using System.Text;
using System.Globalization;

    /// <summary>
    /// Structures server side GUI, which doubles as server interface
    /// </summary>
public class MainForm : Form
{
    IContainer components;
    /// <summary>
    /// Public so code outside the form can reach the tab pages; the designer adds the Main tab
    /// first and selects index 0, so Main is shown at start.
    /// </summary>
    public TabControl tabControl;
    TabPage statusTab;
    TabPage playersTab;
    TabPage NEATTab;
    TabPage eventLogTab;
    TabPage helpTab;
    /// <summary>
    /// Its text is read twice: by CommandSendButton_Click when passing it on, and again directly
    /// inside ParseConsoleCommand for tokenising and forwarding.
    /// </summary>
    TextBox commandTextBox;
    Button commandSendButton;
    /// <summary>
    /// Shows "command sent" or "invalid command" after each console attempt; an empty command
    /// reports on statusTextBox instead.
    /// </summary>
    Label commandResultLabel;
    /// <summary>
    /// Target of WriteToStatusLog; the Refresh button on the Status tab empties it before asking
    /// the server for a status report.
    /// </summary>
    public TextBox statusTextBox;
    public TextBox helpTextBox;
    public TextBox cgNeatTextBox;
    /// <summary>
    /// Event log; ParseConsoleCommand and LimitTextBoxLength also append to it directly, bypassing
    /// WriteToEventLog and its timestamp.
    /// </summary>
    public TextBox tboxEventLog;
    public TextBox playersTextBox;
    Button refreshStatusButton;
    Button refreshPlayersButton;
    Button refreshNEATButton;
    Button buttonClearEventLog;
    Button cgNEATStatsButton;
    Label label1;
    Button playerStatsButton;
    Label playerStatsButtonLabel;
    Button advertiseButton;
    Label advertiseLabel;
    TabPage mainTab;
    TextBox tBoxMotd;
    Label labelMotd;
    TextBox tBoxServerName;
    Label labelServerName;
    Label labelMaxPlayers;
    /// <summary>
    /// Holds the strings "4" to "32" as items, which buttonApplyChanges_Click parses back into
    /// Globals.maxPlayers.
    /// </summary>
    ComboBox cBoxMaxPlayers;
    Button buttonApplyChanges;
    GroupBox groupBox3;
    GroupBox gBoxReserveList;
    GroupBox gBoxBanLists;
    GroupBox groupBox1;
    /// <summary>
    /// Items are plain player-name strings, so SelectedItem.ToString() yields the name used for
    /// kick, ban and reserve actions.
    /// </summary>
    ListBox lBoxPlayerList;
    ListBox lBoxReserveList;
    Label label3;
    Label label2;
    /// <summary>
    /// Mirror of BanList.nameBanList; it is rebuilt whole by UpdateBanListTextBox after every
    /// change made from this form.
    /// </summary>
    ListBox lBoxBanList;
    /// <summary>
    /// Mirror of BanList.ipBanList, rebuilt by UpdateIpBanTextBox.
    /// </summary>
    ListBox lBoxIpBanList;
    TabPage connectionLogTab;
    TabPage chatLogTab;
    TabPage errorLogTab;
    public TextBox tBoxConnectionLog;
    Button buttonClearConnectionLog;
    public TextBox tBoxChatLog;
    Button buttonClearChatLog;
    public TextBox tBoxErrorLog;
    Button buttonClearErrorLog;


    /*
     * hook up all tabs, and initialize server state accordingly
     */
    public MainForm()
    {
        // The controls must exist before anything below touches them, and the log writers post
        // through them.
        InitializeComponent();
        CreateHandle(); // the log writers' BeginInvoke needs the window handle before the managers log
        // Runs after InitializeComponent, so the caption built here replaces the fixed title the
        // designer set.
        SetTitle();
        InitHelpTab();
        // Globals receives this form first, before any manager initialises, so that later
        // Initialize calls find it set.
        Globals.Initialize(this);
        BanList.Initialize();
        ReserveList.Initialize();
        TimeMgr.Initialize();
        cgNEATManager.Initialize();
        DataBaseManager.Initialize();
        ZoneManager.Initialize();
        GALLAVOServer.Initialize();
        // Arena is initialised after GALLAVOServer; RestartGameServer repeats this same order.
        Arena.Initialize();
        // Comes after every Initialize call, so the Main tab shows the server name, MOTD and lists
        // as they stand once those calls have run.
        InitMainTab();
    }
    
    
    
    private void SetTitle()
    {
        // Formatting with the invariant culture keeps the version text the same whatever locale
        // the machine uses.
        this.Text = "Galactic Arms Race Server " + Globals.version.ToString(CultureInfo.InvariantCulture);
    }
    
    
    
    // Set up main tab
    private void InitMainTab()
    {
         // Each Init call reads current state into a control or attaches a context menu; the
         // Update calls below then fill the four list boxes.
         InitServerNameTextBox();
         InitMotdTextBox();
         InitMaxPlayersTextBox();
         InitPlayerListTextBox();
         InitReserveListTextBox();
        InitBannedNamesTextBox();
        InitBannedIpsListBox();

        UpdatePlayerListBox();
        UpdateReserveListTextBox();
        UpdateBanListTextBox();
        UpdateIpBanTextBox();
    }
    
    
    

    private void InitServerNameTextBox()
    {
        tBoxServerName.Text = Globals.serverName;
    }



    private void InitMotdTextBox()
    {
        tBoxMotd.Text = GALLAVOServer.motd;
    }



    private void InitMaxPlayersTextBox()
    {
        // The guard matters because this method runs again after a maxplayers console command;
        // without it the 29 entries would be appended a second time.
        if (cBoxMaxPlayers.Items.Count == 0)
        {
            // The loop adds 29 string entries, "4" through "32"; the help tab states the same 4 to
            // 32 range.
            for (int i = 4; i <= 32; i++)
                cBoxMaxPlayers.Items.Add(i.ToString());
        }

        // Items are strings, so the int is turned into a string to match one; for example 8
        // selects the entry "8".
        cBoxMaxPlayers.SelectedItem = Globals.maxPlayers.ToString();
        cBoxMaxPlayers.Refresh();
        cBoxMaxPlayers.Update();

        // Refresh and Update force an immediate repaint so the new selection shows before the
        // handler that called this returns.
        mainTab.Refresh();
        mainTab.Update();
        this.Update();
        this.Refresh();
    }



    private void InitPlayerListTextBox()
    {
        // Setup REMOVAL menu
        ContextMenu cMenu = new ContextMenu();
        // "Refresh Player List" is the only way in this menu to re-read the player list without
        // performing another action.
        cMenu.MenuItems.Add("Refresh Player List", new EventHandler(UpdatePlayerListTextBox));
        cMenu.MenuItems.Add("Add Player to Reserve List", new EventHandler(AddSelectedPlayerToReserveList));
        cMenu.MenuItems.Add("Kick Selected Player", new EventHandler(KickSelectedPlayer));
        cMenu.MenuItems.Add("Kick and Ban Selected Player", new EventHandler(KickAndBanSelectedPlayer));
        lBoxPlayerList.ContextMenu = cMenu;
    }



    private void InitReserveListTextBox()
    {
        // Setup REMOVAL menu
        ContextMenu cMenu = new ContextMenu();
        cMenu.MenuItems.Add("Add Name to Reserve List", new EventHandler(AddNameToReserveList));
        cMenu.MenuItems.Add("Remove Selected Name from Reserve List", new EventHandler(RemoveSelectedNameFromReserveList));
        lBoxReserveList.ContextMenu = cMenu;
    }



    private void InitBannedNamesTextBox()
    {
        // Setup REMOVAL menu
        ContextMenu cMenu = new ContextMenu();
        cMenu.MenuItems.Add("Add Name to Ban List", new EventHandler(AddNameToBanList));
        cMenu.MenuItems.Add("Remove Selected Name from Ban List", new EventHandler(RemoveSelectedNameFromBanList));
        lBoxBanList.ContextMenu = cMenu;
    }



    private void InitBannedIpsListBox()
    {
        // Setup REMOVAL menu
        ContextMenu cMenu = new ContextMenu();
        cMenu.MenuItems.Add("Add IP to Ban List", new EventHandler(AddIpToBanList));
        cMenu.MenuItems.Add("Remove Selected IP from Ban List", new EventHandler(RemoveSelectedIpFromBanList));
        lBoxIpBanList.ContextMenu = cMenu;
    }



    private void UpdatePlayerListTextBox(Object sender, EventArgs e)
    {
        UpdatePlayerListBox();
    }



    private void UpdatePlayerListBox()
    {
        lBoxPlayerList.Items.Clear();

        // Only players whose active flag is set are listed; the box is emptied first, so the
        // result mirrors playerList at this moment.
        foreach (Player p in GALLAVOServer.playerList)
        {
            if (p.active)
                lBoxPlayerList.Items.Add(p.name);
        }

        lBoxPlayerList.Refresh();
    }



    private void UpdateReserveListTextBox()
    {
        lBoxReserveList.Items.Clear();

        // A straight copy of the reserve collection; an empty collection leaves the box empty.
        foreach (String s in ReserveList.reserveList)
            lBoxReserveList.Items.Add(s);

        lBoxReserveList.Refresh();
    }



    private void UpdateBanListTextBox()
    {
        lBoxBanList.Items.Clear();

        foreach (String s in BanList.nameBanList)
            lBoxBanList.Items.Add(s);

        lBoxBanList.Refresh();
    }



    private void UpdateIpBanTextBox()
    {
        lBoxIpBanList.Items.Clear();

        foreach (String s in BanList.ipBanList)
            lBoxIpBanList.Items.Add(s);

        lBoxIpBanList.Refresh();
        // Refreshes the whole form as well as the box, so every control repaints after the IP list
        // changes.
        this.Refresh();
    }



    private void AddSelectedPlayerToReserveList(Object sender, EventArgs e)
    {
        // check for valid selection
        if (lBoxPlayerList.SelectedIndex == -1)
        {
            // SelectedIndex is -1 when nothing is picked; the handler stops here and nothing is
            // sent to the server.
            MessageBox.Show("Select a player!", "Error");
            return;
        }
        String name = lBoxPlayerList.SelectedItem.ToString();

        // Goes through the server's console parser with "reserve <name>", the same path as typing
        // the command, and then rebuilds the reserve box.
        GALLAVOServer.ParseConsoleCommand("reserve " + name);

        UpdateReserveListTextBox();
    }



    private void KickSelectedPlayer(Object sender, EventArgs e)
    {
        // check for valid selection
        if (lBoxPlayerList.SelectedIndex == -1)
        {
            MessageBox.Show("Select a player!", "Error");
            return;
        }
        String name = lBoxPlayerList.SelectedItem.ToString();

        // The player list is rebuilt afterwards so the kicked name drops out once the server marks
        // the player inactive.
        GALLAVOServer.KickPlayer(name);

        UpdatePlayerListBox();
    }


    private void KickAndBanSelectedPlayer(Object sender, EventArgs e)
    {
        // check for valid selection
        if (lBoxPlayerList.SelectedIndex == -1)
        {
            MessageBox.Show("Select a player!", "Error");
            return;
        }
        String name = lBoxPlayerList.SelectedItem.ToString();
        // The IP is read before KickPlayer runs, and that value is what BanIP receives.
        String ip = GALLAVOServer.GetPlayerIp(name);

        GALLAVOServer.KickPlayer(name);
        // Name and IP are banned separately, then all three list boxes are rebuilt to match.
        BanList.BanPlayer(name);
        BanList.BanIP(ip);

        UpdatePlayerListBox();
        UpdateBanListTextBox();
        UpdateIpBanTextBox();
    }


    // Adds an entire name to the reserve list
    private void AddNameToReserveList(Object sender, EventArgs e)
    {
        StringBuilder name = new StringBuilder();
        // The dialog receives the builder to write the entered text into; an empty builder after
        // the call means nothing was entered, and nothing is added.
        new GetStringForm("New Reserve List Entry", "Enter a player name to add to reserve list", name);
        if (name.Length > 0)
            ReservePlayer(name.ToString());
    }
    
    /// <summary>
    /// Public entry point that adds to ReserveList directly rather than through the console parser;
    /// a null name does nothing.
    /// </summary>
    public void ReservePlayer(String playerName)
    {
        if (playerName != null)
        {
            ReserveList.AddPlayerToReserveList(playerName);
            UpdateReserveListTextBox();
        }
    }


    private void RemoveSelectedNameFromReserveList(Object sender, EventArgs e)
    {
        // check for valid selection
        if (lBoxReserveList.SelectedIndex != -1)
        {           
            String name = lBoxReserveList.SelectedItem.ToString();

            // Removal goes through the console parser as "unreserve <name>", while adding from the
            // dialog calls ReserveList directly.
            GALLAVOServer.ParseConsoleCommand("unreserve " + name);

            UpdateReserveListTextBox();
        }
        else
            MessageBox.Show("Select a name from the reserve list!", "Error");
    }


    private void AddNameToBanList(Object sender, EventArgs e)
    {
        StringBuilder name = new StringBuilder();
        // Same dialog pattern as the reserve entry: only a non-empty result reaches BanPlayer.
        new GetStringForm("Add Ban List Entry", "Enter a player name to add to ban list", name);
        if (name.Length > 0)
            BanPlayer(name.ToString());
    }
    
    /// <summary>
    /// Bans the name in BanList only, with no kick and no IP ban, then rebuilds the player and
    /// name-ban boxes; null does nothing.
    /// </summary>
    public void BanPlayer(String playerName)
    {
        if (playerName != null)
        {
            BanList.BanPlayer(playerName);
            UpdatePlayerListBox();
            UpdateBanListTextBox();
        }
    }



    private void RemoveSelectedNameFromBanList(Object sender, EventArgs e)
    {
        // check for valid selection
        if (lBoxBanList.SelectedIndex != -1)
        {           
            String name = lBoxBanList.SelectedItem.ToString();

            // Sends "unbanplayer <name>"; the console form of this command is accepted only as
            // exactly two tokens, but this path skips that check.
            GALLAVOServer.ParseConsoleCommand("unbanplayer " + name);

            UpdateBanListTextBox();
        }
        else
            MessageBox.Show("Select a name from the ban list!", "Error");     
    }


    private void AddIpToBanList(Object sender, EventArgs e)
    {
        StringBuilder ip = new StringBuilder();
        new GetStringForm("Add IP Ban List Entry", "Enter an IP to add to the ban list", ip);
        if (ip.Length > 0)
            BanIp(ip.ToString());
    }
    
    /// <summary>
    /// Routes through the console parser as "banip &lt;ip&gt;" and then rebuilds the player and
    /// IP-ban boxes; null does nothing.
    /// </summary>
    public void BanIp(String ip)
    {
        if (ip != null)  
        { 
            GALLAVOServer.ParseConsoleCommand("banip " + ip);
            UpdatePlayerListBox();
            UpdateIpBanTextBox();
        }
    }


    private void RemoveSelectedIpFromBanList(Object sender, EventArgs e)
    {
        // check for valid selection
        if (lBoxIpBanList.SelectedIndex != -1)
        {           
            String ip = lBoxIpBanList.SelectedItem.ToString();

            // Sends "unbanip <ip>" and rebuilds just the IP box.
            GALLAVOServer.ParseConsoleCommand("unbanip " + ip);

            UpdateIpBanTextBox();
        }
        else
            MessageBox.Show("Select an IP from the ban list!", "Error");     
    }

    
    
    /*
     * Hard-coded "help" tab contents go here
     */
    private void InitHelpTab()
    {
        // Runs once, from the constructor; the text is appended line by line, so it forms the
        // tab's whole content.
        helpTextBox.AppendText("GALLAVO Game Server: hosts a Galactic Arms Race multiplayer server." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("(C) 2012 Example Studio <studio.example>." + Environment.NewLine);
        helpTextBox.AppendText("Additional documention and forum at <forum.example>." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// General Instructions" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("When this Game Server starts the Master Server will periodically contacted." + Environment.NewLine);
        helpTextBox.AppendText("Game Clients obtain the list of Game Servers from the Master Server." + Environment.NewLine);
        helpTextBox.AppendText("Game Clients will then connect to your server." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Configuration" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("Config data is saved in ServerConfig/ServerConfig.txt." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        // The 32-character limit stated here is the same one buttonApplyChanges_Click enforces on
        // the name box.
        helpTextBox.AppendText("<Name>: Custom name for your server, up to 32 chars." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("<IP>: Leave as 'auto' unless you are running the Game Server on a web server." + Environment.NewLine);
        helpTextBox.AppendText("If running the Game Server on a web server, set IP to the url of the web server." + Environment.NewLine);
        helpTextBox.AppendText("Doing so will make GALLAVO Client connection to your server much easier and eliminate the need" + Environment.NewLine);
        helpTextBox.AppendText("to do any manual port forwarding. (but is only possible if you are running a web server)." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("<Max Players>: Sets the max players allowed to connect to your server." + Environment.NewLine);
        // The 4 to 32 range stated here matches the entries InitMaxPlayersTextBox puts in the
        // combo box.
        helpTextBox.AppendText("The default is 8 players. The max is 32 players. The min is 4 players." + Environment.NewLine);
        helpTextBox.AppendText("Do not set above 16 players unless you have a business class connection or web host connection." + Environment.NewLine);
        helpTextBox.AppendText("Typical home connections likely will not have the up bandwidth to support 16-32 players." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("To monitor how much bandwidth your server is using, run a free bandwidth meter such as" + Environment.NewLine);
        helpTextBox.AppendText("Free Meter <sourceforge.net/projects/freemeter/>" + Environment.NewLine);
        helpTextBox.AppendText("<StatsWriteDirectory>: The folder in which 'playerStats.txt' is located." + Environment.NewLine);
        helpTextBox.AppendText("When set to 'default' the folder is 'GALLAVOInstallDirectory/Stats'." + Environment.NewLine);
        helpTextBox.AppendText("If you want public stats on your server, change this directory to a publicly accessable HTML directory." + Environment.NewLine);
        helpTextBox.AppendText("Make sure the folder is also writable by GallavoServer.exe." + Environment.NewLine);
        helpTextBox.AppendText("Note that public stats REQUIRES PHP running on the server." + Environment.NewLine);
        helpTextBox.AppendText("See the stats section below for more info." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("<Reserve Slots>: There are always 2 reserve slots no matter the maximum number of players allowed." + Environment.NewLine);
        helpTextBox.AppendText("These slots are for yourself (i.e. the server operator) and a friend or associate.  The purpose of" + Environment.NewLine);
        helpTextBox.AppendText("the reserve slots are to ensure that you can always log into your own server no matter how many" + Environment.NewLine);
        helpTextBox.AppendText("other players log in.  Because two slots are always reserved, the number of non-reserved players" + Environment.NewLine);
        helpTextBox.AppendText("that can log in is always max-2.  For example, if your server can host up to 8 players, 6 people can" + Environment.NewLine);
        helpTextBox.AppendText("log in at one time and 2 slots are reserved for 2 other special players. You are able to define who is" + Environment.NewLine);
        helpTextBox.AppendText("allowed to log into the reserve slots. Only players on ReserveList.txt can connect to reserve slots." + Environment.NewLine);
        helpTextBox.AppendText("Remember to put your own account on the list!." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Standard Ports" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("The following ports are standard:" + Environment.NewLine);
        helpTextBox.AppendText("Game Server port: 50005 " + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Public Stats" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("To enable public stats on your server, your machine must be running PHP." + Environment.NewLine);
        helpTextBox.AppendText("The following files are involved, copies of both are located in the 'Stats' directory." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("'playerStats.txt': where raw players stats are written hourly. " + Environment.NewLine);
        helpTextBox.AppendText("'gallavoStats.php': this file generates the raw stats file into a sortable HTML page." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("To enable stats do the following:" + Environment.NewLine);
        helpTextBox.AppendText(" - Drop both files into a publicly accessable web folder." + Environment.NewLine);
        helpTextBox.AppendText(" - Make sure PHP has permission to write to the folder." + Environment.NewLine);
        helpTextBox.AppendText(" - In your 'ServerConfig' file, set 'statsWriteDirectory' to to the full folder path e.g.'C:\\WebFolder\\GallavoStats\\'." + Environment.NewLine);
        helpTextBox.AppendText("Restart the server and your web stats should be active." + Environment.NewLine);
        helpTextBox.AppendText("Web stats generate hourly, but you can manually update stats with a button on the Players tab." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Console Commands" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("Type console commands into the upper box and hit 'Send'." + Environment.NewLine);
        helpTextBox.AppendText("Note that you can copy/paste to or from all windows and logs." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        // The console commands listed from here on are the ones ParseConsoleCommand recognises,
        // apart from movearchivetospawningpool, which it accepts but this list does not show.
        helpTextBox.AppendText("<say msg>: Broadcasts a chat message to all players on the server." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<servername name>: Renames your server. 32 characters max." + Environment.NewLine);
        helpTextBox.AppendText("It will take at least 60 seconds to update on the master server list." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<maxplayers value>: Changes the max number of players." + Environment.NewLine);
        helpTextBox.AppendText("The max is 32 and the min is 4. Note that typical home broadband connections will" + Environment.NewLine);
        helpTextBox.AppendText("likely not be able to host more than 8-16 players.  This limit is mainly due to typical" + Environment.NewLine);
        helpTextBox.AppendText("restrictions on upload rates, which scale exponentially because all players require" + Environment.NewLine);
        helpTextBox.AppendText("real-time updates on all other players in the game." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<reserve name>: Adds a player to the reserve list. " + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<unreserve name>: Removes player from the reserve list. " + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<kickplayer name>: Kicks a player from the server." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<banplayer name>: Kicks and bans a player account and the player's ip." + Environment.NewLine);
        helpTextBox.AppendText("If the player is not in game, the name is simply added to the ban list." + Environment.NewLine);
        helpTextBox.AppendText("Banned names are in ServerConfig/BannedNames.txt" + Environment.NewLine);
        helpTextBox.AppendText("Banned ips are in ServerConfig/BannedIPs.txt" + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<banip ip>: Adds an ip to the ban list." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<unbanplayer name>: Removes name from banlist." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<unbanip ip>: Removes ip from banlist." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<kill>: Turns server thread off, but this GUI continues to run." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<start>: Restarts the Game Server. Must have been previously stopped." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("<serverip ip>: Changes your server IP. 32 characters max." + Environment.NewLine);
        helpTextBox.AppendText("Do this only if you are running a GALLAVO server on a machine that also hosts a web site." + Environment.NewLine);
        helpTextBox.AppendText("For example, if your website is 'myurl.com' type <serverip myurl.com>." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Firewalls and Routers" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("If you want to host a game over the internet through a firewall," + Environment.NewLine);
        helpTextBox.AppendText("you will need to give GALLAVO permission to access the network." + Environment.NewLine);
        helpTextBox.AppendText("GALLAVO uses ports 50005 to send UDP packets over the internet." + Environment.NewLine);
        helpTextBox.AppendText("Make sure that both your software firewall and your router's firewall allow" + Environment.NewLine);
        helpTextBox.AppendText("UDP traffic through these ports." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Port Forwarding" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("If you are hosting a GALLAVO Game Server behind a router, you might also" + Environment.NewLine);
        helpTextBox.AppendText("have to forward port 50005 to the PC that is hosting the GALLAVO Game server." + Environment.NewLine);
        helpTextBox.AppendText("More information about port forwarding and your specific router can be" + Environment.NewLine);
        helpTextBox.AppendText("found at <www.portforward.com>. Also check the <forum.example> forums." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("Note that in general port forwarding is simple:  You usually just need to" + Environment.NewLine);
        helpTextBox.AppendText("enter the control panel for your hardware (which is sometimes accessed through" + Environment.NewLine);
        helpTextBox.AppendText("a web browser) and instruct it to forward port 50005 to the PC." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Playing on Your Own Server from the GALLAVO Client" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("If you want to log into your own server, do not try to log in from the usual" + Environment.NewLine);
        helpTextBox.AppendText("server list.  Because it is on a local machine (or local LAN), you should" + Environment.NewLine);
        helpTextBox.AppendText("click the very bottom button ('LAN/LOCALHOST') on the GALLAVO Client's Multiplayer" + Environment.NewLine);
        helpTextBox.AppendText("menu.  That will cause your client to log into your own server." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("Also remember to put your username on the reserve list so that you have" + Environment.NewLine);
        helpTextBox.AppendText("a slot reserved to always log into your server." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Playing on Your Own Server from the GALLAVO Client" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("You can browse these files easily.  All information is stored in text" + Environment.NewLine);
        helpTextBox.AppendText("files.  Accounts contain user stats and weapons.  The server also stores" + Environment.NewLine);
        helpTextBox.AppendText("the most popular guns." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("Note that the Spawning Pool can be modified if you do not want guns from this" + Environment.NewLine);
        helpTextBox.AppendText("pre-evolved pool to sometimes appear on your server.  You can simply remove" + Environment.NewLine);
        helpTextBox.AppendText("funs from the directory, or put new ones in." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);

        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Server cgNEAT" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("The server is where evolution happens in multiplayer mode.  The server creates" + Environment.NewLine);
        helpTextBox.AppendText("new guns and sends them out to the clients at appropriate times.  More info on" + Environment.NewLine);
        helpTextBox.AppendText("the AI technology that creates the weapons can be found at forum.example." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        
        
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Server Log" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("Events on the server can be followed in the log.  If you ever want to keep a" + Environment.NewLine);
        helpTextBox.AppendText("record, you can simply copy the log and paste it into a text file." + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);


        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("// Support" + Environment.NewLine);
        helpTextBox.AppendText("//------------------------------------------------------------" + Environment.NewLine);
        helpTextBox.AppendText("You can find support at the GALLAVO Forums at:" + Environment.NewLine);
        helpTextBox.AppendText("<forum.example>" + Environment.NewLine);
        helpTextBox.AppendText(Environment.NewLine);
        helpTextBox.AppendText("Or contact us through our official support address:" + Environment.NewLine);
        helpTextBox.AppendText("<support@forum.example>" + Environment.NewLine);
    }


    private void RefreshStatusButton_Click(object sender, EventArgs e)
    {
        // The box is emptied before the request, so the refreshed report starts in a blank box.
        statusTextBox.Clear();
        GALLAVOServer.ParseConsoleCommand("refreshStatus");
    }
    
    private void RefreshPlayersButton_Click(object sender, EventArgs e)
    {
        playersTextBox.Clear();
        // Same pattern for the Players tab: clear the box, then send "refreshPlayers".
        GALLAVOServer.ParseConsoleCommand("refreshPlayers");
    }

    private void refreshNEATButton_Click(object sender, EventArgs e)
    {
        cgNeatTextBox.Clear();
        // Same pattern for the cgNEAT tab with "refreshcgNEAT".
        GALLAVOServer.ParseConsoleCommand("refreshcgNEAT");
    }

    
    
    private void CommandSendButton_Click(object sender, EventArgs e)
    {
        // Passes the raw box text; any trimming or validation happens inside ParseConsoleCommand.
        ParseConsoleCommand(commandTextBox.Text);
    }
    
    
    
    /* On "Send Console Command" button press, call this method
     * Note that this text also is matched on server thread for "say", because that
     * must work even when console commands are disabled     
     */
    private void ParseConsoleCommand(String command)
    {
        // An empty box writes "Invalid Command!" over the whole Status text box, not to
        // commandResultLabel, and returns before any tokenising.
        if ( command == null || command.Length < 1 )
        {
            statusTextBox.Text = "Invalid Command!";
            return;
        }

        // Each recognised command forwards the whole raw text to GALLAVOServer. This method only
        // decides which commands the console accepts and which list boxes to refresh afterwards.
        // Commands without a token-count check (reserve, unreserve, kickplayer, banplayer,
        // servername) pass names containing spaces through intact.
        try
        {
            bool valid = false;

            // Split by spaces into tokens
            String[] tokens = commandTextBox.Text.Split(new char[0]);        // no arguments - split by whitespace

            // Check for valid commands

            // say
            if ( tokens[0].ToLower() == "say" )
            {
                valid = true;
                // Forwards the parameter, which is the same text as commandTextBox.Text when the
                // call comes from the Send button.
                GALLAVOServer.ParseConsoleCommand(command);
            }

            // reserve
            if ( tokens[0].ToLower() == "reserve" )
            {
                valid = true;
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
                // The reserve box is rebuilt right after the server has handled the command, so
                // the change shows at once.
                UpdateReserveListTextBox();
            }

            // unreserve
            if ( tokens[0].ToLower() == "unreserve" )
            {
                valid = true;
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
                UpdateReserveListTextBox();
            }

            // kickplayer
            if ( tokens[0].ToLower() == "kickplayer" )
            {
                valid = true;
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
            }

            // banplayer
            if ( tokens[0].ToLower() == "banplayer" )
            {
                valid = true;
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
                // Both ban boxes are rebuilt because the banplayer command bans the name and the
                // player's IP.
                UpdateBanListTextBox();
                UpdateIpBanTextBox();
            }

            // banip <ip>
            if ( tokens[0].ToLower() == "banip" && tokens.Length == 2 )
            {
                valid = true;
                // Only "banip <ip>" with exactly two tokens is accepted; the IP box is then
                // rebuilt.
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
                UpdateIpBanTextBox();
            }

            // unban
            if ( tokens[0].ToLower() == "unbanplayer" && tokens.Length == 2)
            {
                valid = true;
                // Accepted only as exactly two tokens, so names containing spaces cannot be
                // unbanned from here.
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
                UpdateBanListTextBox();
            }

            // unban ip
            if ( tokens[0].ToLower() == "unbanip" && tokens.Length == 2)
            {
                valid = true;
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
                UpdateIpBanTextBox();
            }

            // servername
            if ( tokens[0].ToLower() == "servername" )
            {
                valid = true;
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
                // Re-reads Globals.serverName into the Main tab's name box so it matches what the
                // server applied.
                InitServerNameTextBox();
            }

            // serverip
            if ( tokens[0].ToLower() == "serverip" && tokens.Length == 2 )
            {
                valid = true;
                // Two tokens are required, so the address cannot contain spaces.
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
            }

            // maxplayers
            if ( tokens[0].ToLower() == "maxplayers" && tokens.Length == 2 )
            {
                valid = true;
                GALLAVOServer.ParseConsoleCommand(command);
                // Re-selects the combo entry for the new Globals.maxPlayers; the Items.Count guard
                // stops the list from being filled again.
                InitMaxPlayersTextBox();
            }

            // kill
            if ( tokens[0].ToLower() == "kill" )
            {
                valid = true;
                // The event-log entry is posted before "kill" is forwarded, so it appears even if
                // the server thread then stops.
                WriteToEventLog("Kill server thread.");
                GALLAVOServer.ParseConsoleCommand("kill");
            }

            // start
            if ( tokens[0].ToLower() == "start" )
            {
                valid = true;
                // A restart only happens once the previous server thread has ended, for example
                // after "kill". GALLAVOServer.Initialize is the same call the constructor makes at
                // startup.
                if (!GALLAVOServer.serverThread.IsAlive)
                {
                    GALLAVOServer.Initialize();
                    WriteToEventLog("Restart server command sent");
                }
                else
                {
                    // Reaching here sets no failure flag: valid is already true, so the label
                    // still says "command sent".
                    WriteToErrorLog(" *Cannot start server that is already running.");
                }
            }

            // movearchivetospawningpool
            if (tokens[0].ToLower() == "movearchivetospawningpool")
            {
                valid = true;
                // Forwarded only when the first token matches; any further tokens go along
                // unchecked.
                GALLAVOServer.ParseConsoleCommand(commandTextBox.Text);
            }

            // give feedback on whether command was successful
            if (valid)
            {
                // Feedback depends only on whether a first token matched; it says nothing about
                // whether GALLAVOServer succeeded.
                commandResultLabel.Text = "command sent";
                // Appended directly with no timestamp and no line-limit check; this runs on the UI
                // thread, so no BeginInvoke is needed.
                tboxEventLog.AppendText("Sent Command: " + commandTextBox.Text + Environment.NewLine);
            }
            else
            {
                commandResultLabel.Text = "invalid command";
            }
        }
        catch (Exception)
        {
            // Any exception, including one thrown inside GALLAVOServer while it handles the command,
            // is reported here as an invalid command, with no further detail logged.
            WriteToErrorLog(" *Exception thrown by console command.");
            commandResultLabel.Text = "invalid command";
        }
    }
    
    
    
    public void WriteToStatusLog(String msg)
    {
        try
        {
            // BeginInvoke posts the append to the UI thread, so this method can be called from
            // server threads; the handle created in the constructor must exist for the post to
            // work. If posting throws, the empty catch drops the message.
            statusTextBox.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                LimitTextBoxLength(statusTextBox);
                // LimitTextBoxLength runs before the append, so a box that has just been cleared
                // still receives this message.
                statusTextBox.AppendText(msg + Environment.NewLine);
            }));
        }
        catch
        {
        }
    }
    
    
    
    public void WriteToPlayersLog(String msg)
    {
        try
        {
            // Same posting pattern as WriteToStatusLog, aimed at the Players tab.
            playersTextBox.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                LimitTextBoxLength(playersTextBox);
                playersTextBox.AppendText(msg + Environment.NewLine);
            }));
        }
        catch
        {
        }
    }
    
    
    
    public void WriteToCgNeatLog(String msg)
    {
        try
        {
            // Same posting pattern, aimed at the cgNEAT tab.
            cgNeatTextBox.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                LimitTextBoxLength(cgNeatTextBox);
                cgNeatTextBox.AppendText(msg + Environment.NewLine);
            }));
        }
        catch
        {
        }
    }

    public void WriteToChatLog(String msg)
    {
        try
        {
            tBoxChatLog.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                LimitTextBoxLength(tBoxChatLog);
                // The chat, connection, error and event logs prefix DateTime.Now in the current
                // culture's format plus four spaces; the status, players and cgNEAT writers add no
                // timestamp.
                tBoxChatLog.AppendText(DateTime.Now.ToString() + "    " + msg + Environment.NewLine);
            }));
        }
        catch
        {
        }
    }



    public void WriteToConnectionLog(String msg)
    {
        try
        {
            tBoxConnectionLog.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                LimitTextBoxLength(tBoxConnectionLog);
                // Same timestamped append for the Connection Log tab.
                tBoxConnectionLog.AppendText(DateTime.Now.ToString() + "    " + msg + Environment.NewLine);
            }));
        }
        catch
        {
        }
    }
    
    
    
    public void WriteToErrorLog(String msg)
    {
        try
        { 
            tBoxErrorLog.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                LimitTextBoxLength(tBoxErrorLog);
                // ParseConsoleCommand uses this writer for its own failures, such as an exception
                // or a start request while the thread is alive.
                tBoxErrorLog.AppendText(DateTime.Now.ToString() + "    " + msg + Environment.NewLine);
           }));
        }
        catch
        {
        }
    }



    public void WriteToEventLog(String msg)
    {
        try
        {
            tboxEventLog.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                LimitTextBoxLength(tboxEventLog);
                // Same timestamped append; the text also lands in the box that LimitTextBoxLength
                // reports its resets into.
                tboxEventLog.AppendText(DateTime.Now.ToString() + "    " + msg + Environment.NewLine);
            }));
        }
        catch
        {
        }
    }
    
    
    
    private void MainForm_FormClosing(Object sender, FormClosingEventArgs e)
    {
        // cgNEAT parameters are saved before the server thread is told to stop.
        cgNEATManager.SavecgNEATParameters();
        GALLAVOServer.ParseConsoleCommand("kill");
        // Blocks the UI thread for half a second after "kill" before the form finishes closing.
        Thread.Sleep(500);
    }



    public void LimitTextBoxLength(TextBox t)
    {
        // Lines splits the whole text on every call. At 2049 or more lines the box is wiped, not
        // trimmed: a box at 2049 lines empties and the next message becomes its first line.
        if ( t.Lines.Length > 2048)
        {
            t.Clear();
            // Called from inside the posted lambdas, so this direct append runs on the UI thread;
            // when t is tboxEventLog the note is the first line of the cleared box.
            tboxEventLog.AppendText("Max log length reached. Reset @ " + DateTime.Now.ToString() + Environment.NewLine);
        }
    }
    
    
    
   private void cgNEATStatsButton_Click(object sender, EventArgs e)
   {
        // Runs on the UI thread, so the window stops responding until stats generation returns;
        // the Players tab label warns of lag.
        cgNEATManager.GeneratecgNEATStats();
   }



   private void playerStatsButton_Click(object sender, EventArgs e)
   {
       // Also blocks the UI thread while DataBaseManager generates the stats.
       DataBaseManager.GeneratePlayerStats();
   }


    public void ClearPlayerLog()
    {
        try
        {
            // Posts the clear to the UI thread so other threads can call this method; exceptions
            // from posting are swallowed.
            cgNeatTextBox.BeginInvoke(new EventHandler((object sender, EventArgs e) =>
            {
                playersTextBox.Clear();
            }));
        }
        catch
        {
        }
    }


    private void advertiseButton_Click(object sender, EventArgs e)
    {
        // Sends an advertisement straight away; the Status tab label notes that periodic
        // advertising also happens on its own.
        GALLAVOServer.SendAdvertiseMessage();
    }


    private void buttonClearChatLog_Click(object sender, EventArgs e)
    {
        // Empties the box only; later log writes keep appending to it.
        tBoxChatLog.Clear();
    }


    private void buttonClearConnectionLog_Click(object sender, EventArgs e)
    {
        tBoxConnectionLog.Clear();
    }


    private void buttonClearErrorLog_Click(object sender, EventArgs e)
    {
        tBoxErrorLog.Clear();
    }


    private void buttonClearEventLog_Click(object sender, EventArgs e)
    {
        tboxEventLog.Clear();
    }


    private void buttonApplyChanges_Click(object sender, EventArgs e)
    {
        // validate name
        String name = tBoxServerName.Text;
        // Allowed lengths are 1 to 32 characters: "" or a 33-character name resets the box to the
        // default and returns with no restart.
        if (name == null || name.Length < 1 || name.Length > 32)
        {
            name = "GALLAVO Server";
            tBoxServerName.Text = name;
            MessageBox.Show("Server name must be from 1 to 32 characters in length!");
            return;
        }
        // The name is committed before the MOTD is checked, so a good name with a bad MOTD updates
        // Globals.serverName without restarting the server.
        Globals.serverName = name;

        // validate motd
        String motd = tBoxMotd.Text;
        // Allowed lengths are 1 to 128 characters; failure resets the box and returns with no
        // restart.
        if (motd == null || motd.Length < 1 || motd.Length > 128)
        {
            motd = "Welcome to GALLAVO Server";
            tBoxMotd.Text = motd;
            MessageBox.Show("MOTD must be from 1 to 128 characters in length!");
            return;
        }
        GALLAVOServer.motd = motd;

        // parse max players
        int mp = Globals.maxPlayers;
        // The entries are the strings "4" to "32", so parsing a selected entry succeeds; with none
        // selected (a console limit outside 4 to 32) it fails. TryParse overwrites mp either way.
        bool success = Int32.TryParse((cBoxMaxPlayers.SelectedItem?.ToString()), out mp);
        if (!success)
        {
            // On failure maxPlayers falls back to 8 without a restart; the name and MOTD assigned
            // above stay in place.
            Globals.maxPlayers = 8;
            MessageBox.Show("Invalid max player limit!");
            return;
        }
        Globals.maxPlayers = mp;

        // Reached only when all three checks pass.
        RestartGameServer();
    }

    /// <summary>
    /// Saves first, then stops and starts the server. Arena is re-initialised after GALLAVOServer, the
    /// same order as in the constructor. The message boxes and sleeps block the UI thread, so log
    /// writes posted meanwhile wait until the dialogs close.
    /// </summary>
    private void RestartGameServer()
    {
        // Settings are saved before the server is stopped, so the restart below starts from the
        // saved values.
        GALLAVOServer.SaveServerSettings();
        MessageBox.Show("New settings saved.");
        Thread.Sleep(500);

        // This calls Kill directly, where the console and form-closing paths send "kill" through
        // the parser.
        GALLAVOServer.Kill();
        MessageBox.Show("Restarting server with new settings. This will take a few seconds...");
        Thread.Sleep(500);
        // Unlike the console start command, this path does not check serverThread.IsAlive before
        // calling Initialize.
        GALLAVOServer.Initialize();
        Arena.Initialize();
        MessageBox.Show("Successfully restarted server with new settings.");
    }


    /// <summary>
    /// Disposes the designer container when it is non-null, then lets Form release the controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }


    /// <summary>
    /// Creates every control, sets its fixed pixel geometry (AutoScaleMode is None), wires the
    /// click handlers and FormClosing, and nests the pages in tabControl, adding Main first. Layout
    /// is suspended while the tree is built and resumed at the end. The title set here is
    /// overwritten by SetTitle in the constructor. The form is a non-resizable FixedSingle window
    /// with maximise disabled.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        tabControl = new TabControl();
        mainTab = new TabPage();
        groupBox1 = new GroupBox();
        buttonApplyChanges = new Button();
        cBoxMaxPlayers = new ComboBox();
        labelServerName = new Label();
        tBoxServerName = new TextBox();
        labelMotd = new Label();
        tBoxMotd = new TextBox();
        labelMaxPlayers = new Label();
        groupBox3 = new GroupBox();
        lBoxPlayerList = new ListBox();
        gBoxReserveList = new GroupBox();
        lBoxReserveList = new ListBox();
        gBoxBanLists = new GroupBox();
        label3 = new Label();
        label2 = new Label();
        lBoxBanList = new ListBox();
        lBoxIpBanList = new ListBox();
        statusTab = new TabPage();
        advertiseLabel = new Label();
        advertiseButton = new Button();
        refreshStatusButton = new Button();
        statusTextBox = new TextBox();
        playersTab = new TabPage();
        playerStatsButtonLabel = new Label();
        playerStatsButton = new Button();
        refreshPlayersButton = new Button();
        playersTextBox = new TextBox();
        NEATTab = new TabPage();
        label1 = new Label();
        cgNEATStatsButton = new Button();
        refreshNEATButton = new Button();
        cgNeatTextBox = new TextBox();
        helpTab = new TabPage();
        helpTextBox = new TextBox();
        chatLogTab = new TabPage();
        tBoxChatLog = new TextBox();
        buttonClearChatLog = new Button();
        connectionLogTab = new TabPage();
        tBoxConnectionLog = new TextBox();
        buttonClearConnectionLog = new Button();
        errorLogTab = new TabPage();
        tBoxErrorLog = new TextBox();
        buttonClearErrorLog = new Button();
        eventLogTab = new TabPage();
        tboxEventLog = new TextBox();
        buttonClearEventLog = new Button();
        commandTextBox = new TextBox();
        commandSendButton = new Button();
        commandResultLabel = new Label();
        tabControl.SuspendLayout();
        mainTab.SuspendLayout();
        groupBox1.SuspendLayout();
        groupBox3.SuspendLayout();
        gBoxReserveList.SuspendLayout();
        gBoxBanLists.SuspendLayout();
        statusTab.SuspendLayout();
        playersTab.SuspendLayout();
        NEATTab.SuspendLayout();
        helpTab.SuspendLayout();
        chatLogTab.SuspendLayout();
        connectionLogTab.SuspendLayout();
        errorLogTab.SuspendLayout();
        eventLogTab.SuspendLayout();
        this.SuspendLayout();

        // tabControl
        tabControl.Controls.Add(mainTab);
        tabControl.Controls.Add(statusTab);
        tabControl.Controls.Add(playersTab);
        tabControl.Controls.Add(NEATTab);
        tabControl.Controls.Add(helpTab);
        tabControl.Controls.Add(chatLogTab);
        tabControl.Controls.Add(connectionLogTab);
        tabControl.Controls.Add(errorLogTab);
        tabControl.Controls.Add(eventLogTab);
        tabControl.Dock = DockStyle.Bottom;
        tabControl.Location = new Point(0, 39);
        tabControl.Name = "tabControl";
        tabControl.SelectedIndex = 0;
        tabControl.Size = new Size(844, 483);
        tabControl.TabIndex = 0;

        // mainTab
        mainTab.BackColor = Color.Gainsboro;
        mainTab.Controls.Add(groupBox1);
        mainTab.Controls.Add(groupBox3);
        mainTab.Controls.Add(gBoxReserveList);
        mainTab.Controls.Add(gBoxBanLists);
        mainTab.Location = new Point(4, 22);
        mainTab.Name = "mainTab";
        mainTab.Size = new Size(836, 457);
        mainTab.TabIndex = 5;
        mainTab.Text = "Main";

        // groupBox1
        groupBox1.Controls.Add(buttonApplyChanges);
        groupBox1.Controls.Add(cBoxMaxPlayers);
        groupBox1.Controls.Add(labelServerName);
        groupBox1.Controls.Add(tBoxServerName);
        groupBox1.Controls.Add(labelMotd);
        groupBox1.Controls.Add(tBoxMotd);
        groupBox1.Controls.Add(labelMaxPlayers);
        groupBox1.Location = new Point(8, 3);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(541, 135);
        groupBox1.TabIndex = 11;
        groupBox1.TabStop = false;
        groupBox1.Text = "Server Configs";

        // buttonApplyChanges
        buttonApplyChanges.Location = new Point(433, 35);
        buttonApplyChanges.Name = "buttonApplyChanges";
        buttonApplyChanges.Size = new Size(92, 73);
        buttonApplyChanges.TabIndex = 8;
        buttonApplyChanges.Text = "Apply Changes and Re-Advertise Server";
        buttonApplyChanges.UseVisualStyleBackColor = true;
        buttonApplyChanges.Click += new EventHandler(buttonApplyChanges_Click);

        // cBoxMaxPlayers
        cBoxMaxPlayers.FormattingEnabled = true;
        cBoxMaxPlayers.Location = new Point(116, 92);
        cBoxMaxPlayers.Name = "cBoxMaxPlayers";
        cBoxMaxPlayers.Size = new Size(300, 21);
        cBoxMaxPlayers.TabIndex = 7;

        // labelServerName
        labelServerName.AutoSize = true; // no fixed 13-pixel height: a taller font is clipped away
        labelServerName.Location = new Point(10, 25);
        labelServerName.Name = "labelServerName";
        labelServerName.Size = new Size(100, 13);
        labelServerName.TabIndex = 2;
        labelServerName.Text = "Server Name:";

        // tBoxServerName
        tBoxServerName.Location = new Point(116, 22);
        tBoxServerName.Name = "tBoxServerName";
        tBoxServerName.Size = new Size(300, 20);
        tBoxServerName.TabIndex = 3;

        // labelMotd
        labelMotd.AutoSize = true;
        labelMotd.Location = new Point(10, 60);
        labelMotd.Name = "labelMotd";
        labelMotd.Size = new Size(100, 13);
        labelMotd.TabIndex = 4;
        labelMotd.Text = "MOTD:";

        // tBoxMotd
        tBoxMotd.Location = new Point(116, 57);
        tBoxMotd.Name = "tBoxMotd";
        tBoxMotd.Size = new Size(300, 20);
        tBoxMotd.TabIndex = 5;

        // labelMaxPlayers
        labelMaxPlayers.AutoSize = true;
        labelMaxPlayers.Location = new Point(10, 95);
        labelMaxPlayers.Name = "labelMaxPlayers";
        labelMaxPlayers.Size = new Size(67, 13);
        labelMaxPlayers.TabIndex = 6;
        labelMaxPlayers.Text = "Max Players:";

        // groupBox3
        groupBox3.Controls.Add(lBoxPlayerList);
        groupBox3.Location = new Point(8, 144);
        groupBox3.Name = "groupBox3";
        groupBox3.Size = new Size(270, 300);
        groupBox3.TabIndex = 10;
        groupBox3.TabStop = false;
        groupBox3.Text = "Players Online : r-click for context menu";

        // lBoxPlayerList
        lBoxPlayerList.FormattingEnabled = true;
        lBoxPlayerList.Location = new Point(6, 25);
        lBoxPlayerList.Name = "lBoxPlayerList";
        lBoxPlayerList.Size = new Size(258, 264);
        lBoxPlayerList.TabIndex = 1;

        // gBoxReserveList
        gBoxReserveList.Controls.Add(lBoxReserveList);
        gBoxReserveList.Location = new Point(284, 144);
        gBoxReserveList.Name = "gBoxReserveList";
        gBoxReserveList.Size = new Size(265, 300);
        gBoxReserveList.TabIndex = 9;
        gBoxReserveList.TabStop = false;
        gBoxReserveList.Text = "Reserve List : r-click for context menu";

        // lBoxReserveList
        lBoxReserveList.FormattingEnabled = true;
        lBoxReserveList.Location = new Point(6, 25);
        lBoxReserveList.Name = "lBoxReserveList";
        lBoxReserveList.Size = new Size(253, 264);
        lBoxReserveList.TabIndex = 0;

        // gBoxBanLists
        gBoxBanLists.Controls.Add(label3);
        gBoxBanLists.Controls.Add(label2);
        gBoxBanLists.Controls.Add(lBoxBanList);
        gBoxBanLists.Controls.Add(lBoxIpBanList);
        gBoxBanLists.Location = new Point(558, 3);
        gBoxBanLists.Name = "gBoxBanLists";
        gBoxBanLists.Size = new Size(270, 441);
        gBoxBanLists.TabIndex = 8;
        gBoxBanLists.TabStop = false;
        gBoxBanLists.Text = "Ban Lists : r-click for context menu";

        // label3
        label3.AutoSize = true;
        label3.Location = new Point(6, 224);
        label3.Name = "label3";
        label3.Size = new Size(65, 13);
        label3.TabIndex = 3;
        label3.Text = "Banned IPs:";

        // label2
        label2.AutoSize = true;
        label2.Location = new Point(6, 19);
        label2.Name = "label2";
        label2.Size = new Size(115, 13);
        label2.TabIndex = 2;
        label2.Text = "Banned Player Names:";

        // lBoxBanList
        lBoxBanList.FormattingEnabled = true;
        lBoxBanList.Location = new Point(6, 35);
        lBoxBanList.Name = "lBoxBanList";
        lBoxBanList.Size = new Size(258, 186);
        lBoxBanList.TabIndex = 1;

        // lBoxIpBanList
        lBoxIpBanList.FormattingEnabled = true;
        lBoxIpBanList.Location = new Point(6, 243);
        lBoxIpBanList.Name = "lBoxIpBanList";
        lBoxIpBanList.Size = new Size(258, 186);
        lBoxIpBanList.TabIndex = 0;

        // statusTab
        statusTab.BackColor = Color.Gainsboro;
        statusTab.Controls.Add(advertiseLabel);
        statusTab.Controls.Add(advertiseButton);
        statusTab.Controls.Add(refreshStatusButton);
        statusTab.Controls.Add(statusTextBox);
        statusTab.Location = new Point(4, 22);
        statusTab.Name = "statusTab";
        statusTab.Padding = new Padding(3);
        statusTab.Size = new Size(836, 457);
        statusTab.TabIndex = 0;
        statusTab.Text = "Status";

        // advertiseLabel
        advertiseLabel.AutoSize = true;
        advertiseLabel.Location = new Point(215, 11);
        advertiseLabel.Name = "advertiseLabel";
        advertiseLabel.Size = new Size(451, 13);
        advertiseLabel.TabIndex = 8;
        advertiseLabel.Text = "Note: periodic advertisement to Master Server is automatic. Use this only to force an advertise.";

        // advertiseButton
        advertiseButton.Location = new Point(109, 6);
        advertiseButton.Name = "advertiseButton";
        advertiseButton.Size = new Size(100, 23);
        advertiseButton.TabIndex = 7;
        advertiseButton.Text = "Advertise";
        advertiseButton.UseVisualStyleBackColor = true;
        advertiseButton.Click += new EventHandler(advertiseButton_Click);

        // refreshStatusButton
        refreshStatusButton.Location = new Point(3, 6);
        refreshStatusButton.Name = "refreshStatusButton";
        refreshStatusButton.Size = new Size(100, 23);
        refreshStatusButton.TabIndex = 6;
        refreshStatusButton.Text = "Refresh";
        refreshStatusButton.UseVisualStyleBackColor = true;
        refreshStatusButton.Click += new EventHandler(RefreshStatusButton_Click);

        // statusTextBox
        statusTextBox.BackColor = SystemColors.Control;
        statusTextBox.CausesValidation = false;
        statusTextBox.Dock = DockStyle.Bottom;
        statusTextBox.Location = new Point(3, 35);
        statusTextBox.MaxLength = 1024;
        statusTextBox.Multiline = true;
        statusTextBox.Name = "statusTextBox";
        statusTextBox.ReadOnly = true;
        statusTextBox.ScrollBars = ScrollBars.Both;
        statusTextBox.Size = new Size(830, 419);
        statusTextBox.TabIndex = 5;
        statusTextBox.WordWrap = false;

        // playersTab
        playersTab.BackColor = Color.Gainsboro;
        playersTab.Controls.Add(playerStatsButtonLabel);
        playersTab.Controls.Add(playerStatsButton);
        playersTab.Controls.Add(refreshPlayersButton);
        playersTab.Controls.Add(playersTextBox);
        playersTab.Location = new Point(4, 22);
        playersTab.Name = "playersTab";
        playersTab.Padding = new Padding(3);
        playersTab.Size = new Size(836, 457);
        playersTab.TabIndex = 1;
        playersTab.Text = "Players";

        // playerStatsButtonLabel
        playerStatsButtonLabel.AutoSize = true;
        playerStatsButtonLabel.Location = new Point(265, 11);
        playerStatsButtonLabel.Name = "playerStatsButtonLabel";
        playerStatsButtonLabel.Size = new Size(282, 13);
        playerStatsButtonLabel.TabIndex = 7;
        playerStatsButtonLabel.Text = "NOTE: parses all account files, may lag connected players";

        // playerStatsButton
        playerStatsButton.Location = new Point(109, 6);
        playerStatsButton.Name = "playerStatsButton";
        playerStatsButton.Size = new Size(150, 23);
        playerStatsButton.TabIndex = 6;
        playerStatsButton.Text = "Generate Player Stats";
        playerStatsButton.UseVisualStyleBackColor = true;
        playerStatsButton.Click += new EventHandler(playerStatsButton_Click);

        // refreshPlayersButton
        refreshPlayersButton.Location = new Point(3, 6);
        refreshPlayersButton.Name = "refreshPlayersButton";
        refreshPlayersButton.Size = new Size(100, 23);
        refreshPlayersButton.TabIndex = 5;
        refreshPlayersButton.Text = "Refresh";
        refreshPlayersButton.UseVisualStyleBackColor = true;
        refreshPlayersButton.Click += new EventHandler(RefreshPlayersButton_Click);

        // playersTextBox
        playersTextBox.BackColor = SystemColors.Control;
        playersTextBox.CausesValidation = false;
        playersTextBox.Dock = DockStyle.Bottom;
        playersTextBox.Location = new Point(3, 35);
        playersTextBox.MaxLength = 1024;
        playersTextBox.Multiline = true;
        playersTextBox.Name = "playersTextBox";
        playersTextBox.ReadOnly = true;
        playersTextBox.ScrollBars = ScrollBars.Both;
        playersTextBox.Size = new Size(830, 419);
        playersTextBox.TabIndex = 4;

        // NEATTab
        NEATTab.BackColor = Color.Gainsboro;
        NEATTab.Controls.Add(label1);
        NEATTab.Controls.Add(cgNEATStatsButton);
        NEATTab.Controls.Add(refreshNEATButton);
        NEATTab.Controls.Add(cgNeatTextBox);
        NEATTab.Location = new Point(4, 22);
        NEATTab.Name = "NEATTab";
        NEATTab.Padding = new Padding(3);
        NEATTab.Size = new Size(836, 457);
        NEATTab.TabIndex = 4;
        NEATTab.Text = "cgNEAT";

        // label1
        label1.AutoSize = true;
        label1.Location = new Point(265, 11);
        label1.Name = "label1";
        label1.Size = new Size(282, 13);
        label1.TabIndex = 7;
        label1.Text = "NOTE: parses all account files, may lag connected players";

        // cgNEATStatsButton
        cgNEATStatsButton.Location = new Point(109, 6);
        cgNEATStatsButton.Name = "cgNEATStatsButton";
        cgNEATStatsButton.Size = new Size(150, 23);
        cgNEATStatsButton.TabIndex = 6;
        cgNEATStatsButton.Text = "Generate cgNEAT Stats";
        cgNEATStatsButton.UseVisualStyleBackColor = true;
        cgNEATStatsButton.Click += new EventHandler(cgNEATStatsButton_Click);

        // refreshNEATButton
        refreshNEATButton.Location = new Point(3, 6);
        refreshNEATButton.Name = "refreshNEATButton";
        refreshNEATButton.Size = new Size(100, 23);
        refreshNEATButton.TabIndex = 5;
        refreshNEATButton.Text = "Refresh";
        refreshNEATButton.UseVisualStyleBackColor = true;
        refreshNEATButton.Click += new EventHandler(refreshNEATButton_Click);

        // cgNeatTextBox
        cgNeatTextBox.BackColor = SystemColors.Control;
        cgNeatTextBox.CausesValidation = false;
        cgNeatTextBox.Dock = DockStyle.Bottom;
        cgNeatTextBox.Location = new Point(3, 35);
        cgNeatTextBox.MaxLength = 1024;
        cgNeatTextBox.Multiline = true;
        cgNeatTextBox.Name = "cgNeatTextBox";
        cgNeatTextBox.ReadOnly = true;
        cgNeatTextBox.ScrollBars = ScrollBars.Both;
        cgNeatTextBox.Size = new Size(830, 419);
        cgNeatTextBox.TabIndex = 4;

        // helpTab
        helpTab.BackColor = Color.Gainsboro;
        helpTab.Controls.Add(helpTextBox);
        helpTab.Location = new Point(4, 22);
        helpTab.Name = "helpTab";
        helpTab.Padding = new Padding(3);
        helpTab.Size = new Size(836, 457);
        helpTab.TabIndex = 3;
        helpTab.Text = "Help";

        // helpTextBox
        helpTextBox.BackColor = SystemColors.Control;
        helpTextBox.CausesValidation = false;
        helpTextBox.Dock = DockStyle.Bottom;
        helpTextBox.Location = new Point(3, 6);
        helpTextBox.MaxLength = 1024;
        helpTextBox.Multiline = true;
        helpTextBox.Name = "helpTextBox";
        helpTextBox.ReadOnly = true;
        helpTextBox.ScrollBars = ScrollBars.Both;
        helpTextBox.Size = new Size(830, 448);
        helpTextBox.TabIndex = 0;

        // chatLogTab
        chatLogTab.BackColor = Color.Gainsboro;
        chatLogTab.Controls.Add(tBoxChatLog);
        chatLogTab.Controls.Add(buttonClearChatLog);
        chatLogTab.Location = new Point(4, 22);
        chatLogTab.Name = "chatLogTab";
        chatLogTab.Padding = new Padding(3);
        chatLogTab.Size = new Size(836, 457);
        chatLogTab.TabIndex = 7;
        chatLogTab.Text = "Chat Log";

        // tBoxChatLog
        tBoxChatLog.BackColor = SystemColors.Control;
        tBoxChatLog.CausesValidation = false;
        tBoxChatLog.Dock = DockStyle.Bottom;
        tBoxChatLog.Location = new Point(3, 35);
        tBoxChatLog.MaxLength = 1024;
        tBoxChatLog.Multiline = true;
        tBoxChatLog.Name = "tBoxChatLog";
        tBoxChatLog.ReadOnly = true;
        tBoxChatLog.ScrollBars = ScrollBars.Both;
        tBoxChatLog.Size = new Size(830, 419);
        tBoxChatLog.TabIndex = 5;

        // buttonClearChatLog
        buttonClearChatLog.Location = new Point(3, 6);
        buttonClearChatLog.Name = "buttonClearChatLog";
        buttonClearChatLog.Size = new Size(100, 23);
        buttonClearChatLog.TabIndex = 4;
        buttonClearChatLog.Text = "Clear";
        buttonClearChatLog.UseVisualStyleBackColor = true;
        buttonClearChatLog.Click += new EventHandler(buttonClearChatLog_Click);

        // connectionLogTab
        connectionLogTab.BackColor = Color.Gainsboro;
        connectionLogTab.Controls.Add(tBoxConnectionLog);
        connectionLogTab.Controls.Add(buttonClearConnectionLog);
        connectionLogTab.Location = new Point(4, 22);
        connectionLogTab.Name = "connectionLogTab";
        connectionLogTab.Padding = new Padding(3);
        connectionLogTab.Size = new Size(836, 457);
        connectionLogTab.TabIndex = 6;
        connectionLogTab.Text = "Connection Log";

        // tBoxConnectionLog
        tBoxConnectionLog.BackColor = SystemColors.Control;
        tBoxConnectionLog.CausesValidation = false;
        tBoxConnectionLog.Dock = DockStyle.Bottom;
        tBoxConnectionLog.Location = new Point(3, 35);
        tBoxConnectionLog.MaxLength = 1024;
        tBoxConnectionLog.Multiline = true;
        tBoxConnectionLog.Name = "tBoxConnectionLog";
        tBoxConnectionLog.ReadOnly = true;
        tBoxConnectionLog.ScrollBars = ScrollBars.Both;
        tBoxConnectionLog.Size = new Size(830, 419);
        tBoxConnectionLog.TabIndex = 5;

        // buttonClearConnectionLog
        buttonClearConnectionLog.Location = new Point(3, 6);
        buttonClearConnectionLog.Name = "buttonClearConnectionLog";
        buttonClearConnectionLog.Size = new Size(100, 23);
        buttonClearConnectionLog.TabIndex = 4;
        buttonClearConnectionLog.Text = "Clear";
        buttonClearConnectionLog.UseVisualStyleBackColor = true;
        buttonClearConnectionLog.Click += new EventHandler(buttonClearConnectionLog_Click);

        // errorLogTab
        errorLogTab.BackColor = Color.Gainsboro;
        errorLogTab.Controls.Add(tBoxErrorLog);
        errorLogTab.Controls.Add(buttonClearErrorLog);
        errorLogTab.Location = new Point(4, 22);
        errorLogTab.Name = "errorLogTab";
        errorLogTab.Size = new Size(836, 457);
        errorLogTab.TabIndex = 8;
        errorLogTab.Text = "Error Log";

        // tBoxErrorLog
        tBoxErrorLog.BackColor = SystemColors.Control;
        tBoxErrorLog.CausesValidation = false;
        tBoxErrorLog.Location = new Point(3, 35);
        tBoxErrorLog.MaxLength = 1024;
        tBoxErrorLog.Multiline = true;
        tBoxErrorLog.Name = "tBoxErrorLog";
        tBoxErrorLog.ReadOnly = true;
        tBoxErrorLog.ScrollBars = ScrollBars.Both;
        tBoxErrorLog.Size = new Size(830, 419);
        tBoxErrorLog.TabIndex = 5;

        // buttonClearErrorLog
        buttonClearErrorLog.Location = new Point(3, 6);
        buttonClearErrorLog.Name = "buttonClearErrorLog";
        buttonClearErrorLog.Size = new Size(100, 23);
        buttonClearErrorLog.TabIndex = 4;
        buttonClearErrorLog.Text = "Clear";
        buttonClearErrorLog.UseVisualStyleBackColor = true;
        buttonClearErrorLog.Click += new EventHandler(buttonClearErrorLog_Click);

        // eventLogTab
        eventLogTab.BackColor = Color.Gainsboro;
        eventLogTab.Controls.Add(tboxEventLog);
        eventLogTab.Controls.Add(buttonClearEventLog);
        eventLogTab.Location = new Point(4, 22);
        eventLogTab.Name = "eventLogTab";
        eventLogTab.Padding = new Padding(3);
        eventLogTab.Size = new Size(836, 457);
        eventLogTab.TabIndex = 2;
        eventLogTab.Text = "Event Log";

        // tboxEventLog
        tboxEventLog.BackColor = SystemColors.Control;
        tboxEventLog.CausesValidation = false;
        tboxEventLog.Dock = DockStyle.Bottom;
        tboxEventLog.Location = new Point(3, 35);
        tboxEventLog.MaxLength = 1024;
        tboxEventLog.Multiline = true;
        tboxEventLog.Name = "tboxEventLog";
        tboxEventLog.ReadOnly = true;
        tboxEventLog.ScrollBars = ScrollBars.Both;
        tboxEventLog.Size = new Size(830, 419);
        tboxEventLog.TabIndex = 3;

        // buttonClearEventLog
        buttonClearEventLog.Location = new Point(3, 6);
        buttonClearEventLog.Name = "buttonClearEventLog";
        buttonClearEventLog.Size = new Size(100, 23);
        buttonClearEventLog.TabIndex = 2;
        buttonClearEventLog.Text = "Clear";
        buttonClearEventLog.UseVisualStyleBackColor = true;
        buttonClearEventLog.Click += new EventHandler(buttonClearEventLog_Click);

        // commandTextBox
        commandTextBox.CausesValidation = false;
        commandTextBox.Location = new Point(12, 12);
        commandTextBox.MaxLength = 256;
        commandTextBox.Name = "commandTextBox";
        commandTextBox.Size = new Size(350, 20);
        commandTextBox.TabIndex = 6;

        // commandSendButton
        commandSendButton.Location = new Point(368, 10);
        commandSendButton.Name = "commandSendButton";
        commandSendButton.Size = new Size(150, 23);
        commandSendButton.TabIndex = 7;
        commandSendButton.Text = "Send Console Cmd.";
        commandSendButton.UseVisualStyleBackColor = true;
        commandSendButton.Click += new EventHandler(CommandSendButton_Click);

        // commandResultLabel
        commandResultLabel.AutoSize = true;
        commandResultLabel.CausesValidation = false;
        commandResultLabel.Location = new Point(524, 15);
        commandResultLabel.MaximumSize = new Size(220, 0); // no height cap: a font taller than 13 pixels is clipped away
        commandResultLabel.MinimumSize = new Size(220, 13);
        commandResultLabel.Name = "commandResultLabel";
        commandResultLabel.Size = new Size(220, 13);
        commandResultLabel.TabIndex = 8;
        commandResultLabel.Text = "waiting for command";
        commandResultLabel.TextAlign = ContentAlignment.MiddleLeft;

        // MainForm
        this.AutoScaleMode = AutoScaleMode.None;
        this.ClientSize = new Size(844, 522);
        this.Controls.Add(commandResultLabel);
        this.Controls.Add(commandSendButton);
        this.Controls.Add(tabControl);
        this.Controls.Add(commandTextBox);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.Icon = (Icon)resources.GetObject("$this.Icon");
        this.MaximizeBox = false;
        this.MinimumSize = new Size(850, 550);
        this.Name = "MainForm";
        this.SizeGripStyle = SizeGripStyle.Hide;
        this.Text = "Galactic Arms Race Game Server 1.258";
        this.FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
        tabControl.ResumeLayout(false);
        mainTab.ResumeLayout(false);
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        groupBox3.ResumeLayout(false);
        gBoxReserveList.ResumeLayout(false);
        gBoxBanLists.ResumeLayout(false);
        gBoxBanLists.PerformLayout();
        statusTab.ResumeLayout(false);
        statusTab.PerformLayout();
        playersTab.ResumeLayout(false);
        playersTab.PerformLayout();
        NEATTab.ResumeLayout(false);
        NEATTab.PerformLayout();
        helpTab.ResumeLayout(false);
        helpTab.PerformLayout();
        chatLogTab.ResumeLayout(false);
        chatLogTab.PerformLayout();
        connectionLogTab.ResumeLayout(false);
        connectionLogTab.PerformLayout();
        errorLogTab.ResumeLayout(false);
        errorLogTab.PerformLayout();
        eventLogTab.ResumeLayout(false);
        eventLogTab.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
