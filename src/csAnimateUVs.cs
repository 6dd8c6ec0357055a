using UnityEngine;
public class csAnimateUVs : MonoBehaviour {
	// Use this for initialization

	public float mSpeed;
	void Start () {

		// Sets the renderer's sorting layer to "Foreground" once, at start.
		GetComponent<Renderer>().sortingLayerName = "Foreground";
	}
	
	// Update is called once per frame
	void Update () {


		// Offset grows with elapsed time on both axes, so the texture scrolls diagonally at mSpeed
		// units per second.
		GetComponent<Renderer>().material.mainTextureOffset = new 
			Vector2(Time.time * mSpeed, Time.time * mSpeed);
	}
}
