using UnityEngine;

public class csAnimationDoneListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Empty handler, so an animation event with this name has a receiver.
	/// </summary>
	public void StartAnimationDone()
	{
	}
}
