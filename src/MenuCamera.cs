/*
 * Rolls the camera about z by a sine sway of rotateAmount degrees plus an eased share of the
 * player's lean velocity. Unlike CameraScript, it sets world rotation and never moves or reacts to
 * a fall.
 */
using UnityEngine;

public class MenuCamera : MonoBehaviour {

public float rotateToPlayer = 0.5f;
public PlayerScript playerScript;
public float rotateAmount = 15;
private float dampV;
private float playerRotateTrack;
public float rotateSpeed = 1;
private float trackRotate;
public float moveAmount;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		trackRotate += Time.deltaTime * rotateSpeed;
		
		transform.rotation = Quaternion.Euler (0, 0, rotateAmount * Mathf.Sin(trackRotate) + playerRotateTrack);
		
		if(playerScript){
			playerRotateTrack = Mathf.SmoothDamp(playerRotateTrack, playerScript.leanVectorVelocity.z * rotateToPlayer, ref dampV, 0.5f);
		}
	
	}
	
}
