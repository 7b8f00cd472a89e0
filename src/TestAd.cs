/*
 * Test hooks that load an ad or show the rate prompt; Awake destroys its own GameObject.
 */
using UnityEngine;


public class TestAd : MonoBehaviour {



	void Awake () {
		Destroy (this.gameObject);
	}

	public void ShowAd() {
		AdsHandler.Instance.LoadAd ();
	} 





	public void ShowRateMe() {
		WelbeVel.Common.Singleton<WelbeVel.Rateme.RatemeHandler>.Instance.SecureShowNow ();
	} 




	// Update is called once per frame
	void Update () {
	
	}
}
