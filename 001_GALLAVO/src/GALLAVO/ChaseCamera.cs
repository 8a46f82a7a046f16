using System;
using Microsoft.Xna.Framework;
namespace GALLAVO {
/// <summary>
/// Follows either the player's ship or the origin on a damped spring, rebuilding the view and
/// projection matrices on every Reset and Update.
/// </summary>
public class ChaseCamera
{
    // Camera matrices.
    public Matrix viewMatrix;
    public Matrix projectionMatrix;

    // Vectors.
    public Vector3 up = Vector3.Up;
    private Vector3 thirdPersonReference = new Vector3 (0, 16f, 10f);

    // Defaults.
    private float defaultZoom = 30000f;
    private float maxTimeLag = 0.5f;

    // Camera positions.
    public Vector3 position;
    private Vector3 velocity;
    private Vector3 desiredPosition;
    private Vector3 lookAt;
    private Vector3 desiredPositionOffset = new Vector3(0f, 16f, 10f);
    private Vector3 lookAtOffset = Vector3.Zero;

    // Spring values.
    private float stiffness = 3000f; // tightness
    public float damping = 500f; // less = more bounce
    private float mass = 25f; // weight
    private float aspectRatio = 4.0f / 3.0f;
    private float fieldOfView = MathHelper.ToRadians(85);
    public float nearClip = 1000f;
    public float farClip = 1000000.0f;

    // Camera facing.
    public float yaw;
    public Vector3 chasePosition;
    public Vector3 chaseDirection;
    private bool followPlayer;
    private static Matrix transform = Matrix.Identity;

    public ChaseCamera(bool followPlayer) {
        this.followPlayer = followPlayer;
        this.desiredPositionOffset = this.thirdPersonReference;
        this.desiredPositionOffset.Normalize();
        // Only the direction of thirdPersonReference is kept, and defaultZoom sets the length.
        // (0,16,10) has length about 18.87, so the offset becomes about (0, 25440, 15900).
        this.desiredPositionOffset *= this.defaultZoom;
    }

    public void Initialize()
    {
        // Get the Graphics world's viewport aspect ratio
        aspectRatio = (float)Globals.graphicsDevMgr.GraphicsDevice.Viewport.Width / (float)Globals.graphicsDevMgr.GraphicsDevice.Viewport.Height;
    }

    private void UpdateWorldPositions()
    {
        // Construct a matrix to transform from object space to worldspace
        transform = Matrix.Identity;
        transform.Forward = chaseDirection;
        transform.Up = up;
        transform.Right = Vector3.Cross(up, chaseDirection);

        // Calculate desired camera properties in world space
        desiredPosition = chasePosition + Vector3.TransformNormal(desiredPositionOffset, transform);
        // When the camera trails more than 40000 units from the target, it aims along the fixed
        // offset direction from its own position instead of at the ship.
        if(Vector3.Distance(this.position, chasePosition) > 40000.0f)
            lookAt = this.position - Vector3.TransformNormal(this.thirdPersonReference * defaultZoom, transform);
        else
            lookAt = chasePosition + Vector3.TransformNormal(lookAtOffset, transform);
    }

    private void UpdateMatrices()
    {
        viewMatrix = Matrix.CreateLookAt(this.position, this.lookAt, this.up);
        projectionMatrix = Matrix.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearClip, farClip);
    }

    public void Reset(bool resetVelocity)
    {
        if( followPlayer ) {
        chasePosition = Globals.player.position;
        chaseDirection = Vector3.TransformNormal (Ship.defaultFacingVector, Matrix.CreateRotationY(Globals.player.yaw));
        } else { 
            chasePosition = Vector3.Zero;
            chaseDirection = Ship.defaultFacingVector;
        }

        UpdateWorldPositions();

        // Reset camera spring if necessary
        if (resetVelocity)
        {
            velocity = Vector3.Zero;
        }

        // set our camera position to the new location (in case we haven't called update first)
        position = desiredPosition;
        UpdateMatrices();
    }

    public void Update()
    {
        // Globals.timeElapsed is scaled by 0.001 here. The clamp caps one update at 0.5, so a long
        // stall cannot fling the spring far past its target.
        float timeLeft = Globals.timeElapsed * 0.001f;

        // Prevent camera jumping.
        if (timeLeft > this.maxTimeLag)
            timeLeft = this.maxTimeLag;

        if( this.followPlayer ) {
            chasePosition = Globals.player.position;
            chaseDirection = Vector3.TransformNormal(Ship.defaultFacingVector, Matrix.CreateRotationY(Globals.player.yaw));
        } else {
            chasePosition = Vector3.Zero;
            chaseDirection = Ship.defaultFacingVector;
        }

        UpdateWorldPositions();

        // Stepped in slices of at most 0.05: one step much longer than that (a low frame rate)
        // swings the spring wider each frame until the camera is lost.
        for (; timeLeft > 0; timeLeft -= 0.05f)
        {
            float timeStep = Math.Min(timeLeft, 0.05f);
            Vector3 stretch = position - desiredPosition;
            // This is a Hooke spring with linear damping. Per unit mass it gives 120 stiffness and
            // 20 damping. Critical damping would be about 548, so 500 leaves a slight overshoot.
            Vector3 force = (-stiffness * stretch) - (damping * velocity);
            Vector3 acceleration = force / mass;
            // Velocity is updated before position, so the new velocity already moves the camera
            // in this step.
            velocity += acceleration * timeStep;
            position += velocity * timeStep;
        }
        
        UpdateMatrices();
    }
}
}
