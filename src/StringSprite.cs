using System;
using UnityEngine;

/// <summary>
/// Inspector pair of a spell name and the sprite that shows it.
/// </summary>
[Serializable]
public struct StringSprite
{
    public string Key;

    public Sprite Value;
}
