/*
 * Shows one squad-mate in the HUD: a background panel, name and level text, a health bar and a 3D
 * portrait of their ship in a scaled 200×200 viewport. Activate binds an OtherPlayer and
 * Deactivate clears it, while Update refreshes the texts each frame. The three draw methods read
 * player without checking it, so they must only be called while a player is bound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class SquadronMember
{
	public bool active;
	public OtherPlayer player;
	BitMap bitMapBackground;
	StringBox sBoxPlayerName;
	StringBox sBoxPlayerLevel;
	Viewport viewPort;
	int healthBarPositionX;
	int healthBarPositionY;
	
	// ==================================================================================================
	#region CONSTRUCTORS
	// ==================================================================================================
	
	public SquadronMember(float px, float py)
	{
		this.active = false;
		this.player = null;
		
		this.bitMapBackground = new BitMap(px, py, 1.0f, "button-radar", UiAlignment.LEFT_BOTTOM);
		// px and py are measured from the bottom-left corner, but Viewport.Y is measured from the
		// top: with uiScale 1, a 720-pixel back buffer and py 300, Y is 420.
		this.viewPort = new Viewport((int)(px * UIManager.uiScale), 
		                             (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - py * UIManager.uiScale), 
		                             (int)(200 * UIManager.uiScale), (int)(200 * UIManager.uiScale));
		
		this.sBoxPlayerName = new StringBox(px + 1 * 4, py - 1 * 4, "Other Player", UIManager.dialogueTextColor, FontMgr.font10, UiAlignment.LEFT_BOTTOM, false, false, (int)(25 * UIManager.uiScale), 0f);
		this.sBoxPlayerLevel = new StringBox(px + 1 * 4, py - 2 * 10, "[lvl]", UIManager.dialogueTextColor, FontMgr.font10, UiAlignment.LEFT_BOTTOM, false, false, 10, 0f);
		
		// The health bar sits 4 pixels in from the viewport's left edge and 32 up from its bottom;
		// in the example, Y = 420 + 200 − 32 = 588. DrawTextures passes width − 8, leaving a
		// 4-pixel margin on each side.
		this.healthBarPositionX = this.viewPort.X + 1 * 4;
		this.healthBarPositionY = this.viewPort.Y + this.viewPort.Height - 4 * 8;
	}	
	#endregion	
	// ==================================================================================================
	#region METHODS
	// ==================================================================================================
	
	public void Activate(OtherPlayer player)
	{
		this.active = true;
		this.player = player;
		
		this.sBoxPlayerName.SetText(player.name);
		this.sBoxPlayerLevel.SetText("[" + player.level.ToString() + "]");
	}
	
	public void Deactivate()
	{
		this.active = false;
		// After this, player is null, so the draw methods would throw until Activate is called
		// again.
		this.player = null;
		
		this.sBoxPlayerName.SetText("null");
		this.sBoxPlayerLevel.SetText("null");
	}
	
	public void Update()
	{
		// Refreshing every frame picks up name or level changes made to the bound player after
		// Activate.
		if(this.active && (this.player != null))
		{
			this.sBoxPlayerName.SetText(player.name);
			this.sBoxPlayerLevel.SetText("[" + player.level.ToString() + "]");
		}
	}
	

	#endregion
	// ==================================================================================================
	#region DRAW-METHODS
	// ==================================================================================================
	
	public void DrawTextures()
	{
		this.bitMapBackground.Draw();
		
		// Players in another star system get a grey bar, and DrawText hides their level.
		if(this.player.IsInSameStarSystem())
		{
			this.player.DrawHealthBar(this.healthBarPositionX, this.healthBarPositionY, this.viewPort.Width - 8);
		}
		else
		{
			this.player.DrawHealthBarGrey(this.healthBarPositionX, this.healthBarPositionY, this.viewPort.Width - 8);
		}
	}
	
	public void DrawPortrait()
	{
		this.player.ship.DrawPortrait(this.viewPort, MathHelper.ToRadians(120.0f));
	}
	
	public void DrawText()
	{
		this.sBoxPlayerName.Draw();
		
		if(this.player.active && this.player.IsInSameStarSystem())
		{
			this.sBoxPlayerLevel.Draw();
		}
	}
	#endregion
}
