/*
 * Runs a five-second countdown before logging off. Begin starts the countdown and saves the
 * player, and Update must then be called every frame to count down and show the remaining seconds.
 * When the time runs out, End disconnects from the server and returns to the main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

public static class LogOffTimer
{
    static bool loggingOff = false;
    static float logOffCooldown = 5000.0f; 
    static float timer = 0.0f;
    static int oldSecondsLeft = 0;
    static int secondsLeft = 0;

    public static void Begin()
    {
        // A second Begin during a countdown only plays an error sound; the running countdown is
        // not restarted.
        if (loggingOff)
        {
            SoundManager.UIError();
            return;
        }

        oldSecondsLeft = 0;
        secondsLeft = 0;
        HUD.hudMenu = HUDMenu.LOGOFF;
        timer = logOffCooldown;
        loggingOff = true;
        Globals.player.SaveToFile(null);
    }

    public static void Update()
    {
        if (loggingOff)
        {
            timer -= Globals.timeElapsed;

            oldSecondsLeft = secondsLeft;
            // Rounds up to whole seconds: 4,200 ms left gives 5, and just under zero still gives 1
            // until End runs.
            secondsLeft = (int)((timer / 1000.0f) + 1);
            if (oldSecondsLeft != secondsLeft)
            {
                SoundManager.ButtonOnMouseOver();
            }

            MessageQueue.AddPriorityBigMessage("Log off in " + secondsLeft + " seconds.");
            if (timer < 0)
            {
                End();
            }
        }
    }

    public static void End()
    {
        loggingOff = false;
        NetworkManager.DisconnectFromGameServer("Logged off.");
        StateManager.BeginStateAtMainMenu();
    }
}
