/*
 * Plays the intro cutscenes one after another as a coroutine. Each pass shows a cutscene and
 * starts its camera tween, shows and hides its captions, and fades through the UIController's
 * panel. It then advances three shared counters and restarts itself for the next index. After the
 * last cutscene it picks the car or animal camera from UIController.drivingStart, opens the
 * tutorial panel, enables the minimap GUI and turns fog off. Start must run first, because it
 * looks up uicontroller.
 */
using UnityEngine;
using System.Collections;

public class CutSceneManager_New : MonoBehaviour {
	
	public bool hasCutscene;
	public GameObject[] Intro_CutScenes; 
	public GameObject[] cutscenes_Texts_Black;
	public GameObject[] cutscenes_Texts_Cam;
	public int currentCutScene;
	public int currentText;
	public int currentTextCam;

	UIController uicontroller;

	// Use this for initialization
	void Start () {
		uicontroller = GameObject.Find("UIController").GetComponent<UIController>();
	}

	public void StartCutScenes(int cutSceneNo)
	{
		StartCoroutine("PlayCutScene", cutSceneNo);
	}
	
	public IEnumerator PlayCutScene(int cutSceneNo)
	{
		Intro_CutScenes[cutSceneNo].SetActive(true);
		// The cutscene needs a child Camera that carries a TweenPosition, or this line throws.
		Intro_CutScenes[cutSceneNo].GetComponentInChildren<Camera>().gameObject.GetComponent<TweenPosition>().enabled = true;

		yield return new WaitForSeconds(1f);

		// The three counters advance together, so each caption array lines up with the cutscenes
		// by index. The bounds check lets a caption array be shorter or empty.
		if(cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length)
		{
			cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}

		if(Intro_CutScenes[cutSceneNo].GetComponent<AudioSource>()){
			Intro_CutScenes[cutSceneNo].GetComponent<AudioSource> ().Play ();
		}
		yield return new WaitForSeconds (4.0f);

		if(cutscenes_Texts_Cam.Length != 0 && currentTextCam < cutscenes_Texts_Cam.Length)
		{
			// This is the same caption's toggle, called again four seconds after the first call.
			cutscenes_Texts_Cam[currentTextCam].GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}

		// The fade is toggled here and again after the cutscene is hidden. The black caption shows
		// in the 4 seconds between them, so each cutscene takes 1+4+2+2 = 9 seconds.
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		yield return new WaitForSeconds(2f);

		if(cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length)
		{
			cutscenes_Texts_Black[currentText].SetActive(true);
		}

		yield return new WaitForSeconds(2f);

		if(cutscenes_Texts_Black.Length != 0 && currentText < cutscenes_Texts_Black.Length)
		{
			cutscenes_Texts_Black[currentText].SetActive(false);
		}

		Intro_CutScenes[cutSceneNo].SetActive(false);
		uicontroller.FadePanel.GetComponent<EasyTween>().OpenCloseObjectAnimation();

		currentCutScene ++;
		currentText ++;
		currentTextCam ++;

		// With 3 cutscenes, finishing index 2 makes currentCutScene 3. Since 3 <= 2 is false, the
		// ending branch runs.
		if(currentCutScene <= Intro_CutScenes.Length - 1)
		{
			StartCoroutine("PlayCutScene", currentCutScene);
		}
		else
		{
			if(uicontroller.drivingStart) {
				this.gameObject.GetComponent<GameManager>().SwitchToCarCam();
			}else{
				this.gameObject.GetComponent<GameManager>().SwitchToAnimalCam();
			}
			uicontroller.Tutorial_Intro_Panel.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			this.gameObject.GetComponent<GameManager>().minimapCam.GetComponent<GUIManager>().enabled = true;
			GameObject.Find("MiniMapCamera").GetComponent<GUIManager>().enabled = true;
			if(GameObject.Find("CutScenes_Samaan"))
				GameObject.Find("CutScenes_Samaan").SetActive(false);
			RenderSettings.fog = false;
		}
	}
}
