using UnityEngine;

public class MainMenuController : MonoBehaviour {

	// The lock shown on each level button.
	public GameObject[] levelLocks;

	public void UnlockedAllLevels(){
		foreach (GameObject levelLock in levelLocks)
		{
			levelLock.SetActive(false);
		}
	}
}
