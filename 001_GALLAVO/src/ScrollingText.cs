/*
 * Holds one text label with a position, color and active flag; the constructor truncates
 * coordinates to whole pixels and starts inactive in red.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class ScrollingText
{
	public string text;
	public Vector2 position;
	public bool active;
	public Color color;
	
	#region CONSTRUCTOR
	public ScrollingText(string text, float px, float py):base()
	{
		this.text = text;
		this.position.X = (int)px;
		this.position.Y = (int)py;
		this.color = Color.Red;
		this.active = false;
	}
	#endregion
	
	public void BeginScroll()
	{
		this.active = true;
	}
	
	public void EndScroll()
	{
		this.active = false;
	}
}
