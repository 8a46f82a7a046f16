/*
 * Draws a top-down map of the world as sprite blips placed around a screen anchor, either as a
 * small corner radar or as a larger one with a bigger toggle button. Initialize must run first: it
 * works out the anchor positions from the back-buffer size and UI scale, creates the button and
 * loads the blip textures. Update advances the shared pulsing scale that several blip kinds use.
 * Each draw call opens and ends its own sprite batches, so callers must not already be inside a
 * Begin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

static class Radar
{
    /// <summary>
    /// Set from the cross texture only and reused for every blip texture, so all blips centre and
    /// rotate about that point.
    /// </summary>
    static Vector2 blipOrigin = Vector2.Zero;
    /// <summary>
    /// Screen pixels per world unit before the view scale. A station at X = 50000 lands 50000 *
    /// 0.000064 = 3.2, truncated to 3 pixels right of the anchor at scale 1, or 6.4 truncated to 6
    /// at scale 2.
    /// </summary>
    static float radarUnit = 0.000064f;
    static Button radarButton;
    public static Vector2 positionSmall, positionBig, buttonPositionBig;
    /// <summary>
    /// Pulse size shared by every pulsing blip, advanced in Update.
    /// </summary>
    static float blipScale = 1f;

    static Texture2D blipCrossTexture, blipSquareTexture, blipPlayerTexture, blipDiamondTexture;

    static Color npcBlipColor = Color.Blue;
    static Color alienBlipColor = Color.Red;
    static Color pirateBlipColor = Color.Red;
    static Color geonoidBlipColor = Color.Red;
    static Color enemyStationBlipColor = Color.Red;
    static Color spaceBlobBlipColor = Color.LimeGreen;
    static Color otherPlayerBlipColor = Color.DarkOrange;
    static Color vortexBlipColor = Color.Orange;
    static Color stationBlipColor = Color.Goldenrod;
    static Color playerBlipColor = Color.GhostWhite;
    static Color jumpGateBlipColor = Color.GhostWhite;


    public static void Initialize()
    {
        // The anchors are measured back from the bottom-right corner of the back buffer, scaled by
        // uiScale and truncated to whole pixels. With a 1920-wide buffer and uiScale 1, the small
        // radar centres at X = 1820 and the big one at X = 1720.
        positionSmall.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth - 100f * UIManager.uiScale);
        positionSmall.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - 100f * UIManager.uiScale);

        positionBig.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth - 200f * UIManager.uiScale);
        positionBig.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - 400f * UIManager.uiScale);

        buttonPositionBig.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth - 400 * UIManager.uiScale);
        buttonPositionBig.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - 600 * UIManager.uiScale);

        // One button instance serves both views; DrawBig passes its own position and scale for it.
        radarButton = new Button(200f, 200f, 1f, "button-radar", "Show/hide local system radar.", new ClickEvent(HUD.PressRadarButton), new ClickEvent(SoundManager.UIError), UiAlignment.RIGHT_BOTTOM, false);

        blipCrossTexture = TextureMgr.GetTextureByName("ui-radar-blip-cross");
        blipSquareTexture = TextureMgr.GetTextureByName("ui-radar-blip-square");
        blipPlayerTexture = TextureMgr.GetTextureByName("ui-radar-blip-player");
        blipDiamondTexture = TextureMgr.GetTextureByName("ui-radar-blip-diamond");
        
        // Integer division, so odd texture sizes drop the half pixel.
        blipOrigin.X = blipCrossTexture.Width / 2;
        blipOrigin.Y = blipCrossTexture.Height / 2;
    }

    public static void Update()
    {
        // The scale grows by 0.001 per elapsed time unit and wraps at 1.75. For example, 1.74 plus
        // 16 units gives 1.756, which wraps to 0.006, so pulsing blips grow and then snap back to
        // almost nothing.
        blipScale += Globals.timeElapsed * 0.001f;
        blipScale %= 1.75f;

        // The button must be updated every frame to respond to input, whichever radar size is
        // shown.
        radarButton.Update();
    }

    /// <summary>
    /// Unrotated blip at its texture's natural size.
    /// </summary>
    static void DrawBlip(Texture2D blipTexture, Vector2 blipPosition, Color blipColor)
    {
        Globals.spriteBatch.Draw(blipTexture, blipPosition, null, blipColor, 0, blipOrigin, 1, SpriteEffects.None, 0);
    }

    static void DrawBlip(Texture2D blipTexture, Vector2 blipPosition, Color blipColor, float yaw, float scale)
    {
        Globals.spriteBatch.Draw(blipTexture, blipPosition, null, blipColor, yaw, blipOrigin, scale, SpriteEffects.None, 0);
    }

    public static void DrawSmall()
    {
        // The button batch has to be ended before Draw runs, because Draw calls Begin again and a
        // SpriteBatch cannot be begun twice.
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

        radarButton.Draw();

        Globals.spriteBatch.End();

        Draw(positionSmall, 1f);
    }

    public static void DrawBig()
    {
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

        // Places the button at the big-radar position at double scale.
        radarButton.Draw(buttonPositionBig, 2f);
        
        Globals.spriteBatch.End();

        // Scale 2 doubles the blips' distances from the anchor, but blip sizes stay fixed per
        // kind.
        Draw(positionBig, 2f);
    }

    /// <summary>
    /// centerPosition is where the world origin appears on screen. World X maps to screen X and
    /// world Z maps to screen Y, while world height is ignored. Objects whose active flag is false
    /// are skipped.
    /// </summary>
    public static void Draw(Vector2 centerPosition, float scale)
    {
        Vector2 position;

        // Additive blending makes overlapping blips add their colours and brighten.
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

        foreach (Station station in Globals.stationList)
        {
            if (!station.active) continue;

            // Each offset is truncated to an int before it is added to the anchor, so blips snap
            // to whole pixels.
            position.X = centerPosition.X + (int)(station.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(station.position.Z * radarUnit * scale);
            DrawBlip(blipSquareTexture, position, stationBlipColor, 0f, 1.5f);
            
        }

        // Alien and pirate stations share the enemy station colour and square shape, so they look
        // the same on the radar.
        foreach (AlienStation alienStation in Globals.alienStationList)
        {
            if (!alienStation.active) continue;

            position.X = centerPosition.X + (int)(alienStation.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(alienStation.position.Z * radarUnit * scale);
            DrawBlip(blipSquareTexture, position, enemyStationBlipColor, 0f, 1.5f);

        }

        foreach (PirateStation pirateStation in Globals.pirateStationList)
        {
            if (!pirateStation.active) continue;

            position.X = centerPosition.X + (int)(pirateStation.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(pirateStation.position.Z * radarUnit * scale);
            DrawBlip(blipSquareTexture, position, enemyStationBlipColor, 0f, 1.5f);
        }

        foreach (NPCShip npcShip in Globals.npcShipList)
        {
            if (!npcShip.active)
                continue;

            position.X = centerPosition.X + (int)(npcShip.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(npcShip.position.Z * radarUnit * scale);
            // NPC ships are drawn as fixed-size, unrotated diamonds.
            DrawBlip(blipDiamondTexture, position, npcBlipColor);
        }


        foreach (AlienShip alienShip in Globals.alienShipList)
        {
            if (!alienShip.active) continue;

            position.X = centerPosition.X + (int)(alienShip.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(alienShip.position.Z * radarUnit * scale);
            DrawBlip(blipDiamondTexture, position, alienBlipColor);
        }

        foreach (Geonoid geonoid in Globals.geonoidList)
        {
            if (!geonoid.active) continue;

            position.X = centerPosition.X + (int)(geonoid.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(geonoid.position.Z * radarUnit * scale);
            // Geonoids use the pirate colour.
            DrawBlip(blipDiamondTexture, position, pirateBlipColor);
        }


        foreach (AlienSuperElite space in Globals.alienSuperEliteList)
        {
            if (!space.active) continue;

            position.X = centerPosition.X + (int)(space.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(space.position.Z * radarUnit * scale);
            // Drawn with the space-blob colour and the pulsing scale.
            DrawBlip(blipDiamondTexture, position, spaceBlobBlipColor, 0f, blipScale);
        }

        foreach (PirateShip pirateShip in Globals.pirateShipList)
        {
            if (!pirateShip.active) continue;

            position.X = centerPosition.X + (int)(pirateShip.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(pirateShip.position.Z * radarUnit * scale);
            DrawBlip(blipDiamondTexture, position, pirateBlipColor);
        }

        foreach (JumpGate jumpGate in Globals.jumpGateList)
        {
            if (!jumpGate.active) continue;

            position.X = centerPosition.X + (int)(jumpGate.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(jumpGate.position.Z * radarUnit * scale);
            // Jump gates pulse as squares instead of keeping the fixed 1.5 station size.
            DrawBlip(blipSquareTexture, position, jumpGateBlipColor, 0f, blipScale);
        }

        foreach (SpaceBlob spaceBlob in Globals.spaceBlobList)
        {
            if (!spaceBlob.active) continue;

            position.X = centerPosition.X + (int)(spaceBlob.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(spaceBlob.position.Z * radarUnit * scale);
            DrawBlip(blipDiamondTexture, position, spaceBlobBlipColor, 0f, blipScale);
        }

        foreach (Vortex vortex in Globals.vortexList)
        {
            if (!vortex.active) continue;

            position.X = centerPosition.X + (int)(vortex.position.X * radarUnit * scale);
            position.Y = centerPosition.Y + (int)(vortex.position.Z * radarUnit * scale);
            DrawBlip(blipDiamondTexture, position, vortexBlipColor, 0f, blipScale);
        }

        // Other players are shown only in the multiplayer space state. Each one is rotated by its
        // negated current yaw.
        if (StateManager.gameState == State.inSpaceMP)
        {
            foreach (OtherPlayer play in Globals.otherPlayerList)
            {
                if (!play.active)
                {
                    continue;
                }

                position.X = centerPosition.X + (int)(play.position.X * radarUnit * scale);
                position.Y = centerPosition.Y + (int)(play.position.Z * radarUnit * scale);
                DrawBlip(blipPlayerTexture, position, otherPlayerBlipColor, -play.currentYaw, 1.5f);
            }
        }

        // Player blip
        position.X = centerPosition.X + (int)(Globals.player.position.X * radarUnit * scale);
        position.Y = centerPosition.Y + (int)(Globals.player.position.Z * radarUnit * scale);
        // The local player is drawn without an active check, using the negated yaw as rotation and
        // the largest fixed scale.
        DrawBlip(blipPlayerTexture, position, playerBlipColor, -Globals.player.yaw, 2f);


        // Ending the batch flushes every queued blip, so nothing is drawn before this point.
        Globals.spriteBatch.End();
    }    
}
