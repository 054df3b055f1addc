/*
 * Runs one level of a vehicle game: it counts down the level timer, drives the speedometer from
 * the truck's speed, switches between car, animal and forklift cameras, and ends the level on
 * success or failure. The timer only runs after LevelStarted is called. Objective and failure
 * callbacks all pass through the gameEnded flag, so only the first outcome reaches the UI. Each
 * outcome hides the other UI children at once, then a coroutine zeroes the truck's motor power,
 * waits, hides the minimap and shows the result through UIController.
 */
using UnityEngine;
using System.Collections;
using UnityStandardAssets.Utility;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {

	public GameObject minimapCam,player, animal_Cam,car_Cam;
	public Camera[] forkliftCams;
	public UIController uicontroller;
	public GameObject enterButton, exitButton;
	/// <summary>
	/// Counted up by AnotherObjectiveDone; the level completes when it equals
	/// noOfObjectivesInLevel.
	/// </summary>
	public int noOfObjectivesDone;
	private int graphicsQuality;
	public int noOfObjectivesInLevel=3;

	//Timer
	public bool isTimedLevel=true;
	public float totalLevelTime=300f;
	public float currentTimeValue;

	public GameObject Truck;
	public SpeedoMeter speedNeedle;

	public bool gameEnded;
	private bool gameStarted;

	/// <summary>
	/// Index of the forklift camera that is live now, cycling 0, 1, 2 and back to 0.
	/// </summary>
	private int camNumber=0;
	private bool camMoving;
	
	void Start(){        
		Screen.SetResolution(1024, 768, true);
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		graphicsQuality=PlayerPrefs.GetInt("Graphics",1);
		//Reset the timer
		currentTimeValue=totalLevelTime;
		// Shows the full time before the countdown starts, for example 300 seconds as 5:00.
		uicontroller.timer_UI.GetComponentInChildren<Text>().text=getFormattedTime(currentTimeValue);
	}

	public void LevelStarted()
	{
		gameStarted = true;
	}

	void Update(){
		if(isTimedLevel && gameStarted){
			// The last frame's deltaTime can push the value below zero; the next check then shows
			// 0:00 instead of a negative reading such as -1:00.
			if(currentTimeValue > 0)
			{
				currentTimeValue -= Time.deltaTime;
				uicontroller.timer_UI.GetComponentInChildren<Text>().text= getFormattedTime(currentTimeValue);
			}
			else
			{
				// Called every frame once time is out; gameEnded inside TimeOver makes only the
				// first call count.
				TimeOver();
			}
			//Quick fix for 0:60s solution
			if (currentTimeValue < 0){
				uicontroller.timer_UI.GetComponentInChildren<Text>().text= string.Format("{0:0}:{1:00}", 0, 0);
			}
		}
	}

	void FixedUpdate()
	{
		if (speedNeedle.gameObject.activeInHierarchy){
			// The speed magnitude is scaled by 5 and shown on a scale of 0 to 80.
			speedNeedle.ShowSpeed (Truck.GetComponent<Rigidbody>().velocity.magnitude*5, 0.0f, 80.0f );
		}
	}

	private string getFormattedTime(float timeInSeconds)
	{
		// Truncates to whole seconds: 125.7 gives minutes 2 and seconds 125 % 60 = 5, shown as
		// 2:05.
		int minutes = (int)Mathf.Floor(currentTimeValue / 60);
		int seconds = (int)currentTimeValue % 60;

		return string.Format("{0:0}:{1:00}", minutes, seconds);
	}

	public void ChangeForkliftCams(){
		// A press while the camera still slides is ignored, so two slides never share one camera.
		if(camMoving) return;
		camMoving=true;
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine("MoveToPosition", forkliftCams[camNumber].gameObject);
	}

	/// <summary>
	/// Slides the live camera over 1.5 seconds to the next camera's pose, then swaps to that camera
	/// and puts the moved one back where it began. Needs at least three entries in forkliftCams.
	/// </summary>
	public IEnumerator MoveToPosition(GameObject go)
	{
		float time = 1.5f;
		float elapsedTime = 0;
		
		Vector3 newPosition =(camNumber>=2)?
			forkliftCams[0].transform.position :
				forkliftCams[camNumber+1].transform.position;
		
		Quaternion newRotation = (camNumber>=2)?
			forkliftCams[0].transform.rotation :
				forkliftCams[camNumber+1].transform.rotation;

		Vector3 startingPos = go.transform.position;
		Quaternion startingRot = go.transform.rotation;

		//Cancel the smooth follow
		if (camNumber==0){
			// Camera 0 follows the vehicle; its SmoothFollow is turned off so it does not move the
			// camera during the slide.
			forkliftCams[camNumber].gameObject.GetComponent<SmoothFollow>().enabled=false; 
		}

		//lerp the transition
		while (elapsedTime < time)
		{
			// elapsedTime / time stays below 1 inside the loop, so the last frame is just short of
			// the target; the camera swap below hides the gap.
			go.transform.position = Vector3.Lerp(startingPos, newPosition, (elapsedTime / time));
			go.transform.rotation = Quaternion.Slerp(startingRot, newRotation, (elapsedTime / time));
			elapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		//Hide the current camera
		forkliftCams[camNumber].enabled=false;
		forkliftCams[camNumber].gameObject.GetComponent<AudioListener>().enabled=false;
		//Restore the original position
		forkliftCams[camNumber].transform.position=startingPos;
		// Resetting the pose means this camera starts from its own place the next time it is
		// reached.
		forkliftCams[camNumber].transform.rotation=startingRot;
		


		//Activate the new camera
		camNumber++;
		if(camNumber>2){
			camNumber=0;
		}
		//Re-Enable the smooth follow
		if (camNumber==0){
			forkliftCams[camNumber].gameObject.GetComponent<SmoothFollow>().enabled=true;
		}
		forkliftCams[camNumber].enabled=true;
		forkliftCams[camNumber].gameObject.GetComponent<AudioListener>().enabled=true;
		camMoving=false;
	}

	public void SwitchToTruck(){
		// The car camera is pointed at the truck before the truck's driving, damage and fuel
		// components are turned on.
		car_Cam.GetComponent<SmoothFollow>().target= Truck.transform;

		Truck.GetComponent<VehicleAssist>().enabled=true;
		Truck.GetComponent<FlipControl>().enabled=true;
		Truck.GetComponent<StuntDetect>().enabled=true;
		Truck.GetComponent<MobileInputGet>().enabled=true;
		Truck.GetComponent<CustomFeulScript>().enabled=true;
		Truck.GetComponent<CustomCarDamageScript>().enabled=true;
		Truck.GetComponent<CustomTruckScript>().enabled=true;
		ChangeMiniMapCenter(Truck);
	}

	public void ChangeMiniMapCenter(GameObject newCenter){
		minimapCam.GetComponent<miniCameraScript>().MiniMapTarget=newCenter.transform;
		// Expects a child named Helptransform under the new center; Find gives null if it is
		// absent.
		minimapCam.GetComponent<Radar>().helpTransform=newCenter.transform.Find("Helptransform");
	}

	public void SetAnimalCam(GameObject animal){
		// The old animal camera is turned off before the reference is replaced, so it does not
		// stay on.
		animal_Cam.GetComponentInChildren<Camera>().enabled=false;
		animal_Cam= animal;
		animal_Cam.GetComponentInChildren<Camera>().enabled=true;
	}

	public void SwitchToCarCam(){
		//Disable the animal cam


		animal_Cam.GetComponentInChildren<Camera>().enabled=false;
		// Camera and AudioListener are swapped in pairs so only one of the two views renders and
		// listens at a time.
		animal_Cam.gameObject.GetComponentInChildren<AudioListener>().enabled=false;

		//re-enable the car cam
		car_Cam.GetComponent<Camera>().enabled=true;
		car_Cam.GetComponent<AudioListener>().enabled=true;

		//Re-Map the ui controls
		uicontroller.SwitchToCarControls();
	}

	public void SwitchToAnimalCam(){
		//Disable the car cam
		car_Cam.GetComponent<Camera>().enabled=false;
		car_Cam.GetComponent<AudioListener>().enabled=false;

		//re-enable the animal cam
		animal_Cam.GetComponentInChildren<Camera>().enabled=true;
		animal_Cam.GetComponentInChildren<AudioListener>().enabled=true;

		//Re-Map the ui controls
		uicontroller.SwitchToAnimalControls();
	}

	public void PlayEngineStartSound()
	{
		AudioClip engineStartSound = Resources.Load<AudioClip>("Audio/engineStart");
		uicontroller.gameObject.GetComponent<AudioSource>().PlayOneShot(engineStartSound);
	}


	public void AnotherObjectiveDone(){
		noOfObjectivesDone++;
		//Play clip
		AudioClip successClip = Resources.Load<AudioClip>("Audio/success");
		gameObject.GetComponent<AudioSource>().PlayOneShot(successClip);
		// Equality means completion fires once, when the count reaches the target; later
		// objectives pass it and do not fire again.
		if(!gameEnded && noOfObjectivesDone==noOfObjectivesInLevel){
			//Load Next Scene
			LevelComplete_Direct(2);
		}
	}

	//Something happened, that means level has been failed.
	public void TruckFell()
	{ 
		if(!gameEnded)
		{
			// The second argument tells UIController how the level was lost: 0 truck fell, 1 time
			// over, 2 fuel, 3 van totalled, 4 pedestrian, 5 log, 6 barrel.
			LevelFailed_Direct(2,0);
			gameEnded = true;
		}
	}

	public void TimeOver()
	{ 
		if(!gameEnded)
		{
			LevelFailed_Direct(2,1);
			gameEnded = true;
		}
	}

	public void FeulDepleted()
	{
		if(!gameEnded)
		{
			LevelFailed_Direct(2,2);
			gameEnded=true;
			gameStarted=false;
		}
	}

	public void VanTotalled()
	{
		if(!gameEnded)
		{
			LevelFailed_Direct(2,3);
			gameEnded=true;
			gameStarted=false;
		}
	}
	
	public void PedestrianKilled()
	{
		if(!gameEnded)
		{
			LevelFailed_Direct(2,4);
			gameEnded=true;
			gameStarted=false;
		}
	}

	public void LogDropped()
	{
		if(!gameEnded)
		{
			LevelFailed_Direct(2,5);
			gameEnded=true;
			gameStarted=false;
		}
	}

		public void BarrelDropped()
	{
		if(!gameEnded)
		{
			LevelFailed_Direct(2,6);
			gameEnded=true;
			gameStarted=false;
		}
	}
	
	public IEnumerator LevelComplete(int delay)
	{
		// Power is cut at once and the result UI only appears after the delay.
		Truck.GetComponentInChildren<GasMotor>().power=0;
		yield return new WaitForSeconds(delay);
		minimapCam.SetActive(false);
		uicontroller.LevelComplete();
		
	}

	public IEnumerator LevelFailed(int delay, int failedHow){
		Truck.GetComponentInChildren<GasMotor>().power=0;
		yield return new WaitForSeconds(delay);
		minimapCam.SetActive(false);
		uicontroller.LevelFailed(failedHow);
		
	}

	
	public void LevelComplete_Direct(int delay){
		//Disable UI
		foreach (Transform child in GameObject.Find("UI").gameObject.transform)
		{
			if (!child.name.Equals("LevelCompletePanel"))
			{
				child.gameObject.SetActive(false);
			}
		}
		gameEnded =true;
		gameStarted = false;
		// Flags are set before the delay, so the timer stops and later failures are ignored.
		StartCoroutine("LevelComplete", delay);

		
	}
	
	public void LevelFailed_Direct(int delay, int failedHow){
		//Disable UI
		foreach (Transform child in GameObject.Find("UI").gameObject.transform)
		{
			if (!child.name.Equals("LevelFailedPanel"))
			{
				child.gameObject.SetActive(false);
			}
		}
		// Unlike the complete path, this sets no flags; every caller sets gameEnded itself right
		// after.
		StartCoroutine(LevelFailed(delay, failedHow));
	}

}
