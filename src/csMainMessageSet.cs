/*
 * Sets three option buttons' animations from stored settings: when Setting is called, each option
 * whose stored value is "N" fires the OffDefault trigger on its button's Animator.
 */
using UnityEngine;
using System.Collections.Generic;


public class csMainMessageSet : MonoBehaviour {
	
	public List<GameObject> mButtonObject = new List<GameObject>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	public void Setting()
	{
		string tStringBGM = csPlayerSecure.GetInstance().GetString("BGM_AudioOption");
		string tStringEffect = csPlayerSecure.GetInstance().GetString("Effect_AudioOption");
		string tStringVibration = csPlayerSecure.GetInstance().GetString("VibrationOption");

		// mButtonObject needs at least three entries, in the order BGM, effect, vibration; any
		// other value, null included, leaves that button unchanged.
		if(tStringBGM=="N")
		{
			Animator tAnimationBGM = mButtonObject[0].GetComponent<Animator>();
			tAnimationBGM.SetTrigger("OffDefault");
		}
		if(tStringEffect=="N")
		{
			Animator tAnimationEffect = mButtonObject[1].GetComponent<Animator>();
			tAnimationEffect.SetTrigger("OffDefault");
		}
		if(tStringVibration=="N")
		{
			Animator tAnimationVibration = mButtonObject[2].GetComponent<Animator>();
			tAnimationVibration.SetTrigger("OffDefault");
		}
	}



}
