using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// This is a pirate drone class and it extends from GameObject class
/// </summary>
public class PirateDrone : GameObject
{
    private float yaw;
    private float speed = 25;
    private float rotationRate = -.005f;
    private PirateShip owner;
    private static float scale = 150;
    /// <summary>
    /// The model is static, so every drone shares one loaded model and its effects.
    /// </summary>
    private static Model model;

    /// <summary>
    /// constructor that takes a pirate ship object as a parameter
    /// </summary>
    /// <param name="owner">A pirate ship</param>
    public PirateDrone(PirateShip owner)
    {
        this.owner = owner;
    }

    /// <summary>
    /// This is a private method that initializes Pirate drone model
    /// </summary>
    private void InitDroneModel()
    {
        if (model == null)
        {
            model = ModelMgr.GetRefToModelByName("pirate_drone");
        }
    }

    /// <summary>
    /// This is a public method that spawns a pirate drone
    /// </summary>
    public void Spawn()
    {
        // A drone becomes active only when the owner's level is 100 or more. Spawn does not set
        // the drone's position.
        if (owner.level >= 100)
        {
            this.active = true;
        }
        else
        {
            this.active = false;
        }
    }

    public void Update()
    {
        if (owner.active == false)
            return;



    }

    /// <summary>
    /// This is a public method that draws the pirate drone
    /// </summary>
    public void Draw()
    {
        if (owner.landing == false)
        {
            // The spin advances in Draw, so it only runs while the drone is being drawn. The
            // modulo keeps yaw between -2π and 0. At a timeElapsed of 16 the drone turns -0.08
            // radians.
            yaw += rotationRate * Globals.timeElapsed;
            yaw %= MathHelper.TwoPi;

            InitDroneModel();

            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // These settings are written to the shared model's effects on every draw, so
                    // they also reach any other drawing of the same model.
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.DirectionalLight1.Enabled = false;
                    effect.DirectionalLight2.Enabled = false;
                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    // The order is scale, then rotate, then translate. Reversing it would scale
                    // the translation by 150 as well.
                    effect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(position);
                }
                mesh.Draw();
            }
        }
    }

    /// <summary>
    /// This is a public method that kills the pirate drone
    /// </summary>
    public void Die()
    {
        // The explosion uses the owner's sector, so the drone is taken to be in the same sector as
        // its ship.
        SpawnManager.SpawnSmallExplosion(position, owner.sectorX, owner.sectorZ);
        active = false;
    }
}
