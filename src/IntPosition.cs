using System;
using UnityEngine;

/// <summary>
/// Inspector entry of a countdown number and the anchors of its place on the screen.
/// </summary>
[Serializable]
public struct IntPosition
{
    public int Key;

    public Vector2 MinValue;

    public Vector2 MaxValue;
}
