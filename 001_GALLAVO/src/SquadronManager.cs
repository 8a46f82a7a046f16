/*
 * Tracks the local player's squadron and the network handshake for joining it. memberList is a
 * fixed set of SquadronMember slots created once in Initialize. Membership is a slot's active flag
 * rather than the list size, so a join reuses the first inactive slot and a leave only deactivates
 * one. OnReceiveInvite either rejects over the network or sets invitePending, which shows the
 * accept/reject panel until a button or the timeout clears it. On the inviting side,
 * OnReceiveAcceptInvite exchanges member IDs with the new player and the current members before
 * AddMember fills a slot. Update ticks either the invite panel or the members depending on
 * invitePending, while Draw always draws active members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class SquadronManager
{
    /// <summary>
    /// Slot count for other players only; the local player is never stored in memberList, which is
    /// why SendCurrentMembersToPlayer sends its ID separately.
    /// </summary>
    const int maxMembers = 3;
    private static List<SquadronMember> memberList;
    /// <summary>
    /// Index into Globals.otherPlayerList of the pending invite's sender; AcceptInvite and
    /// RejectInvite reply to it.
    /// </summary>
    private static int invitePlayerID = 0;
    private static bool invitePending = false;
    /// <summary>
    /// Accumulates Globals.timeElapsed while an invite is pending, so inviteTimeOut is in the same
    /// units as that value.
    /// </summary>
    private static float inviteTimer = 0;
    private static float inviteTimeOut = 15000;  // 15 sec

    private static UiContainer uiContainer;
    private static StringBox sBoxPlayerName;


    public static void Initialize()
    {
        memberList = new List<SquadronMember>();
        for ( int i = 0; i < maxMembers; ++i )
        {
            // Slot i is placed at y = 600 + 205 * i, which gives 600, 805 and 1010 for the three
            // slots.
            memberList.Add( new SquadronMember( 16, 600 + 205 * i ) );
        }
        invitePending = false;

        uiContainer = new UiContainer();

        uiContainer.AddBitMap( new BitMap( 455, 250, 1, "decor-squadron-invite", UiAlignment.LEFT_TOP ) );

        uiContainer.AddButton( new Button( 455, 440, 1,
            "button-squadron-accept", "Accept squadron invite.",
            new ClickEvent( AcceptInvite ), new ClickEvent( SoundManager.UIError ),
            UiAlignment.LEFT_TOP ) );
        uiContainer.AddButton( new Button( 1124, 440, 1,
            "button-squadron-reject", "Reject squadron invite.",
            new ClickEvent( RejectInvite ), new ClickEvent( SoundManager.UIError ),
            UiAlignment.LEFT_TOP ) );

        // The placeholder text is replaced with the inviter's name in OnReceiveInvite before the
        // panel is shown.
        sBoxPlayerName = uiContainer.AddStringBox( new StringBox( 895, 350, "Player Name", UIManager.dialogueTextColor,
        FontMgr.font14, UiAlignment.LEFT_TOP, true, false, 0, 0f ) );
    }


    /// <summary>
    /// Only the flags are cleared: Deactivate is not called and no network message is sent.
    /// </summary>
    public static void Clear()
    {
        // deactivate all members
        foreach ( SquadronMember member in memberList ) member.active = false;
    }


    public static bool IsMember( int pid )
    {
        foreach ( SquadronMember member in memberList )
            if ( member.active && member.player != null )
                if ( member.player.pid == pid )
                    return true;

        return false;
    }


    /// <summary>
    /// The names are compared case-insensitively with invariant-culture lowering, so "Ace" matches
    /// "ACE".
    /// </summary>
    public static bool IsMember( string playerName )
    {
        foreach ( SquadronMember member in memberList )
            if ( member.active && member.player != null )
                if ( member.player.name.ToLower( CultureInfo.InvariantCulture ) == playerName.ToLower( CultureInfo.InvariantCulture ) )
                    return true;

        return false;
    }


    /// <summary>
    /// The squadron is full only when every slot is active; one inactive slot returns false.
    /// </summary>
    public static bool SquadronIsFull()
    {
        foreach ( SquadronMember member in memberList )
        {
            if ( member.active == false )
                return false;
        }
        return true;
    }


    public static bool InSquadron()
    {
        foreach ( SquadronMember member in memberList )
            if ( member.active )
                return true;

        return false;
    }


    /// <summary>
    /// pid is an index into Globals.otherPlayerList and is range-checked before that entry's name
    /// is overwritten.
    /// </summary>
    public static void AddMember( int pid, string name )
    {
        if ( SquadronIsFull() )
        {
            MessageQueue.AddPriorityBigMessage( "Cannot add " + name + ". Squadron is full." );
            return;
        }

        if ( pid < 0 || pid >= Globals.otherPlayerList.Count )
        {
            MessageQueue.AddPriorityBigMessage( "Recieved corrupt squadron accept message." );
            return;
        }

        // add the member to first non-active squadron member
        Globals.otherPlayerList[pid].name = name;
        // Only the first inactive slot is filled; the break stops the same player from taking a
        // second slot.
        foreach ( SquadronMember member in memberList )
            if ( member.active == false )
            {
                member.Activate( Globals.otherPlayerList[pid] );
                MessageQueue.AddBigMessage( name + " joined the Squadron." );
                SoundManager.ButtonOnMouseOver();
                break;
            }
        // The achievement check runs on each AddMember call that leaves every slot active.
        if ( SquadronIsFull() )
        {
            AchievementMgr.CheckFillSquad();
        }
    }


    /// <summary>
    /// Only the local player's own name leads to leaving. Any other name only gets a message when
    /// that player is not a member; a member's name causes no action here.
    /// </summary>
    public static void KickPlayer( string playerName )
    {
        int playerID = NetworkManager.GetPlayerIdByName( playerName );
        string formattedPlayerName = playerName.ToLower( CultureInfo.InvariantCulture );
        string localPlayer = Globals.player.name.ToLower( CultureInfo.InvariantCulture );
        if ( formattedPlayerName == localPlayer )
        {
            MessageQueue.AddPriorityBigMessage( "You have left the squadron!" );
            SoundManager.UIError();
            LeaveSquadron();
        }
        else if ( IsMember( playerID ) == false )
        {
            MessageQueue.AddPriorityBigMessage( playerName + " is not a member of the squadron." );
            SoundManager.UIError();
        }
    }


    /// <summary>
    /// Deactivates the first active slot whose player has this pid and announces the departure; if
    /// no slot matches, nothing happens.
    /// </summary>
    public static void RemoveMember( int pid )
    {
        foreach ( SquadronMember member in memberList )
            if ( member.active && member.player.pid == pid )
            {
                MessageQueue.AddPriorityBigMessage( Globals.otherPlayerList[pid].name + " left the Squadron." );
                member.Deactivate();
                break;
            }
    }


    /// <summary>
    /// The checks run in order: invalid index, already in a squadron, another invite pending. Only
    /// when none apply is the panel opened. Every branch except the first stores the sent name.
    /// </summary>
    public static void OnReceiveInvite( int pid, string name )
    {
        if ( pid < 0 || pid >= Globals.otherPlayerList.Count )
        {
            MessageQueue.AddPriorityBigMessage( "Recieved invalid squadron invite message." );
            return;
        }
        else if ( InSquadron() == true )
        {
            Globals.otherPlayerList[pid].name = name;
            MessageQueue.AddPriorityBigMessage( Globals.otherPlayerList[pid].name + " sent invite, but you are in a squadron." );
            NetworkManager.SendSquadronRejectMsg( pid, "Already in a squadron." );
        }
        else if ( invitePending == true )
        {
            Globals.otherPlayerList[pid].name = name;
            MessageQueue.AddPriorityBigMessage( Globals.otherPlayerList[pid].name + " sent invite, but you are considering another squadron." );
            NetworkManager.SendSquadronRejectMsg( pid, "Considering another invite." );
        }
        else
        {
            Globals.otherPlayerList[pid].name = name;
            sBoxPlayerName.SetText( Globals.otherPlayerList[pid].name );
            invitePlayerID = pid;
            invitePending = true;
            // The timer is reset so each new invite gets the full timeout.
            inviteTimer = 0;
            // Clears the current HUD menu at the moment the invite panel is opened.
            HUD.hudMenu = HUDMenu.NONE;
        }
    }


    public static void OnReceiveAcceptInvite( int pid, string name )
    {
        if ( pid < 0 || pid >= Globals.otherPlayerList.Count )
        {
            MessageQueue.AddPriorityBigMessage( "Recieved invalid squadron accept message." );
            return;
        }

        if ( SquadronIsFull() == false )
        {
            // The two broadcasts run before AddMember, while the new player is not yet in
            // memberList. Otherwise the new player would be sent its own ID, and current members
            // would be told about a player who is already in their loop.
            SendCurrentMembersToPlayer( pid );
            SendNewPlayerToCurrentMembers( pid );
            AddMember( pid, name );
        }
        else
        {
            MessageQueue.AddPriorityBigMessage( "Cannot add " + name + ". Squadron is full." );
        }
    }


    // when a player joins, they need to know who the current members are
    public static void SendCurrentMembersToPlayer( int newMemberID )
    {
        // The first message tells the new member about the local player, who is absent from
        // memberList.
        NetworkManager.SendSquadronPlayerJoinedMsg( newMemberID, Globals.player.playerID );

        foreach ( SquadronMember member in memberList )
            if ( member.active == true )
            {
                NetworkManager.SendSquadronPlayerJoinedMsg( newMemberID, member.player.pid );
            }
    }


    // current members need to know who the new player is
    public static void SendNewPlayerToCurrentMembers( int newMemberID )
    {
        // Each active member receives one message that names the new member's ID.
        foreach ( SquadronMember member in memberList )
            if ( member.active == true )
            {
                NetworkManager.SendSquadronPlayerJoinedMsg( member.player.pid, newMemberID );
            }
    }


    public static void OnReceiveRejectInvite( string name, string reason )
    {
        MessageQueue.AddPriorityBigMessage( name + " rejected invite. " + reason );
        SoundManager.ButtonOnMouseOver();
    }


    /// <summary>
    /// Only clears the pending flag and sends the acceptance; no slot is filled on this side.
    /// </summary>
    public static void AcceptInvite()
    {
        invitePending = false;
        NetworkManager.SendSquadronAcceptMsg( invitePlayerID );
        SoundManager.ButtonOnMouseOver();
    }


    public static void RejectInvite()
    {
        invitePending = false;
        // A single space is sent as the reason, unlike the explicit reasons in OnReceiveInvite.
        NetworkManager.SendSquadronRejectMsg( invitePlayerID, " " );
        SoundManager.ButtonOnMouseOver();
    }


    /// <summary>
    /// Each active member is notified and then deactivated in the same pass, so no slot stays
    /// active afterwards.
    /// </summary>
    public static void LeaveSquadron()
    {
        if ( InSquadron() == false )
        {
            MessageQueue.AddPriorityBigMessage( "You are not in a squadron!" );
            SoundManager.UIError();
        }
        else
        {
            // send message to other players in squad that local player is leaving
            foreach ( SquadronMember member in memberList )
                if ( member.active )
                {
                    NetworkManager.SendSquadronPlayerLeftMsg( member.player.pid );
                    member.Deactivate();
                }
            MessageQueue.AddPriorityBigMessage( "Left squadron." );
            SoundManager.ButtonOnMouseOver();
        }
    }


    /// <summary>
    /// The checks run in order: self-invite, full squadron, existing member. The name sent is
    /// lowercased with the invariant culture.
    /// </summary>
    public static void InvitePlayer( string playerName )
    {
        if ( playerName.ToLower( CultureInfo.InvariantCulture ) == Globals.player.name.ToLower( CultureInfo.InvariantCulture ) )
        {
            MessageQueue.AddPriorityBigMessage( "You cannot invite yourself to a squadron!" );
            SoundManager.UIError();
        }
        else if ( SquadronIsFull() )
        {
            MessageQueue.AddPriorityBigMessage( "Squadron is full. Cannot invite more members." );
            SoundManager.UIError();
        }
        else if ( IsMember( playerName ) == true )
        {
            MessageQueue.AddPriorityBigMessage( playerName + " is already in your squadron!" );
            SoundManager.UIError();
        }
        else
        {
            NetworkManager.SendSquadronInviteMsg( playerName.ToLower( CultureInfo.InvariantCulture ) );
        }
    }


    public static void SquadronChat( string message )
    {
        if ( InSquadron() == false )
        {
            MessageQueue.AddPriorityBigMessage( "You are not in a squadron." );
            SoundManager.UIError();
        }
        else
        {
            // Chat is sent to each active member separately; the local player is not in memberList
            // and gets no copy.
            foreach ( SquadronMember member in memberList )
                if ( member.active )
                {
                    NetworkManager.SendSquadronChatMsg( member.player.pid, message );
                }
        }
    }

    /*--------------------------------------------------------------------------------*/
    public static void Update()
    {
        // While an invite is pending, member updates are skipped entirely.
        if ( invitePending )
        {
            inviteTimer += Globals.timeElapsed;
            // Once the timer passes inviteTimeOut the invite lapses silently and no reject message
            // is sent. The return also skips the panel update for that frame.
            if ( inviteTimer > inviteTimeOut )
            {
                inviteTimer = 0;
                invitePending = false;
                return;
            }

            uiContainer.Update();
        }
        else
        {
            foreach ( SquadronMember member in memberList )
                if ( member.active && member.player != null )
                    member.Update();
        }
        
    }

    /*--------------------------------------------------------------------------------*/
    public static void Draw()
    {
        DrawInvitePanel();
        DrawSquadronPortraits();
    }


    private static void DrawInvitePanel()
    {
        if ( invitePending )
            uiContainer.Draw();
    }


    /// <summary>
    /// The drawing runs in three passes. Portraits are drawn outside the batches opened here. Text
    /// then uses a default batch. The textures use a separate additive, back-to-front batch,
    /// because blend and sort mode are fixed per Begin call, and they are drawn last, over the
    /// text.
    /// </summary>
    private static void DrawSquadronPortraits()
    {
        foreach ( SquadronMember member in memberList )
            if ( member.active )
                member.DrawPortrait();

        Globals.spriteBatch.Begin();
        foreach ( SquadronMember member in memberList )
            if ( member.active )
                member.DrawText();
        Globals.spriteBatch.End();

        Globals.spriteBatch.Begin( SpriteSortMode.BackToFront, BlendState.Additive );
        foreach ( SquadronMember member in memberList )
            if ( member.active )
                member.DrawTextures();
        Globals.spriteBatch.End();
    }

}
