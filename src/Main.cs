using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Main : MonoBehaviour {

	public GameObject loadingText;

	public int currentLevel;
	public int location;

	//Управление машинкой
	public bool accel;
	public float accel_axis;
	public bool brake;
	public float brake_axis;

	public float steer_axis;

	private Vector3 dummy_start_pos;
	private Vector3 dummy_press_pos;


	public Slider bucket_slider;
	private bool bucket_slider_pressed;

	public float hand_max_x;
	public float hand_min_x;
	public float bucket_max_x;
	public float bucket_min_x;
	public GameObject win_button;

	public Transform[] cameraPositions;
	private int current_cam_pos;

	private float angle;
	private float angle_change;
	private float prevAngle;
	private float wheelAngle;


	public Joystick crane_joystick;


	public Transform bucket;
	public bool bucket_filled=false;

	public bool can_dig;

	public GameObject loseScreen;

	public Transform hookRaycastSource;

	public Transform hook_holder;
	public Transform hook;
	public float hook_y;

	public float joystickAntiSensivity = 50;
	public float armsAntiSensivity = 10;
	public float holderAntiSensivity = 25;
	public float hookAntiSensivity = 25;

	public Slider holder_slider;
	public bool holder_slider_pressed;


	public List<GameObject> gameGUI=new List<GameObject>();
	public List<GameObject> pauseGUI=new List<GameObject>();

	public GameObject ambient;
	public AudioSource crane_sound;

	public Transform body;
	private Vector3 bodyStartRotation;
	public Transform arm1;
	private Vector3 arm1StartRotation;
	private Vector3 arm2StartRotation;
	private Vector3 upVector = Vector3.up;
	public Vector3 holderVector = new Vector3(0.0483366f, 0f, 4.652407f);

	public float minArm1Rotation = 30;
	public float maxArm1Rotation = 80;

	public float minArm2Rotation = 275;
	public float maxArm2Rotation = 305;

	// check every frame to keep hook in bounds
	public float minHookY = 2;
	public float hookYOffset = 1;
	public float minContainerY = 2;

	void Start () {
		location=PlayerPrefs.HasKey("Location")?PlayerPrefs.GetInt("Location"):0;
		// Progress keys are per location, e.g. location 2 reads "LevelCurrent2"; a missing key
		// means level 0.
		currentLevel=PlayerPrefs.HasKey("LevelCurrent"+location)?PlayerPrefs.GetInt("LevelCurrent"+location):0;
		Debug.LogWarning("Loaded Level: "+currentLevel+" in location "+location);

		crane_sound = GetComponent<AudioSource>();

		can_dig = true;

		Camera.main.transform.parent = cameraPositions[current_cam_pos];
		Camera.main.transform.localPosition = Vector3.zero;
		Camera.main.transform.localRotation = Quaternion.identity;

		Input.multiTouchEnabled = true;
		// The scene starts frozen: FixedUpdate does not run and deltaTime-based easing stands
		// still until Pause() sees timeScale 0 and sets it to 1.
		Time.timeScale = 0;

		if (body == null || arm1 == null) {
			Debug.LogError ("Crane -> Main.cs -> body OR arm1 OR arm2 are not set!");
		}

		// These start rotations keep the body's x/y and the arm's x/z fixed; only one axis of each
		// is driven later.
		bodyStartRotation = body.localRotation.eulerAngles;
		arm1StartRotation = arm1.localRotation.eulerAngles;

		// hook_y is tracked apart from the hook so Update can clamp it before writing the
		// position.
		hook_y=hook.position.y;
	}

	/// <summary>
	/// Происходит при нажатии кнопки выиграл
	/// </summary>
	public void Win()
	{
		PlayerData data=MenuManager.LoadPlayerData ();
		int location = data.Location;
		int levels_passed_counter = data.LevelsEnded [location];
		int current_level_counter = data.LevelsCurrent [location];
		// The passed count only grows when the current level is beyond it: passed 2, current 3
		// gives 3; replaying level 1 leaves 2. The current index always advances.
		if (current_level_counter > levels_passed_counter) {
			data.LevelsEnded[location]++;
		}
		//Грязный хак
		string key = "lvl" + location + "_" + current_level_counter;
		PlayerPrefs.SetInt (key, 3);
		data.LevelsCurrent [location]++;
		MenuManager.SavePlayerData (data);
		AbandonControls ();
		win_button.SetActive (true);
	}

	/// <summary>
	/// Переключение камеры
	/// </summary>
	public void Cam() {
		// На последней позиции камера перекидывается на первую
		if (current_cam_pos == cameraPositions.Length - 1) {
			current_cam_pos = 0;
		} else {
			// При этом камера смещается в следующую позицию
			current_cam_pos++;
		}

		// И наконец сама камера перемещается в нужное положение
		Camera.main.transform.parent = cameraPositions[current_cam_pos];
		Camera.main.transform.localPosition = Vector3.zero;
		Camera.main.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// The body turns around local z by input.x/joystickAntiSensivity per physics step, e.g. full
	/// stick with 50 gives 0.02 degrees. The arm's y angle moves by slider/armsAntiSensivity and is
	/// clamped to [minArm1Rotation, maxArm1Rotation]. Readings up to 0.01 are ignored.
	/// </summary>
	void FixedUpdate () {
		// body rotation. joystick:x
		if (Mathf.Abs(crane_joystick.input.x) > 0.01f) {
			body.localRotation = Quaternion.Euler (bodyStartRotation.x,bodyStartRotation.y,body.localRotation.eulerAngles.z+crane_joystick.input.x/joystickAntiSensivity);
		}


		// arms rotation. holder_slider
		if (Mathf.Abs(holder_slider.value) > 0.01f) {
			// Уменьшаем длину левой руки...
			float newArm1Rotation = arm1.localRotation.eulerAngles.y - holder_slider.value / armsAntiSensivity;
			// ...но только до минимума
			newArm1Rotation=Mathf.Clamp(newArm1Rotation,minArm1Rotation,maxArm1Rotation);
			// Вращаем руку относительно опорой оси Y
			arm1.localRotation = Quaternion.Euler(arm1StartRotation.x, newArm1Rotation, arm1StartRotation.z);
		}
    }

	void Update () {

		// Исходный минимум считаем малым(-MAxValue)
		minHookY=Single.MinValue;
		/// <summary>
		/// Здесь работаем с грузом, который опускается вниз по координате Y
		/// </summary>
				
		RaycastHit[] hits;
        // The lower bound is reset every frame and raised to the highest hit on the
        // TerrainForRaycast layer below the hook; with no such hit it stays at Single.MinValue.
        hits = Physics.RaycastAll(hook.position, Vector3.down);

        foreach (RaycastHit hit in hits) {
			// Интересуют только попадания в слой TerrainForRaycast, в игноре все остальное
			if (hit.collider.gameObject.layer.Equals (LayerMask.NameToLayer ("TerrainForRaycast"))) {
				// Это попадание самой высокой точки в столбце под грузом
				if (hit.point.y > minHookY) {
					minHookY = hit.point.y;
				}
			}
		}

		// The slider value accumulates per frame, e.g. 1 with hookAntiSensivity 25 moves 0.04
		// units.
		hook_y=hook_y+bucket_slider.value/hookAntiSensivity;
		// A filled bucket is held minContainerY above the ground; either way the hook stays
		// hookYOffset below the holder.
		if (bucket_filled) {
			hook_y=Mathf.Clamp(hook_y,minHookY+minContainerY,hook_holder.position.y-hookYOffset);		
		} else {
			hook_y=Mathf.Clamp(hook_y,minHookY,hook_holder.position.y-hookYOffset);		
		}
		// Only y is free; x and z always follow the holder.
		hook.position=new Vector3(hook_holder.position.x,hook_y,hook_holder.position.z);

		// Rounding means holder slider values under 0.5 count as idle for the sound.
		if (crane_joystick.input.x!=0 || Mathf.Round(holder_slider.value)!=0) {
			// With factor 10*deltaTime at 60 fps, pitch closes about a sixth of the remaining gap
			// per frame.
			crane_sound.pitch=Mathf.Lerp(crane_sound.pitch,1.2f,10*Time.deltaTime);
		} else {
			crane_sound.pitch=Mathf.Lerp(crane_sound.pitch,1f,10*Time.deltaTime);
		}

		// Released sliders ease back to 0, which stops hook and arm movement.
		if (!bucket_slider_pressed) {
			bucket_slider.value=Mathf.Lerp(bucket_slider.value,0,10*Time.deltaTime);
		}
		if (!holder_slider_pressed) {
			holder_slider.value=Mathf.Lerp(holder_slider.value,0,10*Time.deltaTime);
		}

		// Camera position 0 silences the ambient object and plays the crane louder.
		if (current_cam_pos==0) {
			ambient.active=false;
			crane_sound.volume=0.2f;
		} else {
			ambient.active=true;
			crane_sound.volume=0.07f;
		}
	}

	public void OnAccelerationDown() {
	}

	public void OnAccelerationUp() {
	}

	/// <summary>
	/// После столкновения с контейнером
	/// </summary>
	public void Lose() {
		// Машинка перестает слушаться управления
		AbandonControls ();

		// Появляется окошко с надписью "Попробуйте снова"
		loseScreen.active = true;
	}

	/// <summary>
	/// Отлипрание пальца от джойстика
	/// </summary>
	public void AbandonControls() {
		// Clearing the pressed flags lets Update ease both sliders back to zero.
		crane_joystick.Up();
		OnBucketSliderUp ();
		OnHolderSliderUp ();
	}

	public void OnBrakeDown() {
	}
	public void OnBrakeUp() {
	}

	/// <summary>
	/// Функционал ковша
	/// </summary>
	/// <param name="dig_place">Игрушки, зарытые в песок</param>
	public void Dig(GameObject dig_place) {
		// Digging needs the terrain surface within 0.5 below the bucket, an empty bucket and the
		// cooldown over.
		RaycastHit info;
		// Запускается луч от ножа вниз, и если он попадает в поверхность песка, а также если в ковше ничего не лежит
		if (Physics.Raycast (bucket.position, -Vector3.up, out info) 
			&& info.transform.tag == "terrain" 
				&& Vector3.Distance (bucket.position, info.point) < 0.5f 
						&& bucket_filled == false
							&& can_dig == true) {
			// Ставим ограничение на время копания - 2 секунды
			can_dig = false;
			// Отмечаем, что ковш в данный момент полон, иначе же не поднимать же пустой!
			bucket_filled = true;
			// Убираем кусок поверхности
			info.transform.GetComponent<TerrainDeformer> ().DestroyTerrain (info.point, 4f, true);
			// Запускаем корутину, которая осуществляет выжидание 2 секунд перед новым копанием
			StartCoroutine (digDropPause ());

			// Для каждого уровни свой код зарытой игрушки   
			// На первом она только одна
			if (LevelInfo.level_id == 1) {
				// Only level 1, level 5, and level 4 with level4_goal at 4 hide the dig place;
				// other levels leave it active.
				dig_place.active = false;  
				// На четвертом их 4 штуки, и последняя зарыта под остальными - она уже не видна!
			} else if (LevelInfo.level_id == 4 && GetComponent<LevelController> ().level4_goal==4) {
				dig_place.active = false; 
			} else if (LevelInfo.level_id == 5) {
				
				dig_place.active = false;  
			}
		}
	}

	/// <summary>
	/// Runs after Win, so LevelsCurrent already points past the finished level: with 5 levels and
	/// current 5, play moves to the next location.
	/// </summary>
	public void EndLevel() {
		PlayerData data=MenuManager.LoadPlayerData ();
		bool nextLocation = false;
		int currentLevel=data.LevelsCurrent[data.Location];
		int levelsInLocation=data.LevelsCount[data.Location];
		// Если пройдены все уровни в текущей локации
		if (currentLevel >= levelsInLocation) {
			// То переходим на следующую
			data.Location++;
			// Если такой локации не существует
			if (data.Location >= data.LocationsCount) {
				// Выход в меню
				nextLocation=true;
			}
			// Если же такая локация существует
			else {
				// Загружаем первый непройденный уровень в ней
				data.LevelsCurrent [data.Location] = 0;
				MenuManager.SavePlayerData (data);
			}
		}
		// Перезапускаем уровень
		if (nextLocation) {
			// nextLocation is true only when no further location exists; then the menu loads
			// without saving the incremented Location, otherwise scene 1 reloads.
			Menu ();
		} else {
			Restart ();
		}
	}

	private IEnumerator digDropPause() {
		// WaitForSeconds uses scaled time, so the 2-second cooldown stops while timeScale is 0.
		yield return new WaitForSeconds (2);
		can_dig = true;
	}

	public void Restart() {
		// Scene 1 is this game scene; its Start sets timeScale to 0 again.
		Time.timeScale = 1;
		loadingText.SetActive(true);
		Application.LoadLevel (1);
	}

	public void Menu() {
		PlayerPrefs.SetInt ("levels", 1);
		loadingText.SetActive (true);
		Application.LoadLevel (0);
		Time.timeScale = 1;
	}

	public void Pause() {
		// Toggles only from exactly 1; any other scale counts as paused and resumes to 1.
		if (Time.timeScale == 1) {
			foreach(GameObject go in gameGUI){
				go.active=false;
			}
			foreach(GameObject go in pauseGUI){
				go.active=true;
			}
			Time.timeScale=0;			
		} else {
			foreach(GameObject go in gameGUI){
				go.active=true;
			}
			foreach(GameObject go in pauseGUI){
				go.active=false;
			}
			Time.timeScale=1;
		}
	}

	public void OnBucketSliderDown() {
		bucket_slider_pressed=true;
	}

	public void OnBucketSliderUp() {
		bucket_slider_pressed=false;
	}

	public void OnHolderSliderDown() {
		holder_slider_pressed=true;
	}
	public void OnHolderSliderUp() {
		holder_slider_pressed=false;
	}
}
