// Stand-in for Standard Assets' SmoothFollow: keeps its camera behind and above its target.
namespace UnityStandardAssets.Utility
{
	using UnityEngine;

	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 10f, height = 5f;

		void LateUpdate()
		{
			if (target == null) return;
			transform.position = target.position - target.rotation * new Vector3(0f, 0f, distance) + new Vector3(0f, height, 0f);
		}
	}
}
