/*
 * Draws a three-line coordinate gizmo: red, goldenrod and blue segments along X, Y and Z through a
 * point, scaled by size and viewed through the chase camera. Instances share one static vertex
 * buffer, built on first construction, and a static effect; each instance keeps only its own
 * position, size and active flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Axis
{
  public Vector3 position;
  public float size;
  public bool active;

  /// <summary>
  /// Shared by every instance and filled once with six unit-length endpoints, two per axis.
  /// </summary>
  static VertexBuffer vBuffer;
  static BasicEffect basicEffect;

  public Axis()
  {
    position = new Vector3(0, 0, 0);
    size = 10000;
    active = false;
    if (basicEffect == null)
      basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
    InitVertexBuffer();
  }

  public Axis(Vector3 position, float size)
  {
    this.position = position;
    this.size = size;
    active = true;

    basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
    InitVertexBuffer();
  }

  public void Spawn(Vector3 position, float size)
  {
    this.position = position;
    this.size = size;

    active = true;
  }

  void InitVertexBuffer()
  {
    if (vBuffer == null)
    {
      int capacity = 6;
      VertexPositionColor[] verts = new VertexPositionColor[capacity];

      verts[0] = new VertexPositionColor(new Vector3(-1, 0, 0), Color.DarkRed);
      verts[1] = new VertexPositionColor(new Vector3(1, 0, 0), Color.DarkRed);
      verts[2] = new VertexPositionColor(new Vector3(0, -1, 0), Color.DarkGoldenrod);
      verts[3] = new VertexPositionColor(new Vector3(0, 1, 0), Color.DarkGoldenrod);
      verts[4] = new VertexPositionColor(new Vector3(0, 0, -1), Color.DarkBlue);
      verts[5] = new VertexPositionColor(new Vector3(0, 0, 1), Color.DarkBlue);

      vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionColor), verts.Length,
        BufferUsage.None);
      vBuffer.SetData(verts);
    }
  }

  public void Draw()
  {
    // Unit vertices span -1 to 1, so scaling by size makes each axis 2*size long; e.g. size 10000
    // draws lines from -10000 to 10000 around position.
    basicEffect.World = Matrix.CreateScale(size) * Matrix.CreateTranslation(position);
    basicEffect.View = Globals.chaseCamera.viewMatrix;
    basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

    Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);

    foreach(EffectPass  pass in basicEffect.CurrentTechnique.Passes)
    {
      pass.Apply();
    }

    // Three primitives from six vertices: LineList pairs vertices 0-1, 2-3 and 4-5.
    Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList, 0, 3);
  }
}
