using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Bubble of text that follows a GameObject on screen. It closes when its time to live runs out or
/// the object goes inactive, and Spawn reuses the instance.
/// </summary>
public class ChatBubble
{
    public bool active;
    public string text;             //Actual chat text 
    private float ttl;              //time to live
    private float timer;            //countdown till obliterated
    public GameObject gameObject;   //the thing we are attached to, weather mobile or not
    private static Vector3 bubbleOffset = new Vector3(0, 5000, 0);  //this floats the bubbles above the gameobject
    private Vector3 worldPosition;        //attahced to target gameObject.position + bubbleOffset
    private Vector2 screenPosition;         //the projected world position
    private Vector2 textSize;
    private static Color bubbleColor = new Color(0.025f,0.025f,0.025f);
    private static Texture2D bubbleTexture;
    private static Texture2D cornerTexture;
    private static Rectangle rect;

    public ChatBubble()
    {
        active = false;
        text = "none";
        worldPosition = Vector3.Zero;
        screenPosition = Vector2.Zero;

        InitTextures();
    }

    public void InitTextures()
    {
        // The textures and the draw rectangle are static, so only the first bubble created loads
        // them and later constructors skip this.
        if (bubbleTexture == null)
        {
            bubbleTexture = TextureMgr.GetTextureByName("chat-bubble");
            cornerTexture = TextureMgr.GetTextureByName("chat-bubble-corner");
            rect = new Rectangle();
        }
    }

    private void SplitText()
    { }

    public void Spawn(GameObject gameObject, string text, float ttl)
    {
        this.gameObject = gameObject;
        this.text = text;
        this.ttl = ttl;
        SplitText();
        active = true;
        timer = 0;
        // Draw reads screenPosition and textSize, which only Update sets, so Update must run at
        // least once before the first Draw.
        worldPosition = gameObject.position + bubbleOffset;
    }

    public void Update()
    {
        timer += Globals.timeElapsed;
        // ttl uses the same units as Globals.timeElapsed; NPC ships pass their transmitTime of
        // 3000 ms.
        if (timer > ttl || !gameObject.active)
        {
            active = false;
            return;
        }

        worldPosition = gameObject.position + bubbleOffset;

        //Calculate screen position.
        Vector3 tempScreenPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(Vector3.Zero, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.CreateTranslation(worldPosition));
        // Projecting the origin through a translation to worldPosition lands on the same screen
        // point as projecting worldPosition itself.
        screenPosition.X = tempScreenPosition.X;
        screenPosition.Y = tempScreenPosition.Y;

        textSize = FontMgr.font11.MeasureString(text);
        // Shifts left by half the text width to centre it, e.g. 120 px wide text at X 400 starts
        // at 340. The result is truncated to whole pixels.
        screenPosition.X = (int)(screenPosition.X - (textSize.X * 0.5f));  //center on text
        screenPosition.Y = (int)(screenPosition.Y);
    }

    public void Draw()
    {
        //draw the background
        rect.X = (int)(screenPosition.X - 8);
        // The background extends 8 px beyond the text on the left and right and 4 px above and
        // below.
        rect.Y = (int)(screenPosition.Y - 4);
        rect.Width = (int)(textSize.X + 16);
        rect.Height = (int)(textSize.Y + 8);

        //use the text position to key the draw
        Globals.spriteBatch.Draw(bubbleTexture, rect, bubbleColor);

        //draw the text
        Globals.spriteBatch.DrawString(FontMgr.font11, text, screenPosition, UIManager.dialogueTextColor);
    }

}
