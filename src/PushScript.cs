using UnityEngine;

/// <summary>
/// Empty component; attaching it has no effect.
/// </summary>
public class PushScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
}
