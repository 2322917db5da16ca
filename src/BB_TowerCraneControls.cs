/*
 * Each frame it reads four input axes. These slide HookBase, rotate TowerBase, raise or lower Hook
 * between world heights 13 and 41, and move this object along world z between 385 and 416. Two
 * raycasts then decide whether Hook is pushed up automatically: it rises while a layer-13 collider
 * lies above it and no layer-14 collider lies below this object.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BB_TowerCraneControls : MonoBehaviour
{
    public GameObject TowerBase;
    public GameObject HookBase;
    public GameObject Hook;
    private float Vert2;
    private float Hor2;

    private float VertHook;

    private float Moving;

    /// <summary>
    /// HookBaseLimit is a counter kept in step with HookBase, not a position. Full input changes it
    /// by 1 per second while HookBase moves 10 units, and movement in a direction stops once the
    /// counter passes 9.3 or 10.4.
    /// </summary>
    public float HookBaseLimit = 10;
    private float HookBaseLimit_Max = 10.4f;
    private float HookBaseLimit_Min = 9.3f;

    public float Offset;

    private bool PlacedPiece;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vert2 = CrossPlatformInputManager.GetAxis("Vertical2");
        // Example: Vert2 = 1 for 0.5 s lowers the counter from 10 to 9.5 and moves HookBase 5
        // units along its local down axis. The limit is checked before the step, so the counter
        // can pass a limit by one frame's change.
        if (Vert2 > 0 && HookBaseLimit > HookBaseLimit_Min ||
            Vert2 < 0 && HookBaseLimit < HookBaseLimit_Max)
        {
            HookBase.transform.Translate(-Vector3.up * CrossPlatformInputManager.GetAxis("Vertical2") *
                Time.deltaTime * 10, Space.Self);
            HookBaseLimit -= Vert2 * Time.deltaTime;
        }

        Hor2 = CrossPlatformInputManager.GetAxis("Horizontal2");

        TowerBase.transform.Rotate(Vector3.up * Hor2 * Time.deltaTime * 40, Space.World);


        VertHook = CrossPlatformInputManager.GetAxis("VerticalHookPosition");
        if (VertHook > 0 && Hook.transform.position.y < 41 ||
            VertHook < 0 && Hook.transform.position.y > 13)
        {
            Hook.transform.Translate(Vector3.up * VertHook * Time.deltaTime * 10, Space.World);
        }

        RaycastHit[] hitsUp;
        hitsUp = Physics.RaycastAll(Hook.transform.position - Vector3.up * Offset, Vector3.up, 100);

        RaycastHit[] hitsPlacedPiece;
        hitsPlacedPiece = Physics.RaycastAll(transform.position, Vector3.down, 100);

        PlacedPiece = false;

        for (int i = 0; i < hitsPlacedPiece.Length; i++)
        {
            if (hitsPlacedPiece[i].collider.gameObject.layer == 14)
            {
                PlacedPiece = true;
            }
        }

        // The raise is applied once per layer-13 hit, so two colliders above the hook lift it
        // twice as fast.
        for (int i = 0; i < hitsUp.Length; i++)
        {
            if (hitsUp[i].collider.gameObject.layer == 13 && !PlacedPiece)
            {
                Hook.transform.Translate(Vector3.up * 10 * Time.deltaTime, Space.World);
            }
        }

        // The clamp runs after the automatic raise too, so neither input nor raycasts leave the
        // hook outside 13 to 41.
        if (Hook.transform.position.y > 41)
        {
            Hook.transform.position = new Vector3(Hook.transform.position.x, 41, Hook.transform.position.z);
        }

        if (Hook.transform.position.y < 13)
        {
            Hook.transform.position = new Vector3(Hook.transform.position.x, 13, Hook.transform.position.z);
        }

        Moving = CrossPlatformInputManager.GetAxis("Moving");
        if (Moving > 0 && transform.position.z < 416 ||
            Moving < 0 && transform.position.z > 385)
        {
            transform.Translate(Vector3.forward * Moving * Time.deltaTime * 10, Space.World);
        }
    }
}
