using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Explosion's larger sibling, for ships, stations and warheads: several explosions' fire, smoke
/// and debris at one spot, and a flat blast wave that grows and fades on the XZ plane. Pooled like
/// Explosion: Spawn and SpawnWarheadBlast reset the existing explosions.
/// </summary>
public class BigExplosion : GameObject
{
  static int numberOfExplosions = 3;

  /// <summary>
  /// The blast wave grows from nothing to its radius over the explosion's life while its alpha
  /// falls from 1 to 0. A warhead's wave reaches the warhead's damage radius.
  /// </summary>
  static float blastWaveRadius = 15000f;
  static float warheadBlastWaveRadius = 50000f;
  static float blastWaveLife = 1600f;     // in milliseconds, as long as an Explosion lasts
  float maxBlastWaveRadius;
  float blastWaveScale;
  float blastWaveAlpha;
  float blastWaveRotation;

  float ttlTimer;

  Explosion[] explosionList;

  static VertexBuffer vBuffer = null;
  static BasicEffect basicEffect = null;

  public BigExplosion()
  {
    this.position = Vector3.Zero;

    ttlTimer = 0;
    active = false;

    if (basicEffect == null)
    {
      basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
      basicEffect.VertexColorEnabled = false;
      basicEffect.TextureEnabled = true;
      basicEffect.Texture = TextureMgr.GetTextureByName("blastwave");
    }

    if (vBuffer == null)
    {
      // A unit quad on the XZ plane, -1..1, as the shields and vortexes use.
      VertexPositionTexture[] verts = new VertexPositionTexture[6];
      verts[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
      verts[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
      verts[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));
      verts[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
      verts[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
      verts[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
      vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), verts.Length, BufferUsage.None);
      vBuffer.SetData<VertexPositionTexture>(verts);
    }

    explosionList = new Explosion[numberOfExplosions];
    for (int i = 0; i < numberOfExplosions; i++)
    {
      explosionList[i] = new Explosion();
    }
  }

  public void Spawn(Vector3 position)
  {
    SpawnExplosions(position);
    maxBlastWaveRadius = blastWaveRadius;
  }

  /// <summary>
  /// Same fire, smoke and debris, with the blast wave grown to the warhead's damage radius.
  /// </summary>
  public void SpawnWarheadBlast(Vector3 position)
  {
    SpawnExplosions(position);
    maxBlastWaveRadius = warheadBlastWaveRadius;
  }

  void SpawnExplosions(Vector3 position)
  {
    this.position = position;

    active = true;
    ttlTimer = 0f;

    sectorX = SpatialHashManager.HashX(position.X);
    sectorZ = SpatialHashManager.HashZ(position.Z);

    blastWaveScale = 0f;
    blastWaveAlpha = 1f;
    blastWaveRotation = RNG.GetRandomFloat(-MathHelper.Pi, MathHelper.Pi);

    foreach (Explosion explosion in explosionList)
    {
      explosion.Spawn(position);
    }
  }

  public void Update()
  {
    ttlTimer += Globals.timeElapsed;

    if (ttlTimer > blastWaveLife)
    {
      active = false;
      return;
    }

    float life = ttlTimer / blastWaveLife;
    blastWaveScale = MathHelper.Lerp(0f, maxBlastWaveRadius, life);
    blastWaveAlpha = MathHelper.Lerp(1f, 0f, life);

    foreach (Explosion explosion in explosionList)
    {
      if (explosion.active) explosion.Update();
    }
  }

  /// <summary>
  /// Like Explosion.Draw, the caller must have the sprite batch open.
  /// </summary>
  public void Draw()
  {
    foreach (Explosion explosion in explosionList)
    {
      if (explosion.active) explosion.Draw();
    }
  }

  /// <summary>
  /// Drawn after the sprite batch has ended, under the states it left on the device.
  /// </summary>
  public void DrawBlastWave()
  {
    basicEffect.View = Globals.chaseCamera.viewMatrix;
    basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
    basicEffect.Alpha = blastWaveAlpha;
    basicEffect.World = Matrix.CreateScale(blastWaveScale) * Matrix.CreateRotationY(blastWaveRotation) * Matrix.CreateTranslation(position);

    foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
    {
      pass.Apply();
    }
    Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
    Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
  }
}
