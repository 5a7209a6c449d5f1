using UnityEngine;

/// <summary>
/// Empty behaviour; it has no effect when attached.
/// </summary>
public class AutoChangeGravity : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
