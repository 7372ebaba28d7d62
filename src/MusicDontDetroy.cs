using UnityEngine;

public class MusicDontDetroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// This keeps the object alive across level loads, including level restarts.
		DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
