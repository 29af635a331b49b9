using UnityEngine;
using StartApp;

/// <summary>
/// Handles the back key: shows a StartApp ad if one is ready, otherwise quits.
/// </summary>
public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)){
			
			//The exit method will be called when there is no ad to show.
			if (!StartAppWrapper.onBackPressed(gameObject.name)){
				exit();
			}
		}
	}
	
	//Closes the application
	void exit() {
		Application.Quit();
	}
}
