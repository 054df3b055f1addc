using UnityEngine;

public class SpeedoMeter : MonoBehaviour {

	// The needle's angle about z at the lowest and at the highest speed.
	public float startAngle = 90f, endAngle = -90f;

	public void ShowSpeed(float speed, float min, float max){
		float t = (Mathf.Clamp(speed, min, max) - min) / (max - min);
		transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, startAngle + (endAngle - startAngle) * t));
	}
}
