/*
 * Scrolls a fence along z each frame by the ground's moveSpeed times moveMultiply. When it leaves
 * the window that starts at zPosReset, it shifts back by one full row, length times
 * numberOfFences, so a fixed set of fences keeps looping.
 */
using UnityEngine;

public class Fence : MonoBehaviour {
   
   private MoveTexture moveTexture;
   public float length = 3;
   public float zPosReset = -5;
   public int numberOfFences = 15;
   public float moveMultiply = 2;

	// Use this for initialization
	void Start () {
       moveTexture = GameObject.FindWithTag("Ground").GetComponent<MoveTexture>();
	}
	
	// Update is called once per frame
	void Update () {
       transform.position += new Vector3(0, 0, moveTexture.moveSpeed * moveMultiply);
       
       // With the defaults a row spans 45 units, so a fence at z -5.5 jumps to 39.5.
       if(transform.position.z < zPosReset){
       transform.position += new Vector3(0, 0, length * numberOfFences);
       
       }

       if(transform.position.z > zPosReset + (numberOfFences * length)){
       transform.position -= new Vector3(0, 0, length * numberOfFences);
       }

	}
}
