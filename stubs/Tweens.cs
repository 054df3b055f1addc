// Stand-in for the tween packages: TweenPosition (a component switched on) and EasyTween, which
// opens its object when it is closed and closes it when it is open.
using UnityEngine;

public class TweenPosition : MonoBehaviour { }

public class EasyTween : MonoBehaviour
{
	public void OpenCloseObjectAnimation()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}
}
