using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Explosion's larger sibling, for ships, stations and warheads: more, bigger and longer-lived fire
/// and smoke, more debris, and a flat blast wave that grows and fades on the XZ plane. Pooled like
/// Explosion: Spawn and SpawnWarheadBlast reset the existing particles.
/// </summary>
public class BigExplosion : GameObject
{
  static int numberOfParticles = 20;
  static int numberOfDebris = 30;

  static float fireMaxSpeed = 6f;
  static float fireMinScale = 1.5f;
  static float fireMaxScale = 4f;
  static float fireMinLife = 1200f;     // in milliseconds
  static float fireMaxLife = 2400f;     // in milliseconds
  static float fireDecayRate = 0.999f;
  static float fireExpansionRate = 1.001f;
  static float fireRotationRate = 0.005f;

  static float smokeMaxSpeed = 4f;
  static float smokeMinScale = 1.5f;
  static float smokeMaxScale = 4f;
  static float smokeMinLife = 1200f;     // in milliseconds
  static float smokeMaxLife = 2400f;     // in milliseconds
  static float smokeDecayRate = 0.999f;
  static float smokeExpansionRate = 1.001f;
  static float smokeRotationRate = 0.001f;

  static float debrisMaxSpeed = 30f;
  static float debrisMinLife = 1500f;     // in milliseconds
  static float debrisMaxLife = 2400f;     // in milliseconds
  static float debrisMaxRotationRate = 0.002f;
  static float debrisFriction = 0.9999f;

  /// <summary>
  /// The blast wave grows from nothing to its radius over the explosion's life while its alpha
  /// falls from 1 to 0. A warhead's wave reaches the warhead's damage radius.
  /// </summary>
  static float blastWaveRadius = 15000f;
  static float warheadBlastWaveRadius = 50000f;
  float maxBlastWaveRadius;
  float blastWaveScale;
  float blastWaveAlpha;
  float blastWaveRotation;

  float ttlTimer;

  ExplosionParticle[] fireParticleList;
  ExplosionParticle[] smokeParticleList;
  DebrisParticle[] debrisParticleList;

  static Texture2D fireTexture = null;
  static Texture2D smokeTexture = null;

  static Vector4 colorVector = new Vector4(1, 1, 1, 1);
  static Color color = new Color();
  static Vector2 origin = Vector2.Zero;

  static VertexBuffer vBuffer = null;
  static BasicEffect basicEffect = null;

  public BigExplosion()
  {
    this.position = Vector3.Zero;

    ttlTimer = 0;
    active = false;

    if (fireTexture == null || smokeTexture == null)
    {
      fireTexture = TextureMgr.GetTextureByName("explosion-01");
      smokeTexture = TextureMgr.GetTextureByName("smoke-01");
      origin.X = fireTexture.Width / 2;
      origin.Y = fireTexture.Height / 2;
    }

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

    fireParticleList = new ExplosionParticle[numberOfParticles];
    for (int i = 0; i < numberOfParticles; i++)
    {
      fireParticleList[i] = new ExplosionParticle();
    }

    smokeParticleList = new ExplosionParticle[numberOfParticles];
    for (int i = 0; i < numberOfParticles; i++)
    {
      smokeParticleList[i] = new ExplosionParticle();
    }

    debrisParticleList = new DebrisParticle[numberOfDebris];
    for (int i = 0; i < numberOfDebris; i++)
    {
      debrisParticleList[i] = new DebrisParticle();
    }
  }

  public void Spawn(Vector3 position)
  {
    SpawnParticles(position);
    maxBlastWaveRadius = blastWaveRadius;
  }

  /// <summary>
  /// Same fire, smoke and debris, with the blast wave grown to the warhead's damage radius.
  /// </summary>
  public void SpawnWarheadBlast(Vector3 position)
  {
    SpawnParticles(position);
    maxBlastWaveRadius = warheadBlastWaveRadius;
  }

  void SpawnParticles(Vector3 position)
  {
    this.position = position;

    active = true;
    ttlTimer = 0f;

    sectorX = SpatialHashManager.HashX(position.X);
    sectorZ = SpatialHashManager.HashZ(position.Z);

    blastWaveScale = 0f;
    blastWaveAlpha = 1f;
    blastWaveRotation = RNG.GetRandomFloat(-MathHelper.Pi, MathHelper.Pi);

    foreach (ExplosionParticle particle in fireParticleList)
    {
      particle.active = true;
      particle.position = position;
      particle.velocity.X = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed);
      particle.velocity.Y = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed);
      particle.velocity.Z = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed);
      particle.rotation = RNG.GetRandomFloat(-MathHelper.Pi, MathHelper.Pi);
      particle.rotationRate = RNG.GetRandomFloat(-fireRotationRate, fireRotationRate);
      particle.scale = RNG.GetRandomFloat(fireMinScale, fireMaxScale);
      particle.ttl = RNG.GetRandomFloat(fireMinLife, fireMaxLife);
      particle.ttlTimer = 0f;
      particle.alpha = 1f;
    }
    foreach (ExplosionParticle particle in smokeParticleList)
    {
      particle.active = true;
      particle.position = position;
      particle.velocity.X = RNG.GetRandomFloat(-smokeMaxSpeed, smokeMaxSpeed);
      particle.velocity.Y = RNG.GetRandomFloat(-smokeMaxSpeed, smokeMaxSpeed);
      particle.velocity.Z = RNG.GetRandomFloat(-smokeMaxSpeed, smokeMaxSpeed);
      particle.rotation = RNG.GetRandomFloat(-MathHelper.Pi, MathHelper.Pi);
      particle.rotationRate = RNG.GetRandomFloat(-smokeRotationRate, smokeRotationRate);
      particle.scale = RNG.GetRandomFloat(smokeMinScale, smokeMaxScale);
      particle.ttl = RNG.GetRandomFloat(smokeMinLife, smokeMaxLife);
      particle.ttlTimer = 0f;
      particle.alpha = 1f;
    }
    foreach (DebrisParticle particle in debrisParticleList)
    {
      particle.active = true;
      particle.position = position;
      particle.velocity.X = RNG.GetRandomFloat(-debrisMaxSpeed, debrisMaxSpeed);
      particle.velocity.Y = RNG.GetRandomFloat(-debrisMaxSpeed, debrisMaxSpeed);
      particle.velocity.Z = RNG.GetRandomFloat(-debrisMaxSpeed, debrisMaxSpeed);
      particle.rotation = RNG.GetRandomFloat(-MathHelper.Pi, MathHelper.Pi);
      particle.rotationRate = RNG.GetRandomFloat(-debrisMaxRotationRate, debrisMaxRotationRate);
      particle.ttl = RNG.GetRandomFloat(debrisMinLife, debrisMaxLife);
      particle.ttlTimer = 0f;

      particle.textureOrigin.X = RNG.GetRandomInt(0, 64);
      particle.textureOrigin.Y = RNG.GetRandomInt(0, 64);
    }
  }

  public void Update()
  {
    ttlTimer += Globals.timeElapsed;

    // The whole explosion ends with the longest-lived smoke.
    if (ttlTimer > smokeMaxLife)
    {
      active = false;
      return;
    }

    float life = ttlTimer / smokeMaxLife;
    blastWaveScale = MathHelper.Lerp(0f, maxBlastWaveRadius, life);
    blastWaveAlpha = MathHelper.Lerp(1f, 0f, life);

    foreach (ExplosionParticle particle in fireParticleList)
    {
      if (particle.active)
      {
        particle.ttlTimer += Globals.timeElapsed;
        if (particle.ttlTimer > particle.ttl)
        {
          particle.active = false;
          continue;
        }
        particle.velocity *= (float)Math.Pow(fireDecayRate, Globals.timeElapsed);
        particle.scale *= (float)Math.Pow(fireExpansionRate, Globals.timeElapsed);
        particle.position += particle.velocity * Globals.timeElapsed;
        particle.rotation += fireRotationRate * Globals.timeElapsed;

        particle.alpha *= (float)Math.Pow(fireDecayRate, Globals.timeElapsed);
      }
    }
    foreach (ExplosionParticle particle in smokeParticleList)
    {
      if (particle.active)
      {
        particle.ttlTimer += Globals.timeElapsed;
        if (particle.ttlTimer > particle.ttl)
        {
          particle.active = false;
          continue;
        }
        particle.velocity *= (float)Math.Pow(smokeDecayRate, Globals.timeElapsed);
        particle.scale *= (float)Math.Pow(smokeExpansionRate, Globals.timeElapsed);
        particle.position += particle.velocity * Globals.timeElapsed;
        particle.rotation += smokeRotationRate * Globals.timeElapsed;

        particle.alpha *= (float)Math.Pow(smokeDecayRate, Globals.timeElapsed);
      }
    }
    foreach (DebrisParticle particle in debrisParticleList)
    {
      if (particle.active)
      {
        particle.ttlTimer += Globals.timeElapsed;
        if (particle.ttlTimer > particle.ttl)
        {
          particle.active = false;
          continue;
        }
        particle.velocity *= debrisFriction;
        particle.position += particle.velocity * Globals.timeElapsed;
        particle.rotation += particle.rotationRate * Globals.timeElapsed;
      }
    }
  }

  /// <summary>
  /// Like Explosion.Draw, the caller must have the sprite batch open.
  /// </summary>
  public void Draw()
  {
    Vector3 projectedCoordinates;
    Vector2 drawCoordinates;

    foreach (ExplosionParticle particle in fireParticleList)
    {
      if (particle.active)
      {
        projectedCoordinates = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix,
          Globals.chaseCamera.viewMatrix, Matrix.Identity);
        drawCoordinates.X = projectedCoordinates.X;
        drawCoordinates.Y = projectedCoordinates.Y;

        colorVector.W = particle.alpha;
        color = new Color(colorVector);

        Globals.spriteBatch.Draw(fireTexture, drawCoordinates, null, color,
          particle.rotation, origin, particle.scale, SpriteEffects.None, 0);
      }
    }
    foreach (ExplosionParticle particle in smokeParticleList)
    {
      if (particle.active)
      {
        projectedCoordinates = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix,
          Globals.chaseCamera.viewMatrix, Matrix.Identity);
        drawCoordinates.X = projectedCoordinates.X;
        drawCoordinates.Y = projectedCoordinates.Y;

        colorVector.W = particle.alpha;
        color = new Color(colorVector);

        Globals.spriteBatch.Draw(smokeTexture, drawCoordinates, null, color,
          particle.rotation, origin, particle.scale, SpriteEffects.None, 0);
      }
    }
    foreach (DebrisParticle particle in debrisParticleList)
    {
      if (particle.active)
      {
        projectedCoordinates = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix,
          Globals.chaseCamera.viewMatrix, Matrix.Identity);
        drawCoordinates.X = projectedCoordinates.X;
        drawCoordinates.Y = projectedCoordinates.Y;

        Globals.spriteBatch.Draw(particle.texture, drawCoordinates, null, Color.White,
          particle.rotation, particle.textureOrigin, 1.5f, SpriteEffects.None, 0);
      }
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
