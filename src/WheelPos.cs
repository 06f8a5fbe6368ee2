/*
 * Names the four wheel positions: front or rear, left or right.
 */
using UnityEngine;

public enum WheelPos
{
    FRONT_LEFT,
    FRONT_RIGHT,
    REAR_LEFT,
    REAR_RIGHT
}
