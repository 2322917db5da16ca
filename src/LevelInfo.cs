/*
 * Keeps static state for the app's lifetime: a level id, a passed flag for each level, a started
 * flag and a list of Deform entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelInfo : MonoBehaviour
{
    public static int level_id;

    public static bool level1Passed;
    public static bool level2Passed;
    public static bool level3Passed;
    public static bool level4Passed;
    public static bool level5Passed;
    public static bool level6Passed;
    public static bool level7Passed;
    public static bool level8Passed;
    public static bool level9Passed;
    public static bool level10Passed;

    public static bool started = false;

    /// <summary>
    /// Each entry holds a position, a radius and a dig flag.
    /// </summary>
    public struct Deform
    {
        public Vector3 position;
        public float radius;
        public bool dig;
    }

    public static List<Deform> deforms = new List<Deform>();
}
