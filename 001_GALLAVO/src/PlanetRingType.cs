/*
 * Width options for planet rings: wide, medium or thin.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

    public enum PlanetRingType
    {
        Wide,
        Medium,
        Thin
    }
