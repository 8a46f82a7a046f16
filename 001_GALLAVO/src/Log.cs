/*
 * Appends crash and debug text to files in the Save folder under Globals.IOPath, with a blank line
 * before and after each entry. Any file error is shown through the in-game message queue rather
 * than thrown to the caller. The crash path also turns the email flag back on once ten minutes of
 * game time have passed since timeSinceLastEmail.
 */
using System;
using Microsoft.Xna.Framework;

public static class Log
{
    public static void WriteToCrashLog(String text)
    {
        //write to file
        try
        {
            String logPathFileName = Globals.IOPath + @"/Save/" + "CrashLog.txt";
            // Passing true appends, so earlier entries are kept and a missing file is created.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(logPathFileName, true))
            {
                file.WriteLine();
                file.WriteLine(text);
                file.WriteLine();
                file.Flush();
                file.Close();
            }
        }
        catch (Exception e)
        {
            //log in the game
            MessageQueue.AddPrioritySmallMessage(e.ToString());
        }

        if (canSendEmail == false)
        {
            // Math.Abs makes the check depend only on the size of the gap; with the stored time 0,
            // a TotalGameTime of 600001 ms sets the flag again.
            if (Math.Abs(Globals.gameTime.TotalGameTime.TotalMilliseconds - timeSinceLastEmail) > tenMinutesInMilli)
            {
                canSendEmail = true;
            }
        }

        if (SteamManager.isInitialized)
        {
            text = "Bug found by: " + SteamManager.steamName + Environment.NewLine + text;
        }
    }

    //send email
    public static void SendEmail(String text)
    {
    }//end send email

    /// <summary>
    /// Game-time milliseconds compared with TotalGameTime; starting at 0 measures the first
    /// cooldown from game start.
    /// </summary>
    public static double timeSinceLastEmail = 0d;
    public static bool canSendEmail = true;
    //10 minutes = 600000 milli
    public static double tenMinutesInMilli = 600000d;

    public static void WriteToDebugLog(String text)
    {
        //write to file
        try
        {
            // Same append-and-catch steps as the crash log, with no cooldown step.
            String logPathFileName = Globals.IOPath + @"/Save/" + "DebugLog.txt";
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(logPathFileName, true))
            {
                file.WriteLine();
                file.WriteLine(text);
                file.WriteLine();
                file.Flush();
                file.Close();
            }
        }
        catch (Exception e)
        {
            //log in the game
            MessageQueue.AddPrioritySmallMessage(e.ToString());
        }
    }
}//end static class
