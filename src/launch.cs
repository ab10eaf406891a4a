using UnityEngine;

/// <summary>
/// Calls Partytrack.start once, when this object first becomes active.
/// </summary>
public class launch : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Partytrack.start receives the fixed arguments 1 and "sample".
        Partytrack.start(1, "sample");

    }

	// Update is called once per frame
	void Update () {
	
	}
}
