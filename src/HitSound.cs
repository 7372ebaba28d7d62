using UnityEngine;

public class HitSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter(Collision hit){

        // Only non-kinematic bodies hitting Ground play the sound.
        if (!rigidbody.isKinematic && hit.transform.tag == "Ground") {
           audio.Play();
	
        }
    }
}
