/*
 * Declares two parameterless delegates and an enum naming the function kinds a functionType value
 * can select.
 */
using Microsoft.Xna.Framework;

public delegate void EventDelegate();
public delegate void ClickEvent();
public enum functionType { SIN, COS,HYPERBOLIC_TANGENT, RAMP, STEP, GAUSSIAN, SPIKE, TANGENT, INCREMENT, IDENTITY};
