/*
 * Drone states: idle, attacking or retreating.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public enum DroneState { Idle, Attack, Retreat};
