/*
 * Rescales a coordinate from an 800 by 480 layout to the current screen, e.g. x 400 gives half of
 * Screen.width.
 */
using UnityEngine;

public class Utils
{
    public static float getX(float valX)
    {
        float new_valX = (valX / 800) * 100;
        return ((new_valX / 100) * Screen.width);
    }

    public static float getY(float valY)
    {
        float new_valY = (valY / 480) * 100;
        return ((new_valY / 100) * Screen.height);
    }

}
