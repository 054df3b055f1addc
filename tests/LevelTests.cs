/*
 * Tests the level through GameManager's public methods and the frame loop. xUnit makes a new
 * instance for each test, which builds a fresh level, sends console output to a StringWriter and
 * runs one 0.02 s frame. Run steps many frames, AssertFailed checks the failure panel, its text
 * and the hidden minimap, and Shown asks whether an object path is active. Pairs of waits such as
 * 1.9 s then 0.2 s bracket when a delayed panel is expected to appear.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

// Each test loads the level as the example builds it and runs its first frame; sounds are read
// from the console.
public class SceneTest
{
	/// <summary>
	/// Field initializers run before the constructor body, so the scene exists before the frame
	/// runs. NewScene gives each test new objects, but statics such as Time.now and PlayerPrefs
	/// carry over between tests.
	/// </summary>
	protected GameManager gm = Scenes.Level();
	protected StringWriter console = new StringWriter();

	public SceneTest()
	{
		// AudioSource and Debug write through Console, so from here on every "[sound]" line ends
		// up in console.
		Console.SetOut(console);
		// This first frame runs Start on every live behaviour; the truck scripts, added disabled,
		// do not start.
		Engine.Frame(0.02f);
	}

	protected static void Run(float seconds, float frame = 0.02f)
	{
		// The loop runs while i is below seconds / frame, so it rounds up: Run(305f, 0.7f) runs
		// 436 frames, 305.2 s in all.
		for (int i = 0; i < seconds / frame; i++) Engine.Frame(frame);
	}

	protected void AssertFailed(string reason)
	{
		Assert.Equal(reason, gm.uicontroller.levelFailedText.text);
		Assert.True(gm.uicontroller.levelFailedPanel.activeSelf);
		Assert.False(gm.minimapCam.activeSelf);
	}

	/// <summary>
	/// GameObject.Find returns null when any object on the path is inactive, so Shown is false if
	/// the object or any ancestor is hidden.
	/// </summary>
	protected static bool Shown(string path) { return GameObject.Find(path) != null; }
}

public class LevelTests : SceneTest
{
	[Fact]
	public void StartSetsTheScreenAndShowsTheFullTime()
	{
		Assert.Equal("5:00", gm.uicontroller.timer_UI.GetComponent<Text>().text);
		Assert.Equal((1024, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void TimerCountsDownAndFailsTheLevelAtZero()
	{
		gm.LevelStarted();
		// One one-second frame is expected to take the timer from 5:00 to 4:59.
		Engine.Frame(1f);
		Assert.Equal("4:59", gm.uicontroller.timer_UI.GetComponent<Text>().text);
		// 305.2 more seconds, well past the 299 s left on the timer.
		Run(305f, 0.7f);
		AssertFailed("Time is over!");
		Assert.Equal("0:00", gm.uicontroller.timer_UI.GetComponent<Text>().text);
	}

	[Fact]
	public void SpeedometerTurnsWithSpeedUpToItsTop()
	{
		gm.Truck.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 10f);
		Engine.Frame(0.02f);
		// 337.5 is -22.5 after eulerAngles wraps angles into 0 to 360; 270 is -90, SpeedoMeter's
		// endAngle, which the needle reaches once speed is clamped to its maximum.
		Assert.Equal(337.5f, gm.speedNeedle.transform.localRotation.eulerAngles.z, 2);
		gm.Truck.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 100f);
		Engine.Frame(0.02f);
		Assert.Equal(270f, gm.speedNeedle.transform.localRotation.eulerAngles.z, 2);
	}

	[Fact]
	public void ForkliftCameraSlidesThenHandsOverToTheNext()
	{
		Camera[] cams = gm.forkliftCams;
		gm.ChangeForkliftCams();
		Run(0.8f);
		gm.ChangeForkliftCams();
		// Midway the first camera is expected to be sliding between x = 0 and x = 10, the next
		// camera's position, with its follow switched off.
		Assert.InRange(cams[0].transform.position.x, 1f, 9f);
		Assert.False(cams[0].GetComponent<SmoothFollow>().enabled);
		Run(0.8f);
		// Once the hand-over ends, the first camera is expected back at x = 0, switched off, and
		// the second live at its own x = 10.
		Assert.Equal(0f, cams[0].transform.position.x);
		Assert.False(cams[0].enabled || cams[0].GetComponent<AudioListener>().enabled);
		Assert.True(cams[1].enabled && cams[1].GetComponent<AudioListener>().enabled);
		Assert.Equal(10f, cams[1].transform.position.x);
	}

	[Fact]
	public void ForkliftCamerasCycleBackToTheFirstWithItsFollowOn()
	{
		// Three switches of 1.6 s each are expected to cycle 0 to 1, 1 to 2 and 2 back to 0.
		for (int i = 0; i < 3; i++)
		{
			gm.ChangeForkliftCams();
			Run(1.6f);
		}
		Assert.True(gm.forkliftCams[0].enabled && gm.forkliftCams[0].GetComponent<SmoothFollow>().enabled);
		Assert.False(gm.forkliftCams[2].enabled);
	}

	[Fact]
	public void SwitchToTruckStartsItsScriptsAndCentresTheMinimap()
	{
		gm.Truck.transform.position = new Vector3(3f, 0f, 7f);
		gm.SwitchToTruck();
		Engine.Frame(0.02f);
		Assert.NotNull(gm.Truck.GetComponent<CustomTruckScript>().truckTrailer);
		Assert.Equal(100f, GameObject.Find("UI/Feul").GetComponent<Slider>().maxValue);
		Assert.Equal(100f, GameObject.Find("UI/AllGameUI/Controls/CarUI/VehicleDamage").GetComponent<Slider>().value);
		// The stub miniCameraScript puts the camera 50 above its target: (3, 0, 7) + (0, 50, 0).
		Assert.Equal(new Vector3(3f, 50f, 7f), gm.minimapCam.transform.position);
		Assert.Same(gm.Truck.transform.Find("Helptransform"), gm.minimapCam.GetComponent<Radar>().helpTransform);
		// The stub SmoothFollow with the truck unrotated gives (3, 0, 7) minus 10 along z plus 5
		// up, which is (3, 5, -3).
		Assert.Equal(new Vector3(3f, 5f, -3f), gm.car_Cam.transform.position);
	}

	[Fact]
	public void CamerasAndControlsSwitchBetweenCarAndAnimal()
	{
		// The level has no animal, so the test builds a horse with a Camera child to hand to
		// SetAnimalCam.
		GameObject oldAnimalCam = gm.animal_Cam, horse = new GameObject("Horse"), horseCam = new GameObject("Camera");
		horseCam.transform.parent = horse.transform;
		horseCam.AddComponent<Camera>();
		horseCam.AddComponent<AudioListener>();
		gm.SetAnimalCam(horse);
		gm.SwitchToCarCam();
		Assert.False(oldAnimalCam.GetComponentInChildren<Camera>().enabled || horseCam.GetComponent<Camera>().enabled);
		Assert.True(gm.car_Cam.GetComponent<Camera>().enabled && gm.car_Cam.GetComponent<AudioListener>().enabled);
		Assert.True(gm.uicontroller.carControls.activeSelf && !gm.uicontroller.animalControls.activeSelf);
		gm.SwitchToAnimalCam();
		Assert.False(gm.car_Cam.GetComponent<Camera>().enabled || gm.car_Cam.GetComponent<AudioListener>().enabled);
		Assert.True(horseCam.GetComponent<Camera>().enabled && horseCam.GetComponent<AudioListener>().enabled);
		Assert.True(gm.uicontroller.animalControls.activeSelf && !gm.uicontroller.carControls.activeSelf);
	}

	[Fact]
	public void EngineStartSoundPlays()
	{
		gm.PlayEngineStartSound();
		// AudioSource logs "[sound] <object name> plays <clip name>", so this expects a clip named
		// engineStart from the UIController's source.
		Assert.Contains("UIController plays engineStart", console.ToString());
	}

	[Fact]
	public void LastObjectiveCompletesTheLevel()
	{
		gm.LevelStarted();
		// Three objectives are expected to be the level's target.
		for (int i = 0; i < 3; i++) gm.AnotherObjectiveDone();
		Assert.Contains("GameManager plays success", console.ToString());
		Assert.False(Shown("UI/AllGameUI") || Shown("UI/Feul"));
		Assert.Equal(0f, gm.Truck.GetComponentInChildren<GasMotor>().power);
		// The complete panel is expected after a delay between 1.9 and 2.1 s.
		Run(1.9f);
		Assert.False(gm.uicontroller.levelCompletePanel.activeSelf);
		Run(0.2f);
		Assert.True(gm.uicontroller.levelCompletePanel.activeSelf);
		Assert.False(gm.minimapCam.activeSelf);
		Assert.Equal(300f, gm.currentTimeValue);
	}

	[Fact]
	public void ObjectivesPastTheTargetDoNotCompleteAgain()
	{
		for (int i = 0; i < 3; i++) gm.AnotherObjectiveDone();
		Run(2.1f);
		// The panel is hidden by hand so that a second completion would show it again.
		gm.uicontroller.levelCompletePanel.SetActive(false);
		gm.AnotherObjectiveDone();
		Run(2.1f);
		Assert.False(gm.uicontroller.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void FailureHidesTheUiAndShowsItsReasonLater()
	{
		gm.PedestrianKilled();
		Assert.False(Shown("UI/AllGameUI") || Shown("UI/Feul"));
		Assert.Equal(0f, gm.Truck.GetComponentInChildren<GasMotor>().power);
		Run(1.9f);
		Assert.False(gm.uicontroller.levelFailedPanel.activeSelf);
		Run(0.2f);
		AssertFailed("You killed a pedestrian!");
	}

	[Fact]
	public void SecondFailureKeepsTheFirstReason()
	{
		// Three failures, then enough objectives to complete: only the first reason is expected,
		// and no complete panel.
		gm.LogDropped();
		gm.TruckFell();
		gm.BarrelDropped();
		for (int i = 0; i < 3; i++) gm.AnotherObjectiveDone();
		Run(2.1f);
		AssertFailed("You dropped a log!");
		Assert.False(gm.uicontroller.levelCompletePanel.activeSelf);
	}

	[Fact]
	public void IntroCutscenesPlayThenHandOverToTheCar()
	{
		gm.GetComponent<CutSceneManager_New>().StartCutScenes(0);
		Run(1.5f);
		GameObject intro = GameObject.Find("IntroCutScene0");
		// After 1.5 s the first cutscene's camera tween is expected on and its camera text shown.
		Assert.True(intro.GetComponentInChildren<TweenPosition>().enabled && Shown("UI/CamText0"));
		Assert.Contains("IntroCutScene0 plays", console.ToString());
		// After 18.5 s in all, both cutscenes are expected over and control handed to the car.
		Run(17f);
		Assert.True(gm.car_Cam.GetComponent<Camera>().enabled && gm.uicontroller.carControls.activeSelf);
		Assert.True(gm.uicontroller.Tutorial_Intro_Panel.activeSelf);
		Assert.False(gm.uicontroller.FadePanel.activeSelf || intro.activeSelf || Shown("UI/BlackText1"));
		Assert.True(gm.minimapCam.GetComponent<GUIManager>().enabled);
		Assert.False(Shown("CutScenes_Samaan") || RenderSettings.fog);
	}
}
