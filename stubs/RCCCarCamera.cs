// Stand-in for the car-controller package's camera and car script: no driving physics, only the
// control flags that the game's scripts set. The host program puts the mission's car script in
// carScript.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
	public static CarController carScript;
}

public class CarController : MonoBehaviour
{
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
	public bool canControl = true;
}
