/*
 * Holds the level's UI references and switches between the car and animal control groups. It shows
 * the complete panel, or the failed panel with the reason looked up by failure number in
 * failedTexts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

	public GameObject timer_UI, FadePanel, Tutorial_Intro_Panel;
	public GameObject carControls, animalControls;
	public GameObject levelCompletePanel, levelFailedPanel;
	public Text levelFailedText;
	public bool drivingStart;

	// One text for each way to fail, in the order of GameManager's failure methods.
	public string[] failedTexts = {
		"The truck fell!", "Time is over!", "Out of fuel!", "The vehicle is totalled!",
		"You killed a pedestrian!", "You dropped a log!", "You dropped a barrel!"
	};

	public void SwitchToCarControls(){
		carControls.SetActive(true);
		animalControls.SetActive(false);
	}

	public void SwitchToAnimalControls(){
		carControls.SetActive(false);
		animalControls.SetActive(true);
	}

	public void LevelComplete(){
		levelCompletePanel.SetActive(true);
	}

	public void LevelFailed(int failedHow){
		levelFailedPanel.SetActive(true);
		// failedHow picks the reason by index, so 4 gives "You killed a pedestrian!"; any value
		// outside 0 to 6 throws IndexOutOfRangeException.
		levelFailedText.text = failedTexts[failedHow];
	}
}
