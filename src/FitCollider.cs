/*
 * Acts as a one-shot editor tool. Ticking isStart copies each detail's last child box collider
 * onto the detail, shifting the centre by the child's local z, then removes the child's collider
 * and clears isStart.
 */
using UnityEngine;
	
[ExecuteInEditMode]
public class FitCollider : MonoBehaviour
{
	public GameObject[] details;
	public bool isStart;

	void Start () {
	
	}

	void Update () {
		if(isStart)
		{
			foreach(GameObject detail in details)
			{
				BoxCollider collBefore = detail.GetComponent<BoxCollider>();
				Transform lastPiece = detail.transform.GetChild(detail.transform.childCount-1);
				BoxCollider collAfter = lastPiece.GetComponent<BoxCollider>();
				
				collBefore.size = collAfter.size;
				// For example, a child centre z of 0.5 at local z 2 gives 2.5; the child's x and y
				// offsets are ignored.
				collBefore.center = new Vector3 (collAfter.center.x, collAfter.center.y, collAfter.center.z + lastPiece.localPosition.z);
				
				DestroyImmediate(collAfter);
			}
			
			isStart = false;
		}
	}
}
