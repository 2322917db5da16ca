/*
 * Drives a wheeled rigidbody either from player pedal and wheel input read off the gGame component
 * on the object named Camera, or, for bots, toward a scene object named "p" plus botPoint. Each
 * physics step FixedUpdate turns input into accel and steer, CarMove applies them to the front
 * steering colliders and the rear drive colliders, and UpdateWheels moves and spins the visual
 * wheels to match. Start must run first: it builds the wheel list front-first and stores the game
 * reference that player input and braking read.
 */
using UnityEngine;
 
public class CarController : MonoBehaviour {
    public bool isBot = false;
    /// <summary>
    /// Index of the waypoint the bot steers toward, looked up by the name "p" plus this number;
    /// nothing in this class changes it.
    /// </summary>
    public int botPoint = 0;
    public Vector3 botPT;
    /// <summary>
    /// Helper transform the bot turns toward the waypoint so its forward vector gives the target
    /// direction.
    /// </summary>
    public GameObject ff;

    public WheelCollider[] WColForward;
    public WheelCollider[] WColBack;
    public Transform[] wheelsF;             // 0: lf, 1:rf,
    public Transform[] wheelsB;             // 0: lb, 1:rb, 
 
    public float wheelOffset = 0.1f;
    public float wheelRadius = 0.13f;
 
    public float maxAccel = 25.0f;
    public float maxBrake = 50.0f;
    public float maxSteer = 30.0f;
 

    /// <summary>
    /// Sign of the last drive request: 1 forward, -1 reverse, 0 after a brake; it does not drive
    /// the colliders.
    /// </summary>
    public float motor;

    public Transform COM = null;
    public float velSpeed;
 
    protected WheelData[] wheels;
    private gGame _game;
 
    private void Start() {

        GameObject cam = GameObject.Find("Camera");
        if (!isBot) cam.GetComponent<gGame>().player = gameObject;


        GetComponent<Rigidbody>().centerOfMass = COM.localPosition;

        // Front wheels fill the first slots and back wheels follow; UpdateWheels relies on this
        // order to steer only the first two. wheelsF and wheelsB must be at least as long as their
        // collider arrays.
        wheels = new WheelData[WColForward.Length + WColBack.Length];
        for (int n = 0; n < WColForward.Length; n++) {
                 wheels[n] = SetupWheels(wheelsF[n], WColForward[n]);
        }
        for (int n = 0; n < WColBack.Length; n++) {
                 wheels[n + WColForward.Length] = SetupWheels(wheelsB[n], WColBack[n]);
        }

        if (cam != null)
            _game = cam.GetComponent<gGame>();
    }
 
    /// <summary>
    /// Records the wheel's starting local position so UpdateWheels can drop it back there when the
    /// collider has no ground contact.
    /// </summary>
    private WheelData SetupWheels(Transform  wheel, WheelCollider col) {
        WheelData  w = new WheelData();
        w.wheelTransform = wheel;
        w.col = col;
        w.wheelStartPos = wheel.transform.localPosition;
        return w;
    }
    
    private void FixedUpdate() {

        float accel = 0;
        float steer = 0;
        if (isBot == true)
        {

         GameObject pt = GameObject.Find("p"+botPoint);
         if(pt != null)
         {   
            botPT = pt.transform.position;
            ff.transform.LookAt( botPT );
 
          // Both vectors are flattened to the ground plane and normalized, so their dot product is
          // the cosine of the yaw angle between them.
          Vector2 heading = new Vector2(transform.forward.x,transform.forward.z);  heading = heading.normalized/heading.normalized.magnitude;
          Vector2 toTarget = new Vector2(ff.transform.forward.normalized.x, ff.transform.forward.normalized.z);  toTarget = toTarget.normalized/toTarget.normalized.magnitude;

          // Unsigned angle in degrees, from 0 when facing the target to 180 when facing away.
          float angle = Mathf.Acos(heading.x * toTarget.x + heading.y*toTarget.y)*Mathf.Rad2Deg;
          // Yawing 5 degrees and back tells which side the target is on. If the turned heading is
          // further away (turnedAngle > angle), steer negative. The rotation is undone before
          // CarMove runs.
          transform.Rotate(new Vector3(0,5,0));
          heading = new Vector2(transform.forward.x,transform.forward.z);   heading = heading.normalized/heading.normalized.magnitude;
          transform.Rotate(new Vector3(0,-5,0));

          float turnedAngle = Mathf.Acos(heading.x * toTarget.x + heading.y*toTarget.y)*Mathf.Rad2Deg;

          // Steering grows with the angle and reaches full lock at 45 degrees, so 18 degrees gives
          // 0.4. Throttle is 0.7, or 0.5 above about 43 degrees. If both angles are equal, steer
          // stays 0.
          float extraAccel=0.2f;
          if(turnedAngle>angle)
          {
            steer = -Mathf.Clamp(angle / 45,0,1);
            if(steer < -0.95f){
               extraAccel = 0.0f;
            }
            
          } else
            if(turnedAngle<angle)
            {
               steer  = Mathf.Clamp(angle / 45,0,1);
               if(steer > 0.95f){
                  extraAccel = 0.0f;
               }
            }

            Debug.DrawLine(ff.transform.position, ff.transform.position + ff.transform.forward * 5);
             accel = 0.5f+extraAccel;
         }
         else
         {
             // No waypoint object with that name exists: drive straight at a reduced 0.3 throttle.
             steer = 0;
             accel = 0.3f;

         }

 

        }
        else
        {  
         // Right pedal gives full throttle forward or backward depending on m_moveUp; a pressed
         // left pedal overrides it to 0, which CarMove treats as braking.
         if (_game.m_rpedal > 0)
         {
                    if (_game.m_moveUp == true)
                       accel = 1f; else accel = -1f;
          }
           if (_game.m_lpedal > 0)
         {
                     accel = 0f;
         } 

        steer = _game.m_wheel ;
        }

        CarMove(accel, steer);
       
        UpdateWheels();

        // time_zerno counts down one per physics step and a spawn happens when it is an exact
        // multiple of 5; starting at 12 spawns at 10 and at 5, and stops before 0.
        if (time_zerno > 0)
        {
            if ((time_zerno % 5) == 0)
            {
                AddZerno();
            }
            time_zerno--;
        }
    }
    /// <summary>
    /// Only bots spawn the prefab, at zernoPoint with no rotation.
    /// </summary>
    public void AddZerno()
    {
        if (isBot == true)
        {
            Instantiate(zerno, zernoPoint.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Keeps each visual wheel resting on the ground contact and spinning with its collider's rpm.
    /// </summary>
    private void UpdateWheels() {
        
        float delta = Time.fixedDeltaTime; 
        int i = 0;
 
        foreach (WheelData c in wheels) {
            WheelHit hit;
            Vector3 lp = c.wheelTransform.localPosition;
            if (c.col.GetGroundHit(out hit)) { 
                // The dot product is the wheel's height above the hit point along the car's up
                // axis; subtracting the radius leaves the gap, and lowering by the gap puts the
                // rim on the ground.
                lp.y -= Vector3.Dot(c.wheelTransform.position - hit.point, transform.up) - wheelRadius;
            } else  {
                // Without ground contact the wheel hangs wheelOffset below where it started.
                lp.y = c.wheelStartPos.y - wheelOffset;
            }
            c.wheelTransform.localPosition = lp;
            // rpm times 360/60 is degrees per second, so 600 rpm over a 0.02 s step adds 72
            // degrees; Repeat keeps the angle in 0 to 360.
            c.rotation =Mathf.Repeat( c.rotation + delta * c.col.rpm * 360 / 60, 360);
 
            // Only the first two entries, the front wheels from Start's ordering, take the
            // collider's steer angle.
            if (i < 2)
            {
                c.wheelTransform.localRotation = Quaternion.Euler(c.rotation, c.col.steerAngle, 90);
                i++;
            }
            else
            {
                c.wheelTransform.localRotation = Quaternion.Euler(c.rotation, 0,90 );
            }
        }
    }
    /// <summary>
    /// Per-wheel state linking a visual transform to its collider, with its starting local position
    /// and accumulated spin angle.
    /// </summary>
    public class WheelData {
        public Transform wheelTransform;
        public WheelCollider col;
        public Vector3 wheelStartPos;
        public float rotation = 0f;
    }


    /// <summary>
    /// Front colliders steer by steer times maxSteer, so 0.4 gives 12 degrees. Rear colliders brake
    /// or coast when accel is 0, and otherwise either brake at half force above velSpeed or drive
    /// with accel times maxAccel, e.g. 0.7 gives 17.5.
    /// </summary>
    private void CarMove(float accel, float steer)
    {
 

        foreach (WheelCollider col in WColForward)
        {
            col.steerAngle = steer * maxSteer;
        }

        if (accel == 0) {      
                 foreach (WheelCollider col in WColBack) {   
                       if(_game.m_lpedal!=0)
                       {
                        col.brakeTorque = maxBrake;
                        motor = 0;
                    } else
                       {
                        // Without the left pedal the rear torque decays by 5 percent per step;
                        // brakeTorque stays as last set.
                        col.motorTorque*=0.95f;
                    }
                  }
            } else
            {
                foreach (WheelCollider col in WColBack)
                {
                    if (GetComponent<Rigidbody>().velocity.magnitude > velSpeed)
                    {
                        // Over the speed limit the motor torque is left unchanged and half brake
                        // is applied.
                        col.brakeTorque = maxBrake * 0.5f;
                    }
                    else
                    {
                        if (accel > 0)
                        {
                            motor = 1;
                        }
                        else
                        {
                            motor = -1;
                        }
                        col.brakeTorque = 0;
                        col.motorTorque = accel * maxAccel;
                    }

                }
            }
        Debug.Log(motor);
    }


    /// <summary>
    /// Remaining physics steps of the spawn countdown used in FixedUpdate.
    /// </summary>
    public float time_zerno;
  public GameObject zerno;
  public Transform zernoPoint;
}
