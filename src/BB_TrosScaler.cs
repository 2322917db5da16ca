using UnityEngine;

/// <summary>
/// Stretches the rope along local z to match the gap to the hook. With a gap of 20 and multiplier
/// 0.25, the z scale is 5.
/// </summary>
public class BB_TrosScaler : MonoBehaviour
{
    public GameObject Hook;

    public float multiplier = 0.25f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = new Vector3(1, 1, multiplier * (transform.position.y - Hook.transform.position.y));
    }
}
