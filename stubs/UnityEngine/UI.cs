// Stand-in for the Unity engine's UI, which is not rebuilt: only what the game's scripts call.
using System;

namespace UnityEngine.UI;

public class Text : Component
{
    public string text;
}

public class Image : Component
{
    public Color color = new(1, 1, 1, 1);
}

public class Slider : Component
{
    public float minValue, maxValue = 1;
    float current;

    public float value
    {
        get => current;
        set => current = Math.Clamp(value, minValue, maxValue);
    }

    public float normalizedValue => (current - minValue) / (maxValue - minValue);
}
