using System;
using UnityEngine;

/// <summary>
/// Inspector pair of a countdown number and its colour.
/// </summary>
[Serializable]
public struct IntColor
{
    public int Key;

    public Color Value;
}
