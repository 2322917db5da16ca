/*
 * Each physics step casts two downward rays from centerPos, tilted along Direction by opposite
 * step counters, until each one hits Target. InPlus and InMinus stop a side's sweep after its hit,
 * and points gathers the hit positions. Once both sides have hit, Left and Right move to the
 * midpoint of the two hits at centerPos height. A second, wider sweep may then run.
 */
using UnityEngine;
using System.Collections.Generic;

public class RopeConstruct : MonoBehaviour {
    public Transform centerPos;
    public GameObject[] Rope;
	public GameObject Target;
	public float MoveD;
    public bool InPlus;
    public bool InMinus;
    public Vector3 Direction;
    public List<Vector3> points;
    public GameObject Left, Right;
    int countL, countR;
    public int dir = 10;
    public int dir1 = -10;
	void Start () {
    
     
	}

    public void FindRopePlace()
    { }
	void FixedUpdate () {
        RaycastHit Hit;
        // Ray direction is Vector3.down plus Direction scaled by MoveD and dir, with a reach of
        // 100 units.
        if (!InPlus && Physics.Raycast(centerPos.position, Vector3.down + Direction*MoveD*dir, out Hit, 100))
        {

            Debug.DrawLine(centerPos.position, Vector3.down +Direction*MoveD*dir);
            if (Hit.collider.gameObject == Target)
            {
                points.Add(Hit.point);
                InPlus = true;
                countL++;
                Left.transform.LookAt(Hit.point);
              
            }
            else
            {
                InPlus = false;
            }
            // Every cast lowers dir by one, so from 10 the tilt shrinks toward straight down and
            // then crosses to the other side.
            dir--;
        }

        RaycastHit Hit1;
        if (!InMinus && Physics.Raycast(centerPos.position, Vector3.down + Direction*MoveD*dir1, out Hit1, 100))
        {

            Debug.DrawLine(centerPos.position, Vector3.down + Direction * MoveD * dir1);
            if (Hit1.collider.gameObject == Target)
            {
                points.Add(Hit1.point);
                InMinus = true;
                countR++;
                Right.transform.LookAt(Hit1.point);
            }
            else
            {
                InMinus = false;
            }
            // dir1 mirrors dir, rising from its negative start.
            dir1++;
        }

        // Each side adds one point before its flag stops it, so points[0] and points[1] come from
        // opposite sides.
        if (InMinus && InPlus && points.Count>1)
        {
            Left.transform.position = (points[1] + points[0]) / 2;
            Right.transform.position = (points[1] + points[0]) / 2;
            Left.transform.position = new Vector3(Left.transform.position.x, centerPos.position.y, Left.transform.position.z);
            Right.transform.position =new Vector3(Right.transform.position.x, centerPos.position.y, Right.transform.position.z);
            // Clearing keeps the next sweep's hits at indices 0 and 1.
            points.Clear();
            // After the first pair the total is 2, so both flags reset and a wider sweep restarts
            // from 20 and -20; its pair brings the total to 4 and the flags stay set.
            if (countL + countR < 4)
            {
                InMinus = !InMinus;
                InPlus = !InPlus;
                dir = 20;
                dir1 = -20;
            }
        }
	}
}
