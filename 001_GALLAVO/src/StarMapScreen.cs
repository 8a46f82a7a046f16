/*
 * Builds and draws a rotating map of game zones as a graph, where each link is colored by the
 * player's rank against the required rank of the zone it leads to. Initialize creates the back and
 * pause buttons, resets zoom and pan, loads the marker texture once, and then adds 28 nodes in a
 * fixed order, because RankedConnectionMap refers to nodes by the index their AddNode call gave
 * them. Update advances the rotation angle and a pulsing marker scale, and the zoom and scroll
 * methods move the camera distance and pan within limits. Draw places the graph a set distance
 * from the static camera toward the world origin, shifts it by the pan, and draws it with the
 * current zone marked.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class StarMapScreen
{
    static UiContainer uiContainer;

    public static Graph starMap;
    /// <summary>
    /// ZoomIn and ZoomOut move this in steps of 250 within 4000 to 15000, so from the starting
    /// 10000 there are 24 steps in and 20 steps out.
    /// </summary>
    static float mapDistFromCamera = 10000;
    static readonly float minMapDistFromCamera = 4000;
    static readonly float maxMapDistFromCamera = 15000;
    /// <summary>
    /// Limits the pan on the X and Z axes to plus or minus this value.
    /// </summary>
    static readonly float maxScrollOffset = 25000;
    static Vector2 systemRadarPos;
    /// <summary>
    /// Radians added per unit of Globals.timeElapsed, so a full turn takes about 2π / 0.00005 ≈
    /// 125,664 units.
    /// </summary>
    static float rotationRate = 0.000050f;
    static bool rotate = true;

    static Vector2 origin = Vector2.Zero;

    /// <summary>
    /// ResetPlayersInZonesList sets every entry back to zero.
    /// </summary>
    public static int[] playersInZonesList = new int[26];

    static BasicEffect basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);

    static Vector3 scrollOffset;
    /// <summary>
    /// Recomputed on every draw from the camera, the zoom distance and scrollOffset.
    /// </summary>
    static Vector3 drawOffset;

    static float rotation = 0;
    static Texture2D texture;

    /// <summary>
    /// Grows over time and wraps back to 0.5 once it passes 4, which makes the current-zone marker
    /// pulse.
    /// </summary>
    static float currentZoneMarkerScale;

    public static void Initialize()
    {
        uiContainer = new UiContainer();

        uiContainer.AddButton(new Button(16, 18, 1, "button-back", "", new ClickEvent(PressBackButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP));
        uiContainer.AddButton(new Button(16, 138, 1, "button-pause", "Pause galaxy rotation.", new ClickEvent(ToggleRotation), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP));

        mapDistFromCamera = 10000;
        scrollOffset = Vector3.Zero;
        drawOffset = Vector3.Zero;

        currentZoneMarkerScale = 2;
        // Loads the texture only on the first Initialize call, and the pivot is set to its centre
        // with integer division, so a width of 9 gives an X of 4.
        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-02");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        // The graph is rebuilt on each Initialize, so link colors reflect the player's rank at the
        // time of the call.
        starMap = new Graph();

        // cyg
        starMap.AddNode(new Vector3(1000, 0, 6000), Color.Blue, "Cygnus Alpha (1-5)");
        starMap.AddNode(new Vector3(-1000, 0, 5000), Color.Blue, "Cygnus Beta (5-10)");
        starMap.AddNode(new Vector3(0, 0, 4000), Color.Blue, "Cygnus Gamma (10-20)");
        starMap.AddNode(new Vector3(1500, 0, 3000), Color.Blue, "Cygnus Epsilon (20-30)");
        starMap.AddNode(new Vector3(2000, 0, 2000), Color.Blue, "Cygnus Zeta (30-40)");


        // ZONE A CONNECTION
        RankedConnectionMap(0, 1);
        RankedConnectionMap(1, 2);
        RankedConnectionMap(2, 3);
        RankedConnectionMap(3, 4);

        starMap.AddNode(new Vector3(5000, 0, 2000), Color.Goldenrod, "Volantis Alpha (850-1000)");
        starMap.AddNode(new Vector3(4500, 0, 0), Color.Goldenrod, "Volantis Beta (700-850)");
        starMap.AddNode(new Vector3(3500, 0, -1500), Color.Goldenrod, "Volantis Gamma (500-700)");
        starMap.AddNode(new Vector3(2500, 0, -1000), Color.Goldenrod, "Volantis Epsilon (250-500)");
        starMap.AddNode(new Vector3(1500, 0, 0), Color.Goldenrod, "Volantis Zeta (100-250)");

        // ZONE B CONNECTION
        RankedConnectionMap(6, 5);
        RankedConnectionMap(7, 6);
        RankedConnectionMap(8, 7);
        RankedConnectionMap(9, 8);

        starMap.AddNode(new Vector3(6000, 0, -5000), Color.Green, "Corvus Alpha (850-1000)");
        starMap.AddNode(new Vector3(3500, 0, -6000), Color.Green, "Corvus Beta (700-850)");
        starMap.AddNode(new Vector3(1500, 0, -4600), Color.Green, "Corvus Gamma (500-700)");
        starMap.AddNode(new Vector3(500, 0, -3500), Color.Green, "Corvus Epsilon (250-500)");
        starMap.AddNode(new Vector3(0, 0, -2000), Color.Green, "Corvus Zeta (100-250)");

        // ZONE C CONNECTION

        RankedConnectionMap(11, 10);
        RankedConnectionMap(12, 11);
        RankedConnectionMap(13, 12);
        RankedConnectionMap(14, 13);

        starMap.AddNode(new Vector3(-1000, 0, -800), Color.Yellow, "Hydrus Alpha (100-150 PVP)");
        starMap.AddNode(new Vector3(1000, 0, -1000), Color.Yellow, "Hydrus Beta (50-100 PVP)");
        starMap.AddNode(new Vector3(-2000, 0, 0), Color.Yellow, "Hydrus Gamma (150-200 PVP)");
        starMap.AddNode(new Vector3(1000, 0, 1000), Color.Yellow, "Hydrus Epsilon (40-60 PVP)");
        starMap.AddNode(new Vector3(-1000, 0, 1500), Color.Yellow, "Hydrus Zeta (50-100 PVP)");

        // Hydrus nodes have indices 15 to 19 in the order added: Alpha 15, Beta 16, Gamma 17,
        // Epsilon 18 and Zeta 19.
        RankedConnectionMap(16, 15);
        RankedConnectionMap(18, 16);
        RankedConnectionMap(18, 19);
        RankedConnectionMap(15, 17);
        RankedConnectionMap(19, 17);

        starMap.AddNode(new Vector3(-3000, 0, 2000), Color.Red, "Serpens Zeta(200-250 PVP)");
        starMap.AddNode(new Vector3(-4000, 0, 3000), Color.Red, "Serpens Epsilon(250-300 PVP)");
        starMap.AddNode(new Vector3(-5000, 0, 2000), Color.Red, "Serpens Gamma(300-500 PVP)");
        starMap.AddNode(new Vector3(-6000, 0, 1000), Color.Red, "Serpens Beta(500-750 PVP)");
        starMap.AddNode(new Vector3(-7000, 0, -1000), Color.Red, "Serpens Alpha(750-1000 PVP)");

        // inner zones
        RankedConnectionMap(20, 21);
        RankedConnectionMap(21, 22);
        RankedConnectionMap(22, 23);
        RankedConnectionMap(23, 24);
        // Cross links join the separate chains, for example Cygnus Zeta (4) to Hydrus Epsilon (18)
        // and on to Volantis Zeta (9).
        RankedConnectionMap(4, 18);
        RankedConnectionMap(18, 9);
        RankedConnectionMap(16, 14);
        RankedConnectionMap(17, 20);
        RankedConnectionMap(0, 5);
        RankedConnectionMap(10, 5);

        // ZONE D CONNECTION
        starMap.AddNode(new Vector3(8000, 0, 1500), Color.Yellow, "The Arena (PVP)");
        RankedConnectionMap(0, 25);
        RankedConnectionMap(5, 25);
        RankedConnectionMap(10, 25);


        starMap.AddNode(new Vector3(-3000, 0, -5000), Color.Yellow, "Delta Draconis (750-1000 PVP)");
        RankedConnectionMap(24, 26);

        starMap.AddNode(new Vector3(-6000, 0, -8000), Color.Yellow, "Zeta Draconis (750-1000 PVP)");
        RankedConnectionMap(24, 27);

        // Runs after all nodes exist, so every node description starts out empty.
        ResetPlayersInZonesList();

        // Places the radar at half the width and 35% of the height, so a 1280x720 back buffer
        // gives (640, 252).
        systemRadarPos.X = Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.50f;
        systemRadarPos.Y = Globals.graphicsDevMgr.PreferredBackBufferHeight * 0.35f;
    }

    static void PressBackButton()
    {
        HUD.hudMenu = HUDMenu.NONE;
        SoundManager.UIMenuHide();
    }

    public static void ResetPlayersInZonesList()
    {
        for (int index = 0; index < playersInZonesList.Length; index++)
        {
            playersInZonesList[index] = 0;
        }

        foreach (GraphNode node in starMap.nodes)
        {
            node.description = "";
        }
    }

    public static void ToggleRotation()
    {
        rotate = !rotate;
    }

    public static void Update()
    {
        uiContainer.Update();

        if (rotate)
        {
            rotation += Globals.timeElapsed * rotationRate;
            // The modulo keeps the angle within one turn, so the float does not grow without
            // limit.
            rotation %= (float)Math.PI * 2;
        }
        // The pulse keeps running even while rotation is paused, and going from 0.5 to 4 takes 3.5
        // / 0.0025 = 1400 units of elapsed time.
        currentZoneMarkerScale += Globals.timeElapsed * 0.0025f;

        if (currentZoneMarkerScale > 4)
        {
            currentZoneMarkerScale = 0.50f;
        }
    }

    /// <summary>
    /// The color depends only on the destination node's required rank: with rank 3, a requirement
    /// of 3 or less gives a plain link, 4 gives gold and 5 or more gives red.
    /// </summary>
    public static void RankedConnectionMap(int from, int to)
    {
        if (Globals.player.rank.currentRank >= ZoneManager.RequiredRank(to))
        {
            starMap.AddConnection(from, to, 0);
        }
        else if (Globals.player.rank.currentRank + 1 == ZoneManager.RequiredRank(to))
        {
            starMap.AddConnectionColored(from, to, 0, "connection", Color.Gold);
        }
        else
        {
            starMap.AddConnectionColored(from, to, 0, "connection", Color.Red);
        }
    }

    public static void ZoomIn()
    {
        mapDistFromCamera -= 250;

        if (mapDistFromCamera < minMapDistFromCamera)
        {
            mapDistFromCamera = minMapDistFromCamera;
        }
    }

    public static void ZoomOut()
    {
        mapDistFromCamera += 250;

        if (mapDistFromCamera > maxMapDistFromCamera)
        {
            mapDistFromCamera = maxMapDistFromCamera;
        }
    }
    /// <summary>
    /// ScrollUp and ScrollDown both add the scaled change, so the sign of mouseChange sets the
    /// direction; each clamps only at its own edge, and a change of 50 moves 500 units.
    /// </summary>
    public static void ScrollUp(float mouseChange)
    {
        scrollOffset.Z += mouseChange * 10f;

        if (scrollOffset.Z > maxScrollOffset)
            scrollOffset.Z = maxScrollOffset;
    }
    public static void ScrollDown(float mouseChange)
    {
        scrollOffset.Z += mouseChange * 10f;

        if (scrollOffset.Z < -maxScrollOffset)
            scrollOffset.Z = -maxScrollOffset;
    }
    /// <summary>
    /// As with the vertical pair, only the clamped edge differs from ScrollRight.
    /// </summary>
    public static void ScrollLeft(float mouseChange)
    {
        scrollOffset.X += mouseChange * 10f;

        if (scrollOffset.X < -maxScrollOffset)
            scrollOffset.X = -maxScrollOffset;
    }
    public static void ScrollRight(float mouseChange)
    {
        scrollOffset.X += mouseChange * 10f;

        if (scrollOffset.X > maxScrollOffset)
            scrollOffset.X = maxScrollOffset;
    }

    public static void Draw()
    {
        // The buttons are drawn before the map.
        uiContainer.Draw();

        DrawGalaxyMap();
    }
    static void DrawGalaxyMap()
    {
        // With the camera at (0, 20000, 0) and a distance of 10000, the normalized direction is
        // (0, -1, 0) and drawOffset becomes (0, 10000, 0) before the pan is added.
        Vector3 towardsCenter = Vector3.Zero - Globals.staticCamera.position;

        towardsCenter.Normalize();

        towardsCenter *= mapDistFromCamera;
        drawOffset = Globals.staticCamera.position + towardsCenter;
        drawOffset += scrollOffset;

        // The current zone's id and the pulsing scale tell the graph which node to mark and how
        // large to draw the marker.
        starMap.DrawWithDescription(drawOffset, rotation, ZoneManager.currentZone.zoneID, currentZoneMarkerScale);
    }
}
