/*
 * Moves a purchased drone along a polar rose curve around a centre point and draws its shared
 * model. Each Update advances theta, has PatternFunction set r, turns r and theta into the offset
 * transformVec, lets droneState pick movePosition, steers there at a fixed speed and derives yaw
 * for Draw. The Move methods switch between Idle, Attack and Retreat based on
 * Globals.selectedObject and distances. UpdateMP is a separate path that nudges theta and position
 * toward lastSentTheta and lastSentPosition and only follows the state it is given. Update does
 * nothing until Purchase sets purchased.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Drone : GameObject
{
    public static int price = 100000;
    private GameObject owner;
    public DroneState droneState;
    public Vector3 lastSentPosition;
    public Vector3 targetPosition;
    private static float speed = 25f;
    private float yaw;
    private static float maxThetaError = MathHelper.ToRadians(45f);
    public bool purchased = false;
    static Model droneModel;
    private Vector3 defaultOffsetFromTarget = new Vector3(25000, 0, 0);
    private Vector3 movePosition;

    //Drone Circle Logic variables
    static Vector3 defaultHeading = new Vector3(0, 0, -1);

    //r=cos(3*theta) three petal flower, r=cos(5*theta) five petal flower
    //https://www.wolframalpha.com/input?i=r%3Dcos%285x%29
    public float theta;
    public float lastSentTheta;
    public float r;
    private int pattern = 1;
    private Vector3 transformVec;

    //circle pattern logic vars
    private float retreatDistance = 100000;
    /// <summary>
    /// Both distances are measured from Globals.player, not the owner: past 100000 the drone
    /// retreats, and past 120000 it jumps onto the owner.
    /// </summary>
    private float teleportDistance = 120000;

    //direction switching timer
    private float directionChangeTimer = 0f;
    private float direction = 1.0f; //should be negative or positive 1
    private float directionChangeTime = 10000f;

    public Drone(GameObject owner)
    {
        this.owner = owner;
        droneState = DroneState.Idle;
        targetPosition = new Vector3(0, 0, 0);
        InitDroneModel();
    }

    void InitDroneModel()
    {
        if (droneModel == null)
        {
            droneModel = ModelMgr.GetRefToModelByName("Drone");
        }
    }

    public void Spawn()
    {
        position = owner.position + defaultOffsetFromTarget;
        droneState = DroneState.Idle;
    }

    public void Purchase()
    {
        // A second purchase only shows a message and the error sound; the first one spawns the
        // drone next to its owner, and Update starts moving it from then on.
        if (!purchased)
        {
            purchased = true;
            Spawn();
            MessageQueue.AddPriorityBigMessage("Purchased autonomous Drone!");
            SoundManager.BuyShip();
            AchievementMgr.CheckDrone();
        }
        else
        {
            MessageQueue.AddPriorityBigMessage("You already own an autonomous Drone!");
            SoundManager.UIError();
        }
    }

    public void Update()
    {
        if (purchased == true)
        {
            // Each time the running total passes the interval, direction flips sign and a new
            // interval between 5000 and 20000 is drawn, so the flips come at irregular times.
            directionChangeTimer += Globals.timeElapsed;
            if (directionChangeTimer > directionChangeTime)
            {
                direction = direction * -1.0f;
                directionChangeTime = RNG.GetRandomFloat(5000f, 20000f);
                directionChangeTimer = 0.0f;
            }

            // theta grows by one degree per call, whatever the elapsed time, and wraps into [0,
            // 2π), so one lap of the curve takes 360 calls.
            theta += MathHelper.ToRadians(1);
            theta %= (float)(2 * System.Math.PI);

            // Example with pattern 1: at theta 45° r = sin(90°) = 1, giving transformVec ≈ (21213,
            // 0, 21213); at 90° r = 0 and the target is the centre itself; at 135° r = -1, which
            // flips the point to (21213, 0, -21213). Y of the offset stays 0.
            PatternFunction();
            float cos = (float)(r * (System.Math.Cos((double)(theta))));
            float sin = (float)(r * (System.Math.Sin((double)(theta))));

            transformVec.X = cos * 30000;
            transformVec.Z = sin * 30000;

            switch (droneState)
            {
                case DroneState.Attack:
                    MoveAttack();
                    break;
                case DroneState.Idle:
                    MoveIdle();
                    break;
                case DroneState.Retreat:
                    MoveRetreat();
                    break;
                default:
                    MoveIdle();
                    break;
            }

            // Steering is a straight line to movePosition at constant speed; within 0.1 units the
            // drone keeps moving along defaultHeading (-Z) instead of normalizing a near-zero
            // vector.
            velocity = movePosition - position;
            if (velocity.Length() > 0.1f)
            {
                velocity.Normalize();
            }
            else
            {
                velocity = defaultHeading;
            }

            position += velocity * speed * Globals.timeElapsed;


            //calculate the angle between the two vectors and find the yaw
            float dot = Vector3.Dot(velocity, defaultHeading);
            // acos of the dot with (0,0,-1) gives an unsigned angle in [0, π], and the X test
            // picks its side. For example, velocity (1,0,0) gives -π/2, and CreateRotationY(-π/2)
            // in Draw turns the model's -Z forward onto +X.
            yaw = (float)System.Math.Acos(dot);

            if (velocity.X > 0) { yaw *= -1; }

            // The teleport test must come first: a drone beyond 120000 is also beyond 100000, and
            // it is moved onto the owner instead of being set to Retreat.
            if (Vector3.Distance(position, Globals.player.position) > teleportDistance)
            {
                position = owner.position;
            }
            else if (Vector3.Distance(position, Globals.player.position) > retreatDistance)
            {
                droneState = DroneState.Retreat;
            }
        }
    }

    /// <summary>
    /// Adding 2π before the modulo keeps the difference non-negative when both angles lie in [0,
    /// 2π). For example, theta 0.1 and lastSentTheta 6.2 give (0.1 - 6.2 + 6.283) % 6.283 ≈ 0.183.
    /// Only X and Z snap to the sent position, so height stays local.
    /// </summary>
    public float CorrectRotation()
    {
        float theta_delta = ((theta - lastSentTheta) + MathHelper.ToRadians(360f)) % MathHelper.ToRadians(360f);
        float lerpCoeff = 1f;

        float dist = Vector3.Distance(position, lastSentPosition);

        if (dist > 30000)
        {
            position.X = lastSentPosition.X;
            position.Z = lastSentPosition.Z;
        }

        lerpCoeff = theta_delta;
        if (lerpCoeff < 0f) { lerpCoeff = 0f; }

        return lerpCoeff;
    }

    public void circleLogic()
    {
        // The returned delta goes through ToRadians before it is added, so theta moves by delta ×
        // π/180; a delta of 0.183 advances it by about 0.0032.
        theta += MathHelper.ToRadians(CorrectRotation());
        theta = theta % (float)(2 * System.Math.PI);
        PatternFunction();
        float cos = (float)(r * (System.Math.Cos((double)(theta))));
        float sin = (float)(r * (System.Math.Sin((double)(theta))));
        transformVec.X = cos * 30000;
        transformVec.Z = sin * 30000;
    }

    /// <summary>
    /// Unlike Update, it never changes droneState, never checks purchased and has no retreat or
    /// teleport test. Idle and Retreat orbit the owner the way MoveIdle does, and any other state
    /// orbits targetPosition as last written.
    /// </summary>
    public void UpdateMP()
    {
        if ((droneState == DroneState.Idle) || (droneState == DroneState.Retreat))
        {
            circleLogic();

            if (Vector3.Distance(position, owner.position) < 30000)
            {
                movePosition = owner.position + transformVec;
            }
            else
            {
                movePosition = owner.position;
            }

            velocity = movePosition - position;

            if (velocity.Length() > 0.1f)
            {
                velocity.Normalize();
            }
            else
            {
                velocity = defaultHeading;
            }

            position += velocity * speed * Globals.timeElapsed;

            //calculate the angle between the two vectors and find the yaw
            float dot = Vector3.Dot(velocity, defaultHeading);
            yaw = (float)System.Math.Acos(dot);

            if (velocity.X > 0)
            {
                yaw *= -1;
            }
        }
        else
        {
            circleLogic();
            movePosition = targetPosition + transformVec;


            velocity = movePosition - position;

            if (velocity.Length() > 0.1f)
            {
                velocity.Normalize();
            }
            else
            {
                velocity = defaultHeading;
            }

            position += velocity * speed * Globals.timeElapsed;

            //calculate the angle between the two vectors and find the yaw
            float dot = Vector3.Dot(velocity, defaultHeading);
            yaw = (float)System.Math.Acos(dot);

            if (velocity.X > 0)
            {
                yaw *= -1;
            }
        }
    }

    /// <summary>
    /// Signed angle between the direction to InputManager.pickedPosition and
    /// CPPNWeapon.defaultAimVector, negated when X &lt; 0, which is the opposite test from the
    /// movement yaw. A pick closer than 0.1 units falls back to the default vector itself.
    /// </summary>
    public float GetAimYaw()
    {
        Vector3 aimVector;
        aimVector = InputManager.pickedPosition - position;
        if (aimVector.Length() > 0.1f)
        {
            aimVector.Normalize();
        }
        else
        {
            aimVector = CPPNWeapon.defaultAimVector;
        }

        float dot = Vector3.Dot(aimVector, CPPNWeapon.defaultAimVector);
        float aimYaw = (float)System.Math.Acos(dot);
        if (aimVector.X < 0) { aimYaw *= -1; };

        return aimYaw;
    }

    public void MoveAttack()
    {
        // When the selection is cleared, for example by HotBar's drone icon, the drone returns to
        // Idle without setting movePosition, so this frame still steers toward the previous one.
        if (Globals.selectedObject == null)
        { droneState = DroneState.Idle; return; }

        // Only these five types are followed, and any other selection also returns the drone to
        // Idle; MoveIdle uses the same list to enter Attack.
        if (Globals.selectedObject is OtherPlayer || Globals.selectedObject is PirateShip || Globals.selectedObject is AlienShip
            || Globals.selectedObject is AlienStation || Globals.selectedObject is PirateStation)
        {
            movePosition = Globals.selectedObject.position + transformVec;
            targetPosition = Globals.selectedObject.position;
        }
        else
        {
            droneState = DroneState.Idle;
        }
    }

    public void MoveIdle()
    {
        if (Vector3.Distance(position, owner.position) < 30000)
        {
            movePosition = owner.position + transformVec;
        }
        else
        {
            movePosition = owner.position;
        }

        if (Globals.selectedObject != null)
        {
            if (Globals.selectedObject is OtherPlayer || Globals.selectedObject is PirateShip || Globals.selectedObject is AlienShip
                || Globals.selectedObject is AlienStation || Globals.selectedObject is PirateStation)
            {
                droneState = DroneState.Attack;
            }
        }
    }

    public void MoveRetreat()
    {
        movePosition = owner.position;

        if (Vector3.Distance(position, owner.position) < (30000 / 2))
        {
            droneState = DroneState.Idle;
        }
    }

    public void Draw()
    {
        // foreach casts each effect, so all of the model's effects must be BasicEffect. The model
        // is shared, so World is set for this drone just before mesh.Draw: scale 20 first, then
        // yaw about Y, then the move to position.
        foreach (ModelMesh mesh in droneModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;
                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;

                effect.World = Matrix.CreateScale(20f)
                                      * Matrix.CreateRotationY(yaw)
                                      * Matrix.CreateTranslation(position);
            }
            mesh.Draw();
        }
    }

    //Pattern function here
    void PatternFunction()
    {
        // Pattern 4 gives 1 - sin(theta), which ranges over [0, 2], and the clamp below cuts it to
        // 1; the other cases already stay within [-1, 1].
        switch (pattern)
        {
            case 1:
                //looks cool
                r = (float)(System.Math.Sin((double)(2 * theta)));
                break;
            case 2:
                //basic flower looking thingy
                r = (float)(System.Math.Cos((double)(3 * theta)));
                break;
            case 3:
                //five petal flower
                r = (float)(System.Math.Cos((double)(5 * theta)));
                break;
            case 4:
                r = (float)(1 - System.Math.Sin((double)(theta)));
                break;
            default:
                r = 1.0f;
                break;
        }
        if (r > 1.0f)
            r = 1.0f;
    }
}
