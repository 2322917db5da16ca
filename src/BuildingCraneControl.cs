/*
 * Drives a crane through direction setters: each Set method stores a signed value, and Update
 * calls the matching motion method every frame while that value is nonzero, scaling each step by
 * Time.deltaTime. RotateCrane and RotateHookBase limit rotation by measuring against the local
 * Euler angles that Start records. MoveBase and RotateBases take an index into the target arrays
 * and move one step per call, and Update never calls them.
 */
using UnityEngine;

public class BuildingCraneControl : MonoBehaviour {
	[Header("Элементы крана")]
	public GameObject baseCrane;
	public GameObject platformCrane;
	public GameObject hook;
	public GameObject hookBase;
	public GameObject hookRope;
	
	[Header("Границы движения")]
	public GameObject[] baseMoves;
	public GameObject[] hookMoves;
	public GameObject[] BaseRoot;
	
	[Header("Параметры движения")]
	public float speedRotBase;
    public float speedMoveBase;
    public float speedMoveHook;
	public float SpeedRotHook;

	public float minRopeScale;
	public float maxRopeScale;
	public int movehfb = -1;

	public float moveh=0;
	public float rotateb=0;
	public int rotatebh=0;
	public int rotateh=0;
	public float rotatec=0;

	public int minangle=0;
	public int maxangle;
	public int minanglea=0;
	public int maxanglea;

	public float currentangle = 0.0f;
	public float currentanglea = 0.0f;

	public  Vector3 startRot = new Vector3(0.0f,0.0f,0.0f);
	public  Vector3 startRota = new Vector3(0.0f,0.0f,0.0f);
	public  Vector3 currentRot = new Vector3(0.0f,0.0f,0.0f);
	 /// <summary>
	 /// These start angles are the zero points for the limits in RotateCrane and RotateHookBase, so
	 /// those methods give correct limits only after Start has run.
	 /// </summary>
	 void Start(){

		startRot = platformCrane.transform.localEulerAngles;
	   	startRota = hookBase.transform.localEulerAngles;

	}
	/// <summary>
	/// The sign of on sets the direction and its size multiplies the speed. Zero stops the motion,
	/// because Update skips zero values.
	/// </summary>
	public void SetHook(int on){
		moveh = on;
	}

	public void SetBase(int on){
		rotateb = on;
	}

	public void SetHookBase(int on){
		rotatebh = on;
	}

	public void SetHookR(int on){
		rotateh = on;
	}

	public void SetCrane(int on){
		rotatec = on;
	}
	 void Update ()
	{
		if(moveh!=0){
			MoveHookRope(moveh);		
		}
		
		if(rotateb!=0){
				RotateBase(rotateb);
			}
		
			if(rotatebh!=0){
				RotateHookBase(rotatebh);
			}
		
		
		if(rotateh!=0){
			RotateHook(rotateh);
		}
		
		
		if(rotatec!=0){
			RotateCrane(rotatec);
		}
	}
	
	public void MoveBase(int i)
	{
			// MoveTowards moves at most speedMoveBase times deltaTime per call, so the caller must
			// call this every frame until the base reaches baseMoves[i].
			baseCrane.transform.position = Vector3.MoveTowards(baseCrane.transform.position,
				baseMoves[i].transform.position ,Time.deltaTime * speedMoveBase);

	}
	
	public void RotateBases(int i)
	{
		Quaternion rotation = Quaternion.LookRotation(BaseRoot[i].transform.position - platformCrane.transform.position);
		platformCrane.transform.rotation = Quaternion.Lerp(
			platformCrane.transform.rotation, rotation, speedRotBase * Time.deltaTime);
	}
	
	public void RotateBase(float i)
	{
        baseCrane.transform.localEulerAngles +=  new Vector3(0, speedRotBase * Time.deltaTime*i,0);
	}
	
	public void RotateCrane(float i)
	{
		// The magnitude of the Euler difference is never negative, so a wrap past 0 reads as a
		// large angle. For example, with startRot (0,0,0), a current angle of (350,0,0) and
		// maxangle 60, the value 350 becomes -10.
		currentangle = (startRot - platformCrane.transform.localEulerAngles).magnitude;
		currentRot = platformCrane.transform.localEulerAngles;
		
		if (currentangle > maxangle) {
			currentangle-=360;
		}
		else if (currentangle < minangle) {
			currentangle+=360;
		}
		
		if (i<0) {
			// When i is negative the step is negative, so this test reads currentangle > minangle
			// - step.
			if (currentangle > minangle + speedRotBase*Time.deltaTime*i) {
				platformCrane.transform.Rotate(speedRotBase * Time.deltaTime*i,0,0);
			}
		}
		else {
			if (currentangle < maxangle - speedRotBase*Time.deltaTime*i) {
				platformCrane.transform.Rotate(speedRotBase * Time.deltaTime*i,0,0);
			}
		}
	}
	
	public void RotateHook(int i)
	{
		// This rotation is about the local Z axis and has no limit.
		this.hook.transform.Rotate(0,0,SpeedRotHook*Time.deltaTime*i);
	}
	
	public void RotateHookBase(int i)
	{
		currentanglea = (startRota - hookBase.transform.localEulerAngles).magnitude;
		
		if (currentanglea > maxanglea) {
			currentanglea-=360;
		}
		else if (currentanglea < minanglea) {
			currentanglea+=360;
		}
		
		if (i<0) {
			if (currentanglea > minanglea + speedRotBase*Time.deltaTime*i) {
				hookBase.transform.Rotate(0,speedRotBase * Time.deltaTime*i,0);
			}
		}
		else {
			if (currentanglea < maxanglea - speedRotBase*Time.deltaTime*i) {
				hookBase.transform.Rotate(0,speedRotBase * Time.deltaTime*i,0);
			}
		}
	}
	
	public void MoveHookRope(float i)
	{
		if (i<0) {
			// A shrink applies only when the remaining length exceeds one step. Each write also
			// resets the x and z scale to 1.
			if (hookRope.transform.localScale.y >= minRopeScale + speedMoveHook * Time.deltaTime)
				hookRope.transform.localScale = new Vector3(
					1,hookRope.transform.localScale.y+ Time.deltaTime*speedMoveHook*i,1);
		}
		else {
			if (hookRope.transform.localScale.y < maxRopeScale - speedMoveHook * Time.deltaTime)
				hookRope.transform.localScale = new Vector3(
					1,hookRope.transform.localScale.y+ Time.deltaTime*speedMoveHook*i,1);
		}
	}
}
