/*
 * Holds a five-line centered message for the death and defense-mode result screens. Initialize
 * allocates the lines and fixes their anchor points, and each UpdateText method overwrites all
 * five lines, so each call replaces the whole message. The game state and the caller decide which
 * text method runs. Draw centers every line on its anchor in one sprite batch, and Update slowly
 * turns the player ship while the screen is shown.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class DeadScreen
{
    public static void Initialize()
    {
        // Five slots, because every UpdateText method writes indices 0 through 4.
        DeadScreen.messageLines = new String[5];
        DeadScreen.messagePositions = new Vector2[5];
        // Every anchor sits at half the back-buffer width, read once here. The Y values step by 50
        // from 150 to 350, so a resolution change takes effect only after Initialize runs again.
        DeadScreen.messagePositions[0].X = Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f;
        DeadScreen.messagePositions[0].Y = 150;
        DeadScreen.messagePositions[1].X = Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f;
        DeadScreen.messagePositions[1].Y = 200;
        DeadScreen.messagePositions[2].X = Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f;
        DeadScreen.messagePositions[2].Y = 250;
        DeadScreen.messagePositions[3].X = Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f;
        DeadScreen.messagePositions[3].Y = 300;
        DeadScreen.messagePositions[4].X = Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f;
        DeadScreen.messagePositions[4].Y = 350;
    }

    public static void Update()
    {
        // Yaw grows in proportion to elapsed time; for example, a timeElapsed of 16 adds 0.0016
        // radians that frame.
        Globals.player.yaw += 0.0001f * Globals.timeElapsed;
    }

    public static void UpdateTextDeadPVE()
    {
        // The four single-player and multiplayer space or death states show the respawn text, and
        // any other state falls to the defense-mode text.
        if (StateManager.gameState == State.isDeadSP || StateManager.gameState == State.inSpaceSP || StateManager.gameState == State.isDeadMP || StateManager.gameState == State.inSpaceMP)
        {
            // Both costs scale with level. At level 5 they read 200 and 300 credits. They are only
            // displayed here, not deducted.
            int deathPenalty = Globals.player.level * 40;
            int insurancePenalty = Globals.player.level * 60;
            DeadScreen.messageLines[0] = "Your ship has been destroyed!!!";
            DeadScreen.messageLines[1] = "A fresh clone will cost " + deathPenalty + " credits.";
            DeadScreen.messageLines[2] = "The insurance deductible for a new gunship is " + insurancePenalty + " credits.";
            // An empty line keeps the respawn prompt in the fifth row rather than moving it up.
            DeadScreen.messageLines[3] = "";
            DeadScreen.messageLines[4] = "Press <Enter> key to respawn at a jumpgate.";
        }
        else
        {
            DeadScreen.messageLines[0] = "Your ship was destroyed while defending Cygnus Omega.";
            DeadScreen.messageLines[1] = "Final Score: " + DefenseModeManager.score;
            DeadScreen.messageLines[2] = "High Score: " + Globals.player.highScore;
            DeadScreen.messageLines[3] = "Press <Enter> to restart Defense Mode.";
            DeadScreen.messageLines[4] = "Press <Esc> to return to Main Menu.";
        }
    }

    public static void UpdateTextSurvivedDefenseMode()
    {
        DeadScreen.messageLines[0] = "You successfully defended Cygnus Omega for 5 minutes!";
        DeadScreen.messageLines[1] = "Final Score: " + DefenseModeManager.score;
        DeadScreen.messageLines[2] = "High Score: " + Globals.player.highScore;
        DeadScreen.messageLines[3] = "Press <Enter> to restart Defense Mode.";
        DeadScreen.messageLines[4] = "Press <Esc> to return to Main Menu.";
    }

    /// <summary>
    /// The bounty amount comes from the caller. The 5% in the text is fixed wording and is not
    /// computed here.
    /// </summary>
    public static void UpdateTextPVP(int bounty)
    {
        DeadScreen.messageLines[0] = "Your ship has been destroyed in PVP!!!";
        DeadScreen.messageLines[1] = "The player who killed you took 5% of your credits as bounty.";
        DeadScreen.messageLines[2] = "The bounty was " + bounty + " credits.";
        DeadScreen.messageLines[3] = "";
        DeadScreen.messageLines[4] = "Press <Enter> key to respawn at a jumpgate.";
    }

    public static void Draw()
    {
        Globals.spriteBatch.Begin();

        // Draw message text.
        for (int i = 0; i < DeadScreen.messageLines.Length; i++)
        {
            // Half the measured size is subtracted from the anchor so each line is centered on it.
            // For example, anchor X 640 with a 300-pixel-wide string gives X 490. The int casts
            // snap text to whole pixels.
            Vector2 stringDimensions = FontMgr.font12.MeasureString(DeadScreen.messageLines[i]) * 0.5f;
            Vector2 position;
            position.X = (int)(DeadScreen.messagePositions[i].X - stringDimensions.X);
            position.Y = (int)(DeadScreen.messagePositions[i].Y - stringDimensions.Y);
            DeadScreen.DrawMessage(position, i);
        }

        Globals.spriteBatch.End();
    }

    public static void DrawMessage(Vector2 position, int index)
    {
        // Must be called between spriteBatch Begin and End, which Draw supplies.
        Globals.spriteBatch.DrawString(FontMgr.font12, DeadScreen.messageLines[index], position, Color.DarkOrange);
    }

    public static String[] messageLines;
    public static Vector2[] messagePositions;
}
