using UnityEngine;

public class MainMenu : MonoBehaviour {

public GameObject gameplayMusic;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
 
        if (Input.GetButtonDown("Fire1")) {
         // The music object is spawned before the level load, so it must persist through the load
         // on its own.
         Instantiate(gameplayMusic, transform.position, transform.rotation);
         Application.LoadLevel(1);	
        }

	}
}
