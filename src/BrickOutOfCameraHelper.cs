/*
 * Reports which camera edge a tower part has fully passed, treating the part as reaching
 * maxDistanceFromCenter from its position in each direction; yOffset moves only the bottom limit.
 */
using UnityEngine;

public class BrickOutOfCameraHelper
{
    public const string LEFT = "LEFT";
    public const string RIGHT = "RIGHT";
    public const string BOTTOM = "BOTTOM";
    public const string NONE = "NONE";

    public static string CheckBrickOutOfCamera(TowerPart towerPart, ZoomableCamera zoomableCamera, float yOffset = 0f)
    {
        var maxDistance = towerPart.maxDistanceFromCenter;
        var pos = towerPart.globalPosition;
        var x = pos.x;

        var result = NONE;

        // Bottom is tested first and wins over left or right; leaving past the top is never
        // reported.
        if (pos.y + maxDistance < zoomableCamera.bottomEdge + yOffset)
        {
            result = BOTTOM;
        }
        else
        {
            if (x + maxDistance < zoomableCamera.leftEdge)
            {
                result = LEFT;
            }
            else if (x - maxDistance > zoomableCamera.rightEdge)
            {
                result = RIGHT;
            }
        }

        return result;
    }
}
