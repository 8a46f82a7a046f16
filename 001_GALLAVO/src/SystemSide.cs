/*
 * Four sides of a system along the positive and negative X and Z axes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

    public enum SystemSide { posX, negX, posZ, negZ };
