/*
 * Scrolls the material's texture offset along v by moveSpeed each frame and shows the accumulated
 * offset as a distance in meters.
 */
using UnityEngine;

public class MoveTexture : MonoBehaviour {

	public float moveSpeed;
	private float currentOffset;
	public float distance;
	public TextMesh text;
	public string textureString = "_MainTex";
	public float distanceMultiply = 100;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	          currentOffset += moveSpeed;
	          renderer.material.SetTextureOffset (textureString, new Vector2 (0, currentOffset));
	    
	    	// The offset is negated and scaled, so an offset of -0.5 with the default multiplier
	    	// of 100 shows "50 Meters".
	    	distance = currentOffset * -distanceMultiply;
	    	text.text = Mathf.Round(distance).ToString () +" Meters";
	}
	
}
