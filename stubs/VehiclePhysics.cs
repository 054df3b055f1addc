// Stand-in for the vehicle physics package: the components that the scripts switch on and off, and
// the engine's power, which the scripts cut and give back.
using UnityEngine;

public class GasMotor : MonoBehaviour
{
	public float power;
}

public class VehicleAssist : MonoBehaviour { }
public class FlipControl : MonoBehaviour { }
public class StuntDetect : MonoBehaviour { }
public class MobileInputGet : MonoBehaviour { }
