/*
 * Shows a short-lived text label anchored in world space. Spawn sets its text, colour and start
 * point and resets its timer, Update ages the label and lifts it until its lifetime ends, and Draw
 * projects the point to the screen and centres the string there with the shared sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class FloatingText
{
    private string text;
    public Vector3 worldPosition;
    private Vector3 velocity;
    private float scrollRate;

    private Vector2 screenPosition;

    private float ttl;
    private float ttltimer;
    public bool active;

    private Color color;

    public int sectorX;
    public int sectorZ;
        
    public FloatingText()
    {
        this.text = "null";
        this.worldPosition = Vector3.Zero;
        this.velocity = Vector3.Zero;
        this.screenPosition = Vector2.Zero;
        // Rise speed is in world units per millisecond, so over the 2000 ms lifetime the text
        // climbs about 6000 units.
        this.scrollRate = 3.0f;
        this.ttl = 2000; //in milliseconds
        this.ttltimer = 0;
        this.color = Color.Red;
    }

    public void Spawn(string text, Vector3 position, Color color)
    {
        this.text = text;
        worldPosition = position;
        this.color = color;
        active = true;
        this.ttltimer = 0;

        // Only X and Z are clamped into SpatialHashManager's projectile bounding box; Y is left as
        // given.
        if (this.worldPosition.X > SpatialHashManager.projectileBoundingMaxX)
        {
            this.worldPosition.X = SpatialHashManager.projectileBoundingMaxX;
        }

        if (this.worldPosition.X < SpatialHashManager.projectileBoundingMinX)
        {
            this.worldPosition.X = SpatialHashManager.projectileBoundingMinX;
        }

        if (this.worldPosition.Z > SpatialHashManager.projectileBoundingMaxZ)
        {
            this.worldPosition.Z = SpatialHashManager.projectileBoundingMaxZ;
        }

        if (this.worldPosition.Z < SpatialHashManager.projectileBoundingMinZ)
        {
            this.worldPosition.Z = SpatialHashManager.projectileBoundingMinZ;
        }
    }

    public void Update()
    {
        ttltimer += Globals.timeElapsed;
        // Once the lifetime passes, the text goes inactive and stops rising until Spawn runs
        // again.
        if (ttltimer > ttl)
        {
            active = false;
            return;
        }

        worldPosition.Y += scrollRate * Globals.timeElapsed;
    }

    public void Draw()
    {
        // Projecting the origin through a translation matrix maps worldPosition to screen pixels
        // using the chase camera's matrices.
        Vector3 tempPos = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(Vector3.Zero,
            Globals.chaseCamera.projectionMatrix,
            Globals.chaseCamera.viewMatrix,
            Matrix.CreateTranslation(worldPosition));
       
        Vector2 screenPos = new Vector2();
        screenPos.X = tempPos.X;
        screenPos.Y = tempPos.Y;

        Vector2 origin = new Vector2();
        // Half the measured string size is subtracted below, which centres the text on the
        // projected point.
        origin.X = FontMgr.font12.MeasureString(text).X * 0.5f;
        origin.Y = FontMgr.font12.MeasureString(text).Y * 0.5f;

        //Pixels have integer xy coordinates. If a vector with float position is used, it will cause
        //FontMgr to perform subpixel rendering. To achieve a sharp edge on rendering, the position is truncated.
        screenPos.X = (int)(screenPos.X - origin.X);
        screenPos.Y = (int)(screenPos.Y - origin.Y);

        Globals.spriteBatch.DrawString(FontMgr.font12, text, screenPos, color);
    }
}
