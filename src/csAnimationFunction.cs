using UnityEngine;
using System.Collections.Generic;

public class csAnimationFunction : MonoBehaviour {
	// Use this for initialization
	public csEventTileMapBase mTileController;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Called as an animation event; forwards it to the tile controller with no parameters.
	/// </summary>
	public void EnableBlackCoverUnderUI()
	{
		mTileController.Listener ("EnableBlackCoverUnderUI", null);
	}
}
