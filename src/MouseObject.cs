/*
 * Names the two mouse axes and declares a callback taking per-axis movement.
 */
using UnityEngine;

public enum MouseAxis { x, y, }
public delegate void MouseMoved(float xMovement, float yMovement);
