/*
 * Keeps a flat layer of sprite stars at one fixed Y depth inside a square around the player, and
 * draws them as additive 2D sprites through the chase camera. When the player moves far enough
 * that a star falls outside the square, Update moves it to a band on a random side of the player.
 * This lets a fixed number of stars follow the player without end. ReSpawn scatters all stars
 * around the player's current position at once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class TexturedStarfield
{
    public Vector3 position;

    List<TexturedStar> starList;

    float fieldInnerRadius = 500000f;
    float fieldOuterRadius = 750000f;
    float depth;

    /// <summary>
    /// Static, and every constructor writes it, so every starfield draws its sprites around texture
    /// point (8,8).
    /// </summary>
    static Vector2 origin = Vector2.Zero;
    /// <summary>
    /// Static scratch values that Draw overwrites for each star. All starfields share them.
    /// </summary>
    static Vector3 projectedPosition;
    static Vector2 position2d = Vector2.Zero;

    public TexturedStarfield(int density, float depth, float fieldInnerRadius, float fieldOuterRadius)
    {
        origin.X = 8f;
        origin.Y = 8f;

        this.depth = depth;
        this.fieldInnerRadius = fieldInnerRadius;
        this.fieldOuterRadius = fieldOuterRadius;
        starList = new List<TexturedStar>();

        // Stars start around the world origin rather than the player. Update or ReSpawn moves them
        // near the player later.
        for (int i = 0; i < density; i++)
        {
            TexturedStar star = new TexturedStar();
            star.position.X = RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
            star.position.Y = depth;
            star.position.Z = RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
            starList.Add(star);
        }
    }

    public void ReSpawn()
    {
        position = Globals.player.position;

        foreach (TexturedStar star in starList)
        {
            star.position.X = position.X + RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
            star.position.Y = depth;
            star.position.Z = position.Z + RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
        }
    }

    public void Update()
    {
        position = Globals.player.position;

        foreach (TexturedStar star in starList)
        {
            // The test is per axis, so the field is a square whose half-side is fieldOuterRadius,
            // not a circle.
            if (Math.Abs(star.position.X - Globals.player.position.X) > fieldOuterRadius || Math.Abs(star.position.Z - Globals.player.position.Z) > fieldOuterRadius)
            {
                // A value in [0,4) picks the side: below 1 is +X, below 2 is +Z, below 3 is -X,
                // otherwise -Z. Example with an inner radius of 500000 and an outer radius of
                // 750000: a player at X=0 and a result of 0.5 place the star at an X between
                // 500000 and 750000. That is inside the square, so the star stays until the player
                // moves again.
                float direction = RNG.GetRandomFloat(0, 4);
                if (direction < 1f)
                {
                    star.position.X = Globals.player.position.X + RNG.GetRandomFloat(fieldInnerRadius, fieldOuterRadius);
                    star.position.Z = Globals.player.position.Z + RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
                }
                else if (direction < 2f)
                {
                    star.position.X = Globals.player.position.X + RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
                    star.position.Z = Globals.player.position.Z + RNG.GetRandomFloat(fieldInnerRadius, fieldOuterRadius);
                }
                else if (direction < 3f)
                {
                    star.position.X = Globals.player.position.X - RNG.GetRandomFloat(fieldInnerRadius, fieldOuterRadius);
                    star.position.Z = Globals.player.position.Z + RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
                }
                else
                {
                    star.position.X = Globals.player.position.X + RNG.GetRandomFloat(-fieldOuterRadius, fieldOuterRadius);
                    star.position.Z = Globals.player.position.Z - RNG.GetRandomFloat(fieldInnerRadius, fieldOuterRadius);
                }
            }
        }
    }

    public void Draw()
    {
        // Begin and End wrap all the stars, so Draw must not be called inside another SpriteBatch
        // Begin.
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

        foreach (TexturedStar star in starList)
        {
            projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(star.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);

            position2d.X = projectedPosition.X;
            position2d.Y = projectedPosition.Y;

            // Skips stars whose projected point falls outside the preferred back-buffer size.
            if (position2d.X < 0f || position2d.X > Globals.graphicsDevMgr.PreferredBackBufferWidth || position2d.Y < 0f || position2d.Y > Globals.graphicsDevMgr.PreferredBackBufferHeight) continue;

            Globals.spriteBatch.Draw(star.texture, position2d, null, star.color, 0f, origin, 1f, SpriteEffects.None, 0f);
        }

        Globals.spriteBatch.End();
    }
}
