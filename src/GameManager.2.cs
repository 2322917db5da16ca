using UnityEngine;
using System;

public enum AppType {
    GooglePlay_iOsFree,
    Amazon_iOsFull
};

/// <summary>
/// In a default instance the array fields are null and the ints are 0.
/// </summary>
[Serializable]
public struct PlayerData
{
    public int Score;
    public int Country;
    public int Location;
    public int LocationsCount;
    public int[] LevelsCurrent;
    public int[] LevelsEnded;
    public int[] LevelsCount;
}
