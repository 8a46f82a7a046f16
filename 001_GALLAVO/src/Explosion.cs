/*
 * Pooled particle burst: each explosion preallocates ten fire sprites, ten smoke sprites and
 * twenty debris pieces, and Spawn or SpawnSmall re-arms them all at a world point with random
 * velocity, spin, size and lifetime. Update advances each live particle by the elapsed
 * milliseconds, retiring particles past their own lifetime and the whole explosion after
 * smokeMaxLife. Draw projects each live particle's world position to the screen and draws it there
 * as a 2D sprite. The textures, the sprite origin and the colour scratch values are static and
 * shared by every instance.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Explosion : GameObject
{
  /// <summary>
  /// Pool sizes are read only by the constructor, so each instance's arrays hold exactly these
  /// counts.
  /// </summary>
  static int numberOfParticles = 10;
  static int numberOfDebris = 20;

  static float fireMaxSpeed = 3f;
  static float fireMinScale = 0.75f;
  static float fireMaxScale = 2f;
  static float fireMinLife = 800f;     // in milliseconds
  static float fireMaxLife = 1600f;     // in milliseconds
  /// <summary>
  /// Per-millisecond factors applied through Math.Pow in Update: decay shrinks velocity and alpha
  /// and expansion grows scale, so the change over a frame depends on elapsed time rather than on
  /// frame count.
  /// </summary>
  static float fireDecayRate = 0.999f;
  static float fireExpansionRate = 1.001f;
  static float fireRotationRate = 0.005f;

  static float smokeMaxSpeed = 2f;
  static float smokeMinScale = 0.75f;
  static float smokeMaxScale = 2f;
  static float smokeMinLife = 800f;     // in milliseconds
  static float smokeMaxLife = 1600f;     // in milliseconds
  static float smokeDecayRate = 0.999f;
  static float smokeExpansionRate = 1.001f;
  static float smokeRotationRate = 0.001f;

  /// <summary>
  /// Debris starts much faster than fire or smoke and is slowed by debrisFriction once per Update
  /// call rather than per millisecond.
  /// </summary>
  static float debrisMaxSpeed = 20f;
  static float debrisMinLife = 1000f;     // in milliseconds
  static float debrisMaxLife = 1800f;     // in milliseconds
  static float debrisMaxRotationRate = 0.002f;
  static float debrisFriction = 0.9999f;

  /// <summary>
  /// Milliseconds since the last spawn; compared against smokeMaxLife to retire the whole
  /// explosion.
  /// </summary>
  float ttlTimer;

  ExplosionParticle[] fireParticleList;
  ExplosionParticle[] smokeParticleList;
  DebrisParticle[] debrisParticleList;

  static Texture2D fireTexture = null;
  static Texture2D smokeTexture = null;

  /// <summary>
  /// Scratch values reused by Draw: only the alpha component of colorVector changes per particle
  /// before it is turned into color.
  /// </summary>
  static Vector4 colorVector = new Vector4(1, 1, 1, 1);
  static Color color = new Color();
  /// <summary>
  /// Centre of the fire texture in pixels; used as the rotation pivot for both fire and smoke
  /// sprites.
  /// </summary>
  static Vector2 origin = Vector2.Zero;

  public Explosion()
  {
    this.position = Vector3.Zero;

    ttlTimer = 0;
    active = false;

    // If either texture is missing, both are reloaded and the origin recomputed; the integer
    // halving truncates, e.g. a 65-pixel width gives an origin X of 32.
    if (fireTexture == null || smokeTexture == null)
    {
      fireTexture = TextureMgr.GetTextureByName("explosion-01");
      smokeTexture = TextureMgr.GetTextureByName("smoke-01");
      origin.X = fireTexture.Width / 2;
      origin.Y = fireTexture.Height / 2;
    }

    // Particles are allocated once here and reused by every spawn, so spawning creates no new
    // objects.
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

  /// <summary>
  /// Re-arms every particle whether or not the previous burst has finished, so respawning an active
  /// explosion restarts it at the new position.
  /// </summary>
  public void Spawn(Vector3 position)
  {
    this.position = position;

    active = true;
    ttlTimer = 0f;

    // Records the spatial hash sector of the spawn point in the inherited sector fields.
    sectorX = SpatialHashManager.HashX(position.X);
    sectorZ = SpatialHashManager.HashZ(position.Z);

    foreach (ExplosionParticle particle in fireParticleList)
    {
      particle.active = true;
      particle.position = position;
      particle.velocity.X = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed);
      particle.velocity.Y = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed);
      particle.velocity.Z = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed);
      // Starting angle is random over a full turn in radians.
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

      // Random pixel offset used as the sprite pivot in Draw, so debris pieces spin around
      // different points.
      particle.textureOrigin.X = RNG.GetRandomInt(0, 64);
      particle.textureOrigin.Y = RNG.GetRandomInt(0, 64);
    }
  }

  /// <summary>
  /// Works like Spawn except that fire and smoke speed, scale and lifetime are multiplied by 0.6;
  /// e.g. the fire lifetime range of 800 to 1600 ms becomes 480 to 960 ms. Debris is spawned with
  /// the same values as in Spawn.
  /// </summary>
  public void SpawnSmall(Vector3 position)
  {
    this.position = position;

    active = true;
    ttlTimer = 0f;

    sectorX = SpatialHashManager.HashX(position.X);
    sectorZ = SpatialHashManager.HashZ(position.Z);

    foreach (ExplosionParticle particle in fireParticleList)
    {
      particle.active = true;
      particle.position = position;
      particle.velocity.X = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed) * 0.6f;
      particle.velocity.Y = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed) * 0.6f;
      particle.velocity.Z = RNG.GetRandomFloat(-fireMaxSpeed, fireMaxSpeed) * 0.6f;
      particle.rotation = RNG.GetRandomFloat(-MathHelper.Pi, MathHelper.Pi);
      particle.rotationRate = RNG.GetRandomFloat(-fireRotationRate, fireRotationRate);
      particle.scale = RNG.GetRandomFloat(fireMinScale, fireMaxScale) * 0.6f;
      particle.ttl = RNG.GetRandomFloat(fireMinLife, fireMaxLife) * 0.6f;
      particle.ttlTimer = 0f;
      particle.alpha = 1f;
    }
    foreach (ExplosionParticle particle in smokeParticleList)
    {
      particle.active = true;
      particle.position = position;
      particle.velocity.X = RNG.GetRandomFloat(-smokeMaxSpeed, smokeMaxSpeed) * 0.6f;
      particle.velocity.Y = RNG.GetRandomFloat(-smokeMaxSpeed, smokeMaxSpeed) * 0.6f;
      particle.velocity.Z = RNG.GetRandomFloat(-smokeMaxSpeed, smokeMaxSpeed) * 0.6f;
      particle.rotation = RNG.GetRandomFloat(-MathHelper.Pi, MathHelper.Pi);
      particle.rotationRate = RNG.GetRandomFloat(-smokeRotationRate, smokeRotationRate);
      particle.scale = RNG.GetRandomFloat(smokeMinScale, smokeMaxScale) * 0.6f;
      particle.ttl = RNG.GetRandomFloat(smokeMinLife, smokeMaxLife) * 0.6f;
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

    // Once 1600 ms have passed since spawn the explosion deactivates and stops updating its
    // particles; the particles' own active flags are left as they were.
    if (ttlTimer > smokeMaxLife)
    {
      active = false;
      return;
    }

    foreach (ExplosionParticle particle in fireParticleList)
    {
      if (particle.active)
      {
        particle.ttlTimer += Globals.timeElapsed;
        // A particle expires when its own timer passes its random ttl; it is then skipped by
        // Update and Draw until the next spawn.
        if (particle.ttlTimer > particle.ttl)
        {
          particle.active = false;
          continue;
        }
        // At 16 ms elapsed, 0.999^16 is about 0.984, so velocity drops roughly 1.6% while scale
        // grows by about the same share through 1.001^16.
        particle.velocity *= (float)Math.Pow(fireDecayRate, Globals.timeElapsed);
        particle.scale *= (float)Math.Pow(fireExpansionRate, Globals.timeElapsed);
        // Velocity is in world units per millisecond, so position moves by velocity times the
        // elapsed milliseconds.
        particle.position += particle.velocity * Globals.timeElapsed;
        particle.rotation += fireRotationRate * Globals.timeElapsed;

        // Alpha starts at 1 on spawn and only shrinks from there, fading the sprite over its life.
        particle.alpha *= (float)Math.Pow(fireDecayRate, Globals.timeElapsed);
        particle.alpha *= fireDecayRate;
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
        // The friction factor is applied once per call: at 60 calls per second, debris keeps
        // 0.9999^60, about 99.4%, of its speed after one second.
        particle.velocity *= debrisFriction;
        particle.position += particle.velocity * Globals.timeElapsed;
        particle.rotation += particle.rotationRate * Globals.timeElapsed;
      }
    }
  }

  /// <summary>
  /// Expects Globals.spriteBatch to be begun by the caller, since only Draw calls are issued here.
  /// </summary>
  public void Draw()
  {
    Vector3 projectedCoordinates;
    Vector2 drawCoordinates;

    foreach (ExplosionParticle particle in fireParticleList)
    {
      if (particle.active)
      {
        // Viewport.Project maps the world position through view and projection to screen pixels;
        // depth is discarded, so sprites stack in loop order: fire, then smoke, then debris.
        projectedCoordinates = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix,
          Globals.chaseCamera.viewMatrix, Matrix.Identity);
        drawCoordinates.X = projectedCoordinates.X;
        drawCoordinates.Y = projectedCoordinates.Y;

        colorVector.W = particle.alpha;
        // White tint with the particle's alpha, so the texture keeps its own colours while fading
        // out.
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

        // Debris is drawn at a fixed scale of 1.25 in full white, pivoting on its random texture
        // origin.
        Globals.spriteBatch.Draw(particle.texture, drawCoordinates, null, Color.White,
          particle.rotation, particle.textureOrigin, 1.25f, SpriteEffects.None, 0);
      }
    }
  }
}
