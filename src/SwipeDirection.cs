/*
 * Swipe directions as distinct powers of two, with None as zero.
 */
using UnityEngine;

public enum SwipeDirection
{
    None = 0,
    Left = 1,
    Right = 2,
    Up = 4,
    Down = 8,
}
