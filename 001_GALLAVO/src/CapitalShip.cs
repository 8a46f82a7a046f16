/*
 * A scenery ship that draws one of two shared mothership models at a given position and scale,
 * turning it about the vertical axis at a small random rate. Spawn picks the model, heading and
 * turn rate; Update advances the heading by elapsed time; Draw sets each mesh effect's lighting
 * and matrices, then draws the mesh.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A huge ship parked below the play plane as scenery. It only turns slowly in place; nothing
/// collides with it.
/// </summary>
public class CapitalShip : GameObject
{
    private Model shipModel;
    /// <summary>
    /// Shared by every instance and filled once, by the first constructor to run.
    /// </summary>
    private static List<Model> modelList;

    private float scale;
    private float yaw;
    private float rotationRate;

    public CapitalShip()
    {
        name = "Capital Ship";
        position = Vector3.Zero;
        active = false;
        scale = 1f;
        yaw = 0f;
        rotationRate = 0f;

        InitModelList();
        // Until Spawn picks one, the first model is used.
        shipModel = modelList[0];
    }

    private void InitModelList()
    {
        if (modelList == null)
        {
            modelList = new List<Model>();
            modelList.Add(ModelMgr.GetRefToModelByName("mothership-01"));
            modelList.Add(ModelMgr.GetRefToModelByName("mothership-02"));
        }
    }

    public void Spawn(string name, Vector3 position, float scale)
    {
        this.name = name;
        this.position = position;
        this.scale = scale;

        shipModel = modelList[RNG.GetRandomInt(0, modelList.Count - 1)];

        // A random heading and a slow turn either way, like the planets.
        yaw = RNG.GetRandomFloat(0f, MathHelper.TwoPi);
        // In radians per millisecond: at the extreme 0.00005 a full turn takes about 126 seconds.
        rotationRate = RNG.GetRandomFloat(-0.00005f, 0.00005f);

        active = true;
    }

    public void Update()
    {
        yaw += rotationRate * Globals.timeElapsed;
        // Keeps yaw within one turn either side of zero; a negative rate leaves it negative,
        // because % keeps the sign of the left operand.
        yaw %= MathHelper.TwoPi;
    }

    public void Draw()
    {
        foreach (ModelMesh mesh in shipModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                // The effects belong to the shared model, so each ship sets its own lighting and
                // matrices on them right before drawing each mesh.
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                effect.World = Matrix.CreateScale(scale) *
                               Matrix.CreateRotationY(yaw) *
                               Matrix.CreateTranslation(position);
            }
            mesh.Draw();
        }
    }

    /// <summary>
    /// The name tag shows this.
    /// </summary>
    public override string ToString()
    {
        return name;
    }
}
