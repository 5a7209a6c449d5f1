using UnityEngine;

public static class Utils
{
    public static float ScaleX = 1f;
    public static float ScaleY = 1f;

    /// <summary>
    /// Keeps how much larger the screen is than the size the UI was laid out for.
    /// </summary>
    public static void InitScreenScale(float width, float height)
    {
        ScaleX = Screen.width / width;
        ScaleY = Screen.height / height;
    }
}
