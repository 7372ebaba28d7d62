/*
 * Sways the camera every frame: its local roll is a sine of an accumulating phase plus an eased
 * share of the player's side lean velocity, and its local x position sways on the same phase. Once
 * fallen is set, it also drifts along local z, turns to look at playerTransform and shows
 * hangoverText.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

public float rotateToPlayer = 0.5f;
public PlayerScript playerScript;
public float rotateAmount = 15;
private float dampV;
private float playerRotateTrack;
public float rotateSpeed = 1;
private float trackRotate;
public Transform playerTransform;
public float moveAmount;
public float moveSpeed = 3;
public GameObject hangoverText;
public bool fallen;
public float moveSpeedAfterFall = 1;
private float trackMoveAfterFall;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		trackRotate += Time.deltaTime * rotateSpeed;
		
		transform.localRotation = Quaternion.Euler (0, 0, rotateAmount * Mathf.Sin(trackRotate) + playerRotateTrack);
		// moveSpeed scales the phase, so with the default 3 the x sway cycles three times per roll
		// cycle.
		transform.localPosition = new Vector3 (moveAmount *Mathf.Sin(trackRotate * moveSpeed) ,0 ,trackMoveAfterFall);
		
		if(playerScript){
			// SmoothDamp eases the extra roll toward leanVectorVelocity.z times rotateToPlayer
			// over about 0.5 s, and dampV carries its velocity between frames.
			playerRotateTrack = Mathf.SmoothDamp(playerRotateTrack, playerScript.leanVectorVelocity.z * rotateToPlayer, ref dampV, 0.5f);
		}
		
		if(fallen){
			trackMoveAfterFall += moveSpeedAfterFall * Time.deltaTime;
			transform.LookAt(playerTransform.position);
			
			hangoverText.SetActive(true);
		}
	
	}
	
}
