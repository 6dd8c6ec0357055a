using UnityEngine;

public class csAnimationSound : MonoBehaviour {

	// Use this for initialization
	public string mSoundName; 
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Returns early when no sound name is set; otherwise also does nothing.
	/// </summary>
	public void SoundPlay()
	{
		if(mSoundName == null)
			return;
	}
}
