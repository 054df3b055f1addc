// Stand-in for the minimap package: the minimap camera stays above its target; Radar and GUIManager
// hold what the scripts hand them.
using UnityEngine;

public class miniCameraScript : MonoBehaviour
{
	public Transform MiniMapTarget;
	public float height = 50f;

	void LateUpdate()
	{
		if (MiniMapTarget != null) transform.position = MiniMapTarget.position + new Vector3(0f, height, 0f);
	}
}

public class Radar : MonoBehaviour
{
	public Transform helpTransform;
}

public class GUIManager : MonoBehaviour { }
