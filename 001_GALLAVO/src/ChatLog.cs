/*
 * Keeps the multiplayer chat panel as a fixed list of entries. Index 0 holds the line being typed,
 * and indices 1 and up hold history, newest at 1. Initialize must run first to build the list and
 * place the entries 18 pixels apart, going up from the bottom. BeginTyping and EndTyping turn the
 * keyboard buffer on and off, and EndTyping either parses a slash command or sends the text as
 * chat, then clears the entry. Incoming lines push the history up through AddLine. Every chat
 * activity restarts the fade timer; once it runs out, Draw shows the text in black.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class ChatLog
{
    /// <summary>
    /// Total entries, including the typing line at index 0, so eight history lines are drawn.
    /// </summary>
    private static int maxEntries = 9;
    /// <summary>
    /// AppendToEntry stops adding once the entry is over 80 characters, and AddLine accepts
    /// messages of up to 90.
    /// </summary>
    private static int maxChatLineChars = 80;

    //User entry typing
    public static bool typing = false;
    public static bool justFinishedTyping = false;
    private static string cursor = "_";
    private static float cursorTimer = 0;
    /// <summary>
    /// Both are in the units of Globals.timeElapsed: the cursor toggles every 500, and chat fades
    /// after 15000 without activity.
    /// </summary>
    private static float cursorFlashTime = 500;

    private static float fadeTime = 15000;
    private static float fadeTimer = 0;
    private static bool fadeChat = false;
    /// <summary>
    /// Replaced by DarkOrange as soon as Initialize calls StartChatFadeTimer.
    /// </summary>
    private static Color chatColor = UIManager.dialogueTextColor;

    public static void Initialize()
    {
        Vector2 p;
        p.X = (int)(170 * UIManager.uiScale);
        // Position of the bottom entry. 170 and 190 are scaled by uiScale, and 190 is measured up
        // from the bottom of the back buffer.
        p.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - 190 * UIManager.uiScale);

        ChatLog.chatLog = new List<ChatLogEntry>();

        for (int i = 0; i < maxEntries; i++)
        {
            Vector2 p2 = p;
            // Index 0 sits lowest and each later index sits 18 pixels higher, so index 8 is 144
            // pixels above index 0.
            p2.Y -= (i * 18);
            ChatLogEntry e = new ChatLogEntry(p2, "");
            ChatLog.chatLog.Add(e);
        }

        ChatLog.chatLog[4].text = "> Press Enter to type a chat message.";
        ChatLog.chatLog[3].text = "> Type '/i playerName' to invite a player to your squadron.";
        ChatLog.chatLog[2].text = "> Type '/l' to leave a squadron.";
        ChatLog.chatLog[1].text = "> Type '/s msg' transmits a message to your squadron.";

        typing = false;
        fadeChat = false;
        StartChatFadeTimer();
    }

    private static List<ChatLogEntry> chatLog;

    public static void Update()
    {
        // The cursor blink and the fade only advance in the in-space multiplayer state.
        if(StateManager.gameState == State.inSpaceMP)
        {
            UpdateCursor();
            UpdateFadeTimer();
        }
    }

    private static void UpdateCursor()
    {
        if (ChatLog.typing == true)
        {
            cursorTimer += Globals.timeElapsed;
            if (cursorTimer > cursorFlashTime)
            {
                // Switches between an underscore and nothing to make the cursor blink.
                if (cursor.Equals(""))
                {
                    cursor = "_";
                }
                else
                {
                    cursor = "";
                }
                cursorTimer = 0f;
            }
        }
    }

    private static void UpdateFadeTimer()
    {
        if (fadeChat == false)
        {
            fadeTimer += Globals.timeElapsed;
            if (fadeTimer > fadeTime)
            {
                fadeChat = true;
                // Fading sets the color straight to black rather than blending toward it.
                chatColor = Color.Black;
            }
        }
    }

    public static void StartChatFadeTimer()
    {
        fadeChat = false;
        fadeTimer = 0;
        chatColor = Color.DarkOrange;
    }

    public static void Draw()
    {
        if (HUD.showHUD == true && StateManager.gameState == State.inSpaceMP)
        {
            if (HUD.hudMenu == HUDMenu.NONE
                || HUD.hudMenu == HUDMenu.SYSTEM_RADAR
                || HUD.hudMenu == HUDMenu.SCAN_SCREEN)
            {

                Globals.spriteBatch.Begin();

                // Starts at 1. The typing line at index 0 is only drawn while typing, with the
                // cursor appended.
                for (int i = 1; i < ChatLog.chatLog.Count; i++)
                {
                    Globals.spriteBatch.DrawString(FontMgr.font12, ChatLog.chatLog[i].text,
                        ChatLog.chatLog[i].position, chatColor);
                }

                if (ChatLog.typing == true)
                {
                    Globals.spriteBatch.DrawString(FontMgr.font12, ChatLog.chatLog[0].text + cursor, ChatLog.chatLog[0].position, chatColor);
                }

                Globals.spriteBatch.End();
            }
        }
    }

    public static void BeginTyping()
    {
        // Closes any HUD menu, because Draw only shows chat under no menu, the system radar or the
        // scan screen.
        HUD.hudMenu = HUDMenu.NONE;

        ChatLog.typing = true;

        //Enable keyboard buffer to recieve key presses
        InputManager.keyboardBuffer.Enable();

        StartChatFadeTimer();

        SoundManager.ButtonOnClick();
    }

    public static void EndTyping()
    {
        ChatLog.typing = false;
        ChatLog.justFinishedTyping = true;

        //Disable keyboard buffer 
        InputManager.keyboardBuffer.Disable();

        SoundManager.ButtonOnClick();

        // An empty entry sends nothing. A leading slash makes the text a command; otherwise it
        // goes out as chat. Either way, the entry is cleared afterwards.
        if (chatLog[0].text.Length > 0)
        {
            if (chatLog[0].text[0] == '/')
            {
                ParseSlashCommand(chatLog[0].text);
            }
            else
            {
                NetworkManager.SendChatMessage(chatLog[0].text);
            }
        }
        chatLog[0].text = "";
    }

    public static void ParseSlashCommand(string cmd)
    {
        if (cmd == null)
        {
            MessageQueue.AddPriorityBigMessage("Invalid slash command.");
            SoundManager.UIError();
            return;
        }
        
        // Split() with no arguments splits on whitespace and keeps the empty pieces that repeated
        // spaces produce.
        string[] split_cmd = cmd.Split();

        // Check for empty entry
        if(split_cmd.Length < 1)
        {
            MessageQueue.AddPriorityBigMessage("Invalid slash command.");
            SoundManager.UIError();
            return;
        }

        // Check for player name strings first
        if (split_cmd[0] == "/invite" || split_cmd[0] == "/i")
        {
            // Reconstruct player name, preserving the spaces
            string playerName = "";
            // Rejoins every token after the command with single spaces. The empty pieces from
            // repeated spaces rebuild the gaps, so '/i a  b' yields 'a  b'. A bare '/i' passes an
            // empty name.
            for (int i = 1; i < split_cmd.Length; i++)
            {
                playerName = playerName + split_cmd[i];

                // add a space if there is another argument
                if (i < split_cmd.Length - 1)
                {
                    playerName += " ";
                }
            }

            // do not strip off the spaces
            SquadronManager.InvitePlayer(playerName);
            return;
        }

        // Single word commands
        if (split_cmd.Length == 1)
        {
            if (split_cmd[0] == "/leave" || split_cmd[0] == "/l")
            {
                SquadronManager.LeaveSquadron();
                return;
            }
            else
            {
                MessageQueue.AddPriorityBigMessage("Invalid slash command.");
                SoundManager.UIError();
                return;
            }
        }
        // Two word commands
        else if (split_cmd.Length == 2)
        {
            if (split_cmd[0] == "/s")
            {
                // Replace removes the command text, and the message keeps its leading space.
                string squadronMsg = cmd.Replace("/s", "");
                SquadronManager.SquadronChat(squadronMsg);
                AddLineSquadronChat("You", squadronMsg);
                return;
            }
            else if (split_cmd[0] == "/squad")
            {
                string squadronMsg = cmd.Replace("/squad", "");
                SquadronManager.SquadronChat(squadronMsg);
                AddLineSquadronChat("You", squadronMsg);
                return;
            }
            else if (split_cmd[0] == "/k" || split_cmd[0] == "/kick")
            {
                SquadronManager.KickPlayer(split_cmd[1]);
                return;
            }
            else
            {
                MessageQueue.AddPriorityBigMessage("Invalid slash command.");
                SoundManager.UIError();
                return;
            }
        }
        
        // Only reached with three or more words. Substring drops just the command, so '/s go left
        // now' sends ' go left now'.
        if(split_cmd.Length >= 2)
        {
            // Squadron messages of more than one word
        
            if (split_cmd[0] == "/squad" || split_cmd[0] == "/s")
            {
                string squadronMsg = cmd.Substring(split_cmd[0].Length);
                SquadronManager.SquadronChat(squadronMsg);
                AddLineSquadronChat("You", squadronMsg);
                return;
            }
            else
            {
                MessageQueue.AddPriorityBigMessage("Invalid slash command.");
                SoundManager.UIError();
                return;
            }
        }

        MessageQueue.AddPriorityBigMessage("Invalid slash command.");
        SoundManager.UIError();
    }

    public static void AddLine(string name, string msg)
    {
        StartChatFadeTimer();

        if (msg.Length <= ChatLog.maxChatLineChars + 10)
        {
            for (int i = ChatLog.chatLog.Count - 1; i > 1; i--)
            {
                ChatLog.chatLog[i].text = ChatLog.chatLog[i - 1].text;
            }

            // The local player's own lines are shown as 'You said'.
            if (name == Globals.player.name)
            {
                chatLog[1].text = "> You said: " + msg;
            }
            else
            {
                chatLog[1].text = "> " + name + " said: " + msg;
            }
        }

        if (msg.Length > ChatLog.maxChatLineChars + 10)
        {
            SoundManager.UIError();

            return;
        }
    }

    public static void AddLineSquadronChat(string name, string msg)
    {
        StartChatFadeTimer();

        if (msg.Length <= ChatLog.maxChatLineChars + 10)
        {
            for (int i = ChatLog.chatLog.Count - 1; i > 1; i--)
            {
                ChatLog.chatLog[i].text = ChatLog.chatLog[i - 1].text;
            }

            chatLog[1].text = "> " + name + " said (Squadron): " + msg;
        }

        if (msg.Length > ChatLog.maxChatLineChars + 10)
        {
            SoundManager.UIError();

            return;
        }
    }

    public static void AppendToEntry(string s)
    {
        // The length is checked before appending, so the entry can end up one append past 80
        // characters.
        if (ChatLog.chatLog[0].text.Length <= ChatLog.maxChatLineChars)
        {
            ChatLog.chatLog[0].text += s;
            SoundManager.TypeCharacter();

            StartChatFadeTimer();
        }
        else
        {
            SoundManager.UIError();
        }
    }

    public static void DeleteFromEntry()
    {
        if (ChatLog.chatLog[0].text.Length > 0)
        {
            // Removes the last character; an empty entry is left alone.
            ChatLog.chatLog[0].text = ChatLog.chatLog[0].text.Remove(ChatLog.chatLog[0].text.Length - 1);
            SoundManager.ButtonOnMouseOver();
        }
    }

    public static void ShiftChatLogEntriesUp()
    {
        // Unlike AddLine, this also moves entry 0 into the history and then clears it.
        for (int i = ChatLog.chatLog.Count - 1; i > 0; i--)
        {
            ChatLog.chatLog[i].text = ChatLog.chatLog[i-1].text;
        }
        ChatLog.chatLog[0].text = "";
    }


}
