using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Perspective camera whose matrices change only when Update is called.
/// </summary>
public class ViewPortCamera
{
    public Vector3 cameraPosition;

    public Vector3 cameraLookAt;

    public Viewport viewPort;

    public float aspectRatio;
    public float viewAngle;
    public float nearClip;
    public float farClip;

    public Matrix viewMatrix;
    public Matrix projectionMatrix;
    public Matrix worldMatrix;

    public Vector3 up;

    public float yaw;

    public ViewPortCamera(Vector3 cameraPosition, Vector3 cameraLookAt, Viewport viewPort)
    {
        this.cameraPosition = cameraPosition;
        this.cameraLookAt = cameraLookAt;
        this.viewPort = viewPort;

        // XNA requires 0 < nearClip < farClip for the projection. Anything closer than 1000 units
        // is clipped.
        this.nearClip = 1000.0f;// near plane - how close you can display something to the camera
        this.farClip = 100000.0f;// far plane - how far away can you display an object?

        // A 90 degree vertical field of view; XNA rejects angles outside (0, π).
        this.viewAngle = MathHelper.ToRadians(90); //converts to radians for the function
        this.up = new Vector3(0.0f, 1.0f, 0.0f);//specifies the up direction

        Reset();
    }

    /// <summary>
    /// The aspect ratio is cached, so call Reset after changing viewPort. The float cast avoids
    /// integer division: 1280x720 gives 1.777 rather than 1.
    /// </summary>
    public void Reset()
    {
        this.aspectRatio = (float)viewPort.Width / viewPort.Height; //aspect ratio - the view of the game window
    }

    public void Update()
    {
        // up must not be parallel to the look direction, or the view matrix degenerates.
        this.viewMatrix = Matrix.CreateLookAt(this.cameraPosition, this.cameraLookAt, this.up);

        this.projectionMatrix = Matrix.CreatePerspectiveFieldOfView(this.viewAngle, this.aspectRatio, this.nearClip, this.farClip);
    }

    public override string ToString()
    {
        string text = "";

        text += "Pos:" + this.cameraPosition + System.Environment.NewLine;
        text += "LookAt:" + this.cameraLookAt + System.Environment.NewLine;
        // The invariant culture keeps '.' as the decimal separator.
        text += "FOV: " + MathHelper.ToDegrees(this.viewAngle).ToString(System.Globalization.CultureInfo.InvariantCulture) + System.Environment.NewLine;
        text += "AspectRatio: " + this.aspectRatio.ToString(System.Globalization.CultureInfo.InvariantCulture) + System.Environment.NewLine;
        // This reports the preferred back buffer size, which need not match viewPort.
        text += "Res: " + Globals.graphicsDevMgr.PreferredBackBufferWidth.ToString() + "*" + Globals.graphicsDevMgr.PreferredBackBufferHeight.ToString();

        return text;
    }


}
