using UnityEngine;

/// <summary>
/// Turns this object toward Target every frame.
/// </summary>
public class LookAtTargetController : MonoBehaviour {

	public Transform Target;

	// Update is called once per frame
	void Update () {
		if (Target != null) {
			transform.LookAt (Target);
		}
	}
}
