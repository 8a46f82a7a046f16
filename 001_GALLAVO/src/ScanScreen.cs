/*
 * Shows a text readout and a 3D portrait of a scanned object in a fixed panel. Scan records the
 * currently selected object together with the HUD menu that was open at that moment. Update keeps
 * the text current and drops the scan when the selection changes or the object moves beyond
 * scanRange from the player. Dropping the scan returns the HUD to the radar menu or to none.
 * Initialize must run before Scan, and Scan must run before Draw, because Draw uses scannedObject.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

static class ScanScreen
{
    static readonly float scanRange = 100000;
    static UiContainer uiContainer;
    static BitMap bitMapBackGround;
    static Microsoft.Xna.Framework.Graphics.Viewport viewPort;
    static StringBox sBoxStats;
    static GameObject scannedObject;
    static HUDMenu lastHudMenu;

    public static void Initialize()
    {
        uiContainer = new UiContainer();

        bitMapBackGround = uiContainer.AddBitMap(new BitMap(400f, 600f, 2f, "button-radar", UiAlignment.RIGHT_BOTTOM));
        sBoxStats = uiContainer.AddStringBox(new StringBox(380f, 580f, "Target:", UIManager.dialogueTextColor, FontMgr.font10, UiAlignment.RIGHT_BOTTOM, false, false, 0, 0f));

        // A 380-pixel square inset 10 pixels from the background's top-left corner, scaled by
        // uiScale, so the background must already be positioned.
        viewPort = new Viewport();
        viewPort.Width = (int)(380f * UIManager.uiScale);
        viewPort.Height = (int)(380f * UIManager.uiScale);
        viewPort.X = (int)(bitMapBackGround.position.X + 10f * UIManager.uiScale);
        viewPort.Y = (int)(bitMapBackGround.position.Y + 10f * UIManager.uiScale);
    }

    public static void Scan()
    {
        scannedObject = Globals.selectedObject;
        lastHudMenu = HUD.hudMenu;

        sBoxStats.SetText(scannedObject.ToString());
    }

    public static void Update()
    {
        // This is a reference comparison, so selecting any other object, even an equal one, ends
        // the scan.
        if (scannedObject == Globals.selectedObject)
        {
            float distance = Vector3.Distance(scannedObject.position, Globals.player.position);
            // With a range of 100000, a target at distance 100001 is dropped and its text is not
            // refreshed again.
            if (distance > scanRange)
            {
                DropScan();
                return;
            }
            sBoxStats.SetText(scannedObject.ToString());
        }
        else
        {
            DropScan();
        }
    }

    static void DropScan()
    {
        // Only the radar menu is restored; any other earlier menu falls back to none.
        if (lastHudMenu == HUDMenu.SYSTEM_RADAR)
        {
            HUD.hudMenu = HUDMenu.SYSTEM_RADAR;
        }
        else
        {
            HUD.hudMenu = HUDMenu.NONE;
        }
    }

    public static void Draw()
    {
        // CAPTURE ORIGINAL VIEWPORT
        Viewport originalViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        // Opaque blending and default depth testing are set for the 3D portrait.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        scannedObject.DrawPortrait(ScanScreen.viewPort);
        // Restores the viewport captured above so the UI draws over the full screen, whatever
        // viewport the portrait left set.
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = originalViewport;

        uiContainer.Draw();
    }
}
