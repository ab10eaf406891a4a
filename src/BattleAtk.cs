using UnityEngine;

public class BattleAtk : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
            // Writes a log line on every frame while this component is enabled.
            Debug.Log("atk..");
	}
}
