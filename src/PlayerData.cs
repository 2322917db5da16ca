/*
 * Serializable player progress: score, country, location and per-location level arrays.
 */
using UnityEngine;
using System;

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
