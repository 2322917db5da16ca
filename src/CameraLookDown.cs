/*
 * Start and Update are empty, so this component runs no logic.
 */
using UnityEngine;

public class CameraLookDown : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {

    }
}
