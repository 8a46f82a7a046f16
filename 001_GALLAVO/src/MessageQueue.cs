/*
 * Keeps two on-screen notice queues: a big one that shows up to three lines at a time, and a small
 * one that shows only its head. Each queue is a fixed list of maxMessages slots with a counter of
 * how many are live. Add methods append at the counter and drop the message when the queue is
 * full; priority methods overwrite the head instead. Update ages only the head of each queue and,
 * after messageDisplayTime, removes it by shifting the rest down. Initialize must run before any
 * add or draw, since it creates the lists and the resolution-dependent screen positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

public static class MessageQueue
{
    //Big messages are two line messages, messages come from top to bottom
    public static List<string> messageQueueBig;
    //Small messages take up a single line, messages fade out from the center
    public static List<string> messageQueueSmall;

    /// <summary>
    /// Count of live messages in each queue; slots at or past the count may hold stale text but are
    /// never drawn.
    /// </summary>
    public static int messagesBig;
    public static int messagesSmall;
    public static int maxMessages;
    public static float messageTimerBig;
    public static float messageTimerSmall;
    /// <summary>
    /// The head message stays this long in Globals.timeElapsed units before Update removes it; with
    /// three big messages queued, the last one leaves after 10500.
    /// </summary>
    public static readonly float messageDisplayTime = 3500;

    //Big message y positions
    static List<Vector2> positionsListBigQueue;
    static Vector2 positionListSmallQueue;
    

    public static void Initialize()
    {
        messagesBig = 0;
        messagesSmall = 0;
        maxMessages = 10;
        messageTimerBig = 0;
        messageTimerSmall = 0;

        messageQueueBig = new List<string>();
        messageQueueSmall = new List<string>();
        // Slots are preallocated so adds can assign by index; the lists never grow.
        for (int i = 0; i < maxMessages; ++i)
        {
            messageQueueBig.Add("");
            messageQueueSmall.Add("");
        }

        //Big message pos
        positionsListBigQueue = new List<Vector2>();
        // Three fixed centre points, 30 scaled pixels apart, one for each line DrawBigMessageQueue
        // can show.
        positionsListBigQueue.Add(new Vector2((int)(Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f), (int)(120 * UIManager.uiScale)));
        positionsListBigQueue.Add(new Vector2((int)(Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f), (int)(150 * UIManager.uiScale)));
        positionsListBigQueue.Add(new Vector2((int)(Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f), (int)(180 * UIManager.uiScale)));


        //Small message pos
        positionListSmallQueue.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f);
        positionListSmallQueue.Y = (int)(20 * UIManager.uiScale);
    }

    public static void Update()
    {
        //Tick and erase big message if over time
        if (messagesBig > 0)
        {
            messageTimerBig += Globals.timeElapsed;

            // Only the head has a timer, so every message waits behind the ones ahead of it.
            if (messageTimerBig > messageDisplayTime)
            {
                messageTimerBig = 0;
                messagesBig--;
                //If there are no more messages, set everything to 0
                if (messagesBig <= 0)
                {
                    messagesBig = 0;
                }
                //Otherwise bump all the messages up 1 space
                else
                {
                    // After the decrement, messagesBig is the number left: with 3 messages it
                    // becomes 2, and slots 0 and 1 receive the old slots 1 and 2. The highest
                    // index read is messagesBig, at most 9, which stays inside the 10 slots.
                    for (int i = 0; i < messagesBig; i++) { messageQueueBig[i] = messageQueueBig[i + 1]; } 
                }
            }
        }


        //Tick and erase small message if over time
        if (messagesSmall > 0)
        {
            messageTimerSmall += Globals.timeElapsed;

            if (messageTimerSmall > messageDisplayTime)
            {
                messageTimerSmall = 0;
                messagesSmall--;
                //If there are no more messages, set everything to 0
                if (messagesSmall <= 0)
                {
                    messagesSmall = 0;
                }
                //Otherwise bump all the messages up 1 space
                else
                {
                    // Same shift as the big queue, using the small counter.
                    for (int i = 0; i < messagesSmall; i++) { messageQueueSmall[i] = messageQueueSmall[i + 1]; }                  
                }
            }
        }

        
    }

    public static void AddBigMessage(string newMessage)
    {
        // A full queue silently ignores the new message.
        if (messagesBig < maxMessages)
        {
            messageQueueBig[messagesBig] = newMessage;
            messagesBig++;
        }
    }
    public static void AddSmallMessage(string newMessage)
    {
        if (messagesSmall < maxMessages)
        {
            messageQueueSmall[messagesSmall] = newMessage;
            messagesSmall++;
        }
    }
    public static void AddPriorityBigMessage(string newMessage)
    {
        // Replaces the current head instead of pushing it back, so the message that was showing is
        // lost; resetting the timer gives the new one a full display time.
        messageQueueBig[0] = newMessage;
        messageTimerBig = 0;
        // In an empty queue, the written slot counts only once the counter is raised to 1.
        if (messagesBig == 0) { messagesBig++; }
    }
    public static void AddPrioritySmallMessage(string newMessage)
    {
        //Add the priority at the beginning of the queue
        messageQueueSmall[0] =  newMessage;
        messageTimerSmall = 0;
        //Make sure the user sees the message
        if (messagesSmall == 0) { messagesSmall++; }
    }

    public static void Clear()
    {
        // Blanks every slot and resets counters and timers; the lists and positions are kept, so
        // Initialize need not run again.
        messagesBig = 0;
        messagesSmall = 0;
        messageTimerBig = 0;
        messageTimerSmall = 0;

        //Clear the queues
        for (int i = 0; i < messageQueueSmall.Count; ++i)
        {
            messageQueueSmall[i] = "";
        }
        for (int i = 0; i < messageQueueBig.Count; ++i)
        {
            messageQueueBig[i] = "";
        }
    }

    public static void Draw()
    {
        // Each draw method opens and closes its own sprite batch, so Draw must be called outside
        // any other Begin/End pair.
        DrawSmallMessageQueue();
        DrawBigMessageQueue();
    }

    public static void DrawBigMessageQueue()
    {
        if (messagesBig > 0)
        {
            Vector2 position, origin;
            int howManyToDisplay;

            // Never draws more than the three positions prepared in Initialize.
            if (messagesBig < 3)
            { howManyToDisplay = messagesBig; }
            else
            { howManyToDisplay = 3; }

            Globals.spriteBatch.Begin();

            for (int i = 0; i < howManyToDisplay; ++i)
            {
                // Half the measured size is the text's centre, so subtracting it centres each line
                // on its point; the int casts snap text to whole pixels.
                origin = FontMgr.font14.MeasureString(messageQueueBig[i]) * 0.5f;
                position.X = (int)(positionsListBigQueue[i].X - origin.X);
                position.Y = (int)(positionsListBigQueue[i].Y - origin.Y);

                DrawMessage(position, i);
            }

            Globals.spriteBatch.End();
        }
    }
    public static void DrawSmallMessageQueue()
    {
        if (messagesSmall > 0)
        {
            Globals.spriteBatch.Begin();

            Vector2 position, origin;
            origin = FontMgr.font12.MeasureString(messageQueueSmall[0]) * 0.5f;
            position.X = (int)(positionListSmallQueue.X - origin.X);
            position.Y = (int)(positionListSmallQueue.Y - origin.Y);
            //SpriteFont font, String text, Vector2 position, Color color
            Globals.spriteBatch.DrawString(FontMgr.font12, messageQueueSmall[0], position, Color.DarkOrange);

            Globals.spriteBatch.End();
        }
    }

    public static void DrawMessage(Vector2 position, int index)
    {
        Globals.spriteBatch.DrawString(FontMgr.font14, messageQueueBig[index], position, Color.DarkOrange);
    }
}
