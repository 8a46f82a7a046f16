/*
 * Scatters textured stars over a sphere and draws them as 2D sprites around the player. The
 * constructor fixes each star's offset once. Draw adds the player's current position, projects the
 * result through the chase camera, and draws only the stars that are in front of the camera and
 * inside the back buffer. Because the offsets follow the player, the stars never get nearer or
 * farther as the ship moves.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// This class handles the star field
/// </summary>
public class PointStarField
{
    private List<TexturedStar> starList;
    private float depth;
    private Vector3 offset;
    private static Vector3 projectedPosition = Vector3.Zero;
    private static Vector2 origin = Vector2.Zero;
    private static Vector2 position2d = Vector2.Zero;




    /// <summary>
    /// star field constructor
    /// </summary>
    /// <param name="density">the number of stars</param>
    /// <param name="depth">the depth of the field</param>
    /// <param name="fieldRadius">the radius of the field</param>
    public PointStarField(int density, float depth, float fieldRadius)
    {
        // Sprite pivot at (8,8) in texture pixels, which is the point placed on the projected star
        // position.
        origin.X = 8;
        origin.Y = 8;
        this.depth = depth;
        this.offset = Vector3.Zero;
        this.offset.Y = depth;
        starList = new List<TexturedStar>();

        for (int n = 0; n < density; n++)
        {
            TexturedStar star = new TexturedStar();
            // Each axis is drawn uniformly from -fieldRadius to fieldRadius, giving a point in a
            // cube that is later pushed out to the sphere surface.
            star.position.X = RNG.GetRandomFloat(-fieldRadius, fieldRadius);
            star.position.Y = RNG.GetRandomFloat(-fieldRadius, fieldRadius);
            star.position.Z = RNG.GetRandomFloat(-fieldRadius, fieldRadius);

            // A point this close to the centre has no usable direction for Normalize, so it is
            // moved to straight up.
            if (star.position.LengthSquared() < .01f)
            {
                //this is the center, no good
                star.position.Y = 1;
            }
            else if( star.position.Y > 10000f)
            {
                // With fieldRadius 20000, a Y of 15000 becomes -15000, moving such stars to the
                // lower half. With fieldRadius at or below 10000 this branch never runs.
                star.position.Y *= -1;
            }

            // Every star ends exactly fieldRadius from the centre. For example, (3, 4, 0) with a
            // radius of 10 becomes (6, 8, 0).
            star.position.Normalize();
            star.position *= fieldRadius;



            starList.Add(star);
        }
    }

    /// <summary>
    /// Draw the star in 2d
    /// (use this because star is 2d)
    /// </summary>
    public void Draw()
    {
        Globals.spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive );
        foreach (TexturedStar star in starList)
        {
            projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(Globals.player.position + star.position,
                                                                                        Globals.chaseCamera.projectionMatrix,
                                                                                        Globals.chaseCamera.viewMatrix,
                                                                                        Matrix.Identity);

            //screen position
            position2d.X = projectedPosition.X;
            position2d.Y = projectedPosition.Y;

            // A negative view-space Z means the star lies in front of the camera. Without this
            // test, stars behind it could also project into the screen rectangle.
            if (Vector3.Transform(Globals.player.position + star.position, Globals.chaseCamera.viewMatrix).Z < 0 &&
                position2d.X >= 0 && position2d.X <= Globals.graphicsDevMgr.PreferredBackBufferWidth &&
                position2d.Y >= 0 && position2d.Y <= Globals.graphicsDevMgr.PreferredBackBufferHeight)  //if on screen draw it
                Globals.spriteBatch.Draw(star.texture, position2d, null, star.color, 0, origin, .5f, SpriteEffects.None, 0);
        }
        Globals.spriteBatch.End();
    }
}
