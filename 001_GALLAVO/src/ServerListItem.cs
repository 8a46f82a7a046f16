/*
 * One row of a multiplayer server list. It keeps the server's name, address, player count, slot
 * count and version, and it builds a UI container with a connect button and three text boxes.
 * SetPosition lays the row out, Update and Draw forward to the container, and a click on the
 * button passes the address and name to MpMenuScreen.ConnectToServer.
 */
using Microsoft.Xna.Framework;

public class ServerListItem {
    public string name;
    public string ip;
    public string players;
    public string slots;
    public string version;

    private StringBox sBoxName;
    private StringBox sBoxPlayers;
    private StringBox sBoxVersion;
    private Button buttonConnect;
    private UiContainer uiContainer;
    private Vector2 position;

    // Constructor -----------
    public ServerListItem(string name, string ip, string players, string slots, string version) {
        this.name = name;
        this.ip = ip;
        this.players = players;
        this.slots = slots;
        this.version = version;

        position.X = 0;
        position.Y = 0;

        // Every control is created at (0, 0); the row is only laid out once SetPosition is called.
        InitUiContainer();
    }

    // Helper Methods --------
    private void InitUiContainer() {
        uiContainer = new UiContainer();
        
        buttonConnect = uiContainer.AddButton(
            new Button(position.X, position.Y, 1, "button-connect", null, new ClickEvent(ConnectToServer), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));

        sBoxName = uiContainer.AddStringBox(
            new StringBox(position.X, position.Y, name, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 30, 0));
        // The text is built once here: players "3" and slots "8" show as "3/8", and later changes
        // to players or slots are not displayed.
        sBoxPlayers = uiContainer.AddStringBox(
            new StringBox(position.X, position.Y, players + "/" + slots, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 5, 0));
        sBoxVersion = uiContainer.AddStringBox(
            new StringBox(position.X, position.Y, version, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 5, 0));
    }


    // Public Methods ---------
    public void SetPosition(float px, float py) {
        position.X = px;
        position.Y = py;

        buttonConnect.SetPositionScaled(px, py);
        
        // The offsets are fixed and measured from px: the name at 130, the players at 600 and the
        // version at 720.
        sBoxName.SetPositionScaled(px + 130, py);
        sBoxPlayers.SetPositionScaled(px + 600, py);
        sBoxVersion.SetPositionScaled(px + 720, py);
    }

    public void Update() {
        uiContainer.Update();
    }

    public void Draw() {
        uiContainer.Draw();
    }

    private void ConnectToServer() {
        // ip and name are read at click time, so changes to those fields after construction do
        // reach the connection.
        MpMenuScreen.ConnectToServer(ip, name);
    }
}
