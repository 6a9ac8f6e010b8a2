// Stand-ins for RCCCarControllerV2 and RCCCarCamera, the third-party car physics and follow camera:
// only the fields that the game sets. They drive and follow nothing; KillOrStartEngine records
// whether the engine runs.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {

	public float motorInput;
	public float engineRPM;
	public float engineTorque;
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
	public bool engineRunning = true;

	/// <summary>0 stops the engine, anything else starts it.</summary>
	public void KillOrStartEngine (int start) {
		engineRunning = start != 0;
	}
}

public class RCCCarCamera : MonoBehaviour {

	public Transform playerCar;
	public float distance;
	public float height;
}
