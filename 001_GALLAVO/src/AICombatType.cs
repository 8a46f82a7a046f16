/*
 * Combat styles an AI can use: standard, boids, circle or kamikaze.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


public enum AICombatType { standard, boids, circle, kamikaze };
