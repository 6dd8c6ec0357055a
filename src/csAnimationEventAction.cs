using UnityEngine;

public class csAnimationEventAction : MonoBehaviour {

	public csEventListener mNotifyObject;

	// Use this for initialization
	void Start () {
		Animator animator = this.gameObject.GetComponent<Animator> ();
		// Starts the animator from its "default" trigger; the object needs an Animator component.
		animator.SetTrigger ("default");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Animation event hook; does nothing when no listener is assigned.
	/// </summary>
	public void AnimationEventAction()
	{
		if(this.mNotifyObject!=null)
			mNotifyObject.Listener("DispatchAnimationEvent",null);
	}


}
