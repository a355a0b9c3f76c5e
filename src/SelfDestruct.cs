using UnityEngine;

public class SelfDestruct : MonoBehaviour {
	public float destroyTime;
	// Use this for initialization
	void Start () {
		// The timer starts at Start, so destroyTime counts from when the object first becomes
		// active.
		Destroy (gameObject, destroyTime);
	}
}
