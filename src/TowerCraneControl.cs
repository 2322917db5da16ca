/*
 * Drives a tower crane from five control fields that the Set methods write and Update reads every
 * frame. moveb and movehfb use -1 as idle and otherwise index baseMoves and hookMoves, so the base
 * or the carriage moves toward that point. moveh and the two rotate fields use 0 as idle and
 * otherwise act as a direction multiplier, scaled by their speed and the frame time. Rope length
 * is the hook rope's local Z scale, kept between minRopeScale and maxRopeScale.
 */
using UnityEngine;

public class TowerCraneControl : MonoBehaviour
{

    #region Variables

    [Header("Элементы крана")]
    public GameObject baseCrane;//Основа крана
    public GameObject platformCrane;//Вращающаяся платформа крана
    public GameObject hook;//Крюк крана
    public GameObject hookBase;//Каретка для перемещения крюка
    public GameObject hookRope;//Канат крюка

    [Header("Границы движения")]
    public GameObject[] baseMoves;//Возможные точки движения базовой части крана
    public GameObject[] hookMoves;//Возможные точки движения каретки крюка

    [Header("Параметры движения")]
    public float speedRotBase;
    public float speedMoveBase;
    public float speedMoveHook;
    public float SpeedRotHook;
    public float minRopeScale;
    public float maxRopeScale;
    /// <summary>
    /// -1 means idle; any other value must be a valid baseMoves index, or MoveBase indexes out of
    /// range.
    /// </summary>
    public int moveb = -1;
    public int moveh = 0;
    /// <summary>
    /// Stored as a float but cast to int when MoveHookBase indexes hookMoves; -1 means idle.
    /// </summary>
    public float movehfb = -1;
    public float rotateb = 0;
    public float rotateh = 0;

    #endregion



    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        if (moveb != -1)
        {
            MoveBase(moveb);
        }
        if (moveh != 0)
        {
            MoveHookRope(moveh);
        }
        if (movehfb != -1)
        {
            MoveHookBase(movehfb);
        }
        if (rotateb != 0)
        {
            RotateBase(rotateb);
        }
        if (rotateh != 0)
        {
            RotateH(rotateh);
        }
    }
    /// <summary>
    /// The values persist until they are changed, so motion continues every frame until the idle
    /// value is set again.
    /// </summary>
    public void SetMoveB(int on)
    {
        moveb = on;
    }
    public void SetMoveH(int on)
    {
        moveh = on;
    }
    public void SetMoveHFB(int on)
    {
        movehfb = on;
    }
    public void SetRotateB(int on)
    {
        rotateb = on;
    }
    public void SetRotateH(int on)
    {
        rotateh = on;
    }
    public void MoveBase(int i)//движение базовой части крана
    {
        baseCrane.transform.position = Vector3.MoveTowards(baseCrane.transform.position, baseMoves[i].transform.position, Time.deltaTime * speedMoveBase);
    }

    public void RotateBase(float i)//вращение платформы крана
    {
        platformCrane.transform.localEulerAngles += new Vector3(0, speedRotBase * Time.deltaTime * i, 0);
    }

    public void RotateH(float i)//вращение крюка
    {
        hook.transform.localEulerAngles += new Vector3(0, 0, SpeedRotHook * Time.deltaTime * i);
    }

    public void MoveHookBase(float i)//движение каретки крюка
    {
        // Carriage speed comes from speedMoveBase, the same speed the base uses.
        hookBase.transform.position = Vector3.MoveTowards(hookBase.transform.position, hookMoves[(int)i].transform.position, Time.deltaTime * speedMoveBase);
    }

    public void MoveHookRope(int i)//Сдвижка крюка вверх/вниз - изменяем длину rope mesh
    {
        // Each branch changes Z by speedMoveHook*dt*i and resets X and Y scale to 1.
        if (i < 0)
        {
            // Shrinks only if one step stays at or above the minimum: for example, min 1, speed 2
            // and dt 0.1 need z >= 1.2.
            if (hookRope.transform.localScale.z >= minRopeScale + speedMoveHook * Time.deltaTime)//уменьшать можно до определенного предела
                hookRope.transform.localScale = new Vector3(1, 1, hookRope.transform.localScale.z + Time.deltaTime * speedMoveHook * i);
        }
        else
        {
            // Grows only while one step keeps the scale below maxRopeScale; at the limit the call
            // does nothing.
            if (hookRope.transform.localScale.z < maxRopeScale - speedMoveHook * Time.deltaTime)//предельное удлинение
                hookRope.transform.localScale = new Vector3(1, 1, hookRope.transform.localScale.z + Time.deltaTime * speedMoveHook * i);
        }
    }

}
