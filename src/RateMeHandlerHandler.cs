/*
 * Shows the rate prompt once across launches, on the second Start, by stepping the StartedRHH
 * preference 0, 1, 2; later values match neither branch. ShowLevel shows it on alternate calls.
 */
using UnityEngine;
using WelbeVel.Common;

public class RateMeHandlerHandler : MonoBehaviour {

	public static RateMeHandlerHandler instance = null;

	public bool gonnaShow = false;

	void Awake () {
		if (!instance) {
			instance = this;
		}else{
			Destroy (this.gameObject);
		}

	}
	// Use this for initialization
	void Start () {
		ShowStart ();
	}
	

	public void ShowStart () {
		if (PlayerPrefs.GetInt("StartedRHH", 0) == 1) {
			Singleton<WelbeVel.Rateme.RatemeHandler>.Instance.SecureShowNow ();
			PlayerPrefs.SetInt("StartedRHH",2);
		}else if (PlayerPrefs.GetInt("StartedRHH", 0) == 0) {
			PlayerPrefs.SetInt("StartedRHH",1);
		}
	}

	public void ShowLevel () {
		if (gonnaShow)	{
			Singleton<WelbeVel.Rateme.RatemeHandler>.Instance.SecureShowNow ();
		}
		// Toggles after the check, so calls 1 and 3 skip and calls 2 and 4 show.
		gonnaShow = !gonnaShow;
	}
}
