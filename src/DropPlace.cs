/*
 * Receives containers that the hook drops. When an object tagged "Container" enters the trigger,
 * this releases the hook's joint, makes the cargo kinematic, eases it onto this place's pose each
 * frame, and records it both here and in GoodsController. Once the count reaches goodsMax and the
 * cargo has settled, it calls GoodsController.SwitchMarkers and deactivates itself. Awake creates
 * the goods list, so it must run before any AddGoods call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropPlace : MonoBehaviour 
{
    public Object prefab;
    public GameObject marker;

	public List <Container> goods;
	public int goodsMax = 1;
	
	public bool isLoaded;

	public int goodsCurrent
	{
		get
		{
			return goods.Count;
		}
	}
	
	public int drops;
	public int drops_needed;
	
	public GameObject highlight;
	public bool unload = false;
	
	public float movingSpeed = 0.5f;
	public Main main;
    public hook myHook;
	
	[SerializeField]
	private bool isMoving;
	private Transform movingCargo;
	private Rigidbody movingRb;
	
	void Awake () 
	{
		goods = new List <Container>();
        if (marker == null)
        {
            marker = this.transform.FindChild("Marker").gameObject;
        }
	}

    void Start()
    {
        if (highlight != null)
        {
            highlight.transform.parent = null;
        }
        if (main == null)
        {
            main = FindObjectOfType<Main>();
        }
        if(myHook == null)
        {
            myHook = FindObjectOfType<hook>();
        }
    }
	
	void Update () 
	{
        if (highlight != null)
        {
            highlight.transform.rotation = Quaternion.LookRotation(highlight.transform.position - Camera.main.transform.position);
        }
		if(isMoving && movingCargo != null)
		{
			// Below a squared distance of 0.005 (about 0.07 units) the cargo snaps into place.
			// Otherwise it moves movingSpeed*deltaTime of the remaining gap, e.g. 0.5*0.02 = 1%
			// per frame, so it slows as it nears.
			if((movingCargo.position - transform.position).sqrMagnitude >= 0.005f)
			{
				movingCargo.position = Vector3.Lerp(movingCargo.position, this.transform.position, movingSpeed * Time.deltaTime);
				movingCargo.rotation = Quaternion.Lerp(movingCargo.rotation, this.transform.rotation, movingSpeed * Time.deltaTime);
			}
			else
			{
				movingCargo.position = this.transform.position;
				movingCargo.rotation = this.transform.rotation;
				isMoving = false;
			}
		}

		// This runs only after the cargo has settled. SwitchMarkers is called before deactivation
		// because it may enable the next drop place.
		if(isLoaded && !isMoving)
		{
			Debug.Log("The job is done. I'm leaving...");
			GoodsController.Instance.SwitchMarkers(this);
			this.gameObject.SetActive(false);
		}
	}
	
	void OnTriggerEnter(Collider coll)
	{
		if(!isLoaded && coll.transform.tag == "Container") 
		{
            
			main.bucket_filled = false;
			// Retagging keeps the same container from passing this check again, here or at any
			// other drop place.
			coll.transform.tag = "ContainerStay";
			coll.gameObject.layer = LayerMask.NameToLayer("TerrainForRaycast");
			GameObject attachPoint = new GameObject("Attachment Point");
			Rigidbody attachRb = attachPoint.AddComponent<Rigidbody>();
			// Pointing the hook joint at a temporary rigidbody, which is then destroyed, detaches
			// the container from the hook.
			myHook.jt.connectedBody = attachRb;
            myHook.ReturnHelperBone();
			Destroy(attachPoint);

			isMoving = true;
			movingCargo = coll.transform;
			movingRb = coll.GetComponent<Rigidbody>();
            // Kinematic with no gravity, so physics does not fight the position lerp in Update.
            movingRb.isKinematic = true;
            movingRb.useGravity = false;

			Container container = coll.GetComponent<Container>();
			if(container != null) 
			{
				// isCollided makes sure each container is counted only once, even if another
				// trigger sees it.
				if(!container.isCollided && container.enabled)
				{
					container.isCollided = true;
					AddGoods(container);
				}
			}
		}

	}

	public void AddGoods(Container container)
	{
		goods.Add(container);
		CheckIsLoaded();
		
		GoodsController.Instance.AddGoods(this, container);
	}

	public void CheckIsLoaded()
	{
		// With the default goodsMax of 1, the first container loads the place and hides its
		// marker.
		if(goodsCurrent >= goodsMax)
		{
			isLoaded = true;
            if (marker != null)
            {
                marker.SetActive(false);
            }
		}
		else
		{
			isLoaded = false;
            if (marker != null)
            {
                marker.SetActive(true);
            }
		}
	}
}
