using UnityEngine;

public class Obsticle : MonoBehaviour {
	
public MoveTexture groundTextureScript; 
public float speed = 10; //set this higher to move faster, and lower to move slower :) 

// Use this for initialization
void Start () {
	
	groundTextureScript = GameObject.FindWithTag("Ground").GetComponent<MoveTexture>();

}

// Update is called once per frame
void Update () {
	
       // At fixedDeltaTime 0.02 the scaling cancels: moveSpeed 0.5 times speed 10 gives z-velocity
       // 5.
       rigidbody.velocity = new Vector3(0, 0, groundTextureScript.moveSpeed * speed / Time.fixedDeltaTime *0.02f); 
	  
	
}

//SOUND EFEECT
void OnCollisionEnter (Collision hit)
	{
		// The audio check skips obstacles without an AudioSource.
		if (hit.transform.tag == "Player" && audio) {
		   	audio.Play();
		  	}
		 
	}

}
