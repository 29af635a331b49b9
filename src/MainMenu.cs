/*
 * Drives the car-selection menu. Each frame, Update reads selectioncounter to glide the selection
 * camera toward that car's point and to show its name, price and lock state. Unlocks are stored in
 * PlayerPrefs as CAR2 to CAR5 set to 1 and are paid for from the SCORE float that SlowMotion adds
 * drift points to. SelectButton either buys the shown car or, if it is owned, stores the choice in
 * the static carcounter for General and loads scene 0 with LoadingScreen.level2load set to 2. A
 * finished rewarded ad adds 5000 points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;
using StartApp;
using admob;

public class MainMenu : MonoBehaviour {

	public GameObject selectionCamera;

	public Transform car1point , car2point , car3point , car4point , car5point;

	public UIPanel mainmenupanel , carSelectionPanel , quitgamepanel;

	public UISprite nextSprite , previousSprite , lockedSprite;

	public UILabel unlockCarLabel , costLabel , notenoughcashlabel , carNameLabel , pointsLabel;
	
	/// <summary>
	/// Static, so the choice survives the scene load and General.Start can read it.
	/// </summary>
	public static int carcounter;
	public int selectioncounter;

	/// <summary>
	/// Copy of the saved SCORE; each change made in this class is written straight back to
	/// PlayerPrefs.
	/// </summary>
	private float points;

	/// <summary>
	/// How long the not-enough-cash label stays visible; it is reset to 1 second each time the
	/// label hides.
	/// </summary>
	private float smalltimer=1f;
	
	// Use this for initialization
	void Start () {
	
		selectioncounter=0;

		points=PlayerPrefs.GetFloat("SCORE");

	}
	
	// Update is called once per frame
	void Update () {

		pointsLabel.text=points.ToString("0");

		if(notenoughcashlabel.enabled){
		
			if(smalltimer>=0){smalltimer-=Time.deltaTime;}
		
			if(smalltimer<=0){
				notenoughcashlabel.enabled=false;
				smalltimer=1f;
			}
		}

		// Only values 0 to 4 are handled; the arrow sprites hide at the ends, and the buttons keep
		// the counter within them.
		if(selectioncounter==0){
		
			previousSprite.enabled=false;

			nextSprite.enabled=true;

			// With t = Time.deltaTime*5, at 60 fps the camera covers about 8% of the remaining
			// distance each frame, easing in. Lerp clamps t, so it cannot overshoot.
			selectionCamera.transform.position=Vector3.Lerp(selectionCamera.transform.position , car1point.position , Time.deltaTime*5f);
			
			selectionCamera.transform.rotation=Quaternion.Lerp(selectionCamera.transform.rotation , car1point.rotation , Time.deltaTime*5f);

			// The first car has no unlock key and always shows as START.
			carNameLabel.text="Nissan JEERA";
			lockedSprite.enabled=false;
			costLabel.enabled=false;
			
			unlockCarLabel.text="START";

		}

		if(selectioncounter==1){
			
			previousSprite.enabled=true;
			
			nextSprite.enabled=true;
			
			selectionCamera.transform.position=Vector3.Lerp(selectionCamera.transform.position , car2point.position , Time.deltaTime*5f);
			
			selectionCamera.transform.rotation=Quaternion.Lerp(selectionCamera.transform.rotation , car2point.rotation , Time.deltaTime*5f);
			
			carNameLabel.text="MACLAREN SWAMI";

			// A missing key reads as 0, so a car stays locked until bought.
			if(PlayerPrefs.GetInt("CAR2")==1){
				unlockCarLabel.text="START";
				lockedSprite.enabled=false;
				costLabel.enabled=false;
			}
			
			else{
				unlockCarLabel.text="UNLOCK";
				lockedSprite.enabled=true;
				costLabel.enabled=true;
				costLabel.text="20000";	
			}
			
			
			
		}

		if(selectioncounter==2){
			
			previousSprite.enabled=true;
			
			nextSprite.enabled=true;
			
			selectionCamera.transform.position=Vector3.Lerp(selectionCamera.transform.position , car3point.position , Time.deltaTime*5f);
			
			selectionCamera.transform.rotation=Quaternion.Lerp(selectionCamera.transform.rotation , car3point.rotation , Time.deltaTime*5f);
			
			carNameLabel.text="DODGE KHEERA MODIFIED";
			
			if(PlayerPrefs.GetInt("CAR3")==1){

				unlockCarLabel.text="START";
				lockedSprite.enabled=false;
				costLabel.enabled=false;
			}

			else{
				unlockCarLabel.text="UNLOCK";
				lockedSprite.enabled=true;
				costLabel.enabled=true;
				costLabel.text="40000";	
			}
			
			
			
		}

		if(selectioncounter==3){
			
			previousSprite.enabled=true;
			
			nextSprite.enabled=true;
			
			selectionCamera.transform.position=Vector3.Lerp(selectionCamera.transform.position , car4point.position , Time.deltaTime*5f);
			
			selectionCamera.transform.rotation=Quaternion.Lerp(selectionCamera.transform.rotation , car4point.rotation , Time.deltaTime*5f);
			
			carNameLabel.text="MITSUBISHI BIRJU";
			
			if(PlayerPrefs.GetInt("CAR4")==1){
				
				unlockCarLabel.text="START";
				lockedSprite.enabled=false;
				costLabel.enabled=false;
			}
			
			else{
				unlockCarLabel.text="UNLOCK";
				lockedSprite.enabled=true;
				costLabel.enabled=true;
				costLabel.text="80000";	
			}
			
			
			
		}

		if(selectioncounter==4){
			
			previousSprite.enabled=true;
			
			nextSprite.enabled=false;
			
			selectionCamera.transform.position=Vector3.Lerp(selectionCamera.transform.position , car5point.position , Time.deltaTime*5f);
			
			selectionCamera.transform.rotation=Quaternion.Lerp(selectionCamera.transform.rotation , car5point.rotation , Time.deltaTime*5f);
			
			carNameLabel.text="LAMBORGINI MANTHAR";
			
			
			if(PlayerPrefs.GetInt("CAR5")==1){
				
				unlockCarLabel.text="START";
				lockedSprite.enabled=false;
				costLabel.enabled=false;
			}
			
			else{
				unlockCarLabel.text="UNLOCK";
				lockedSprite.enabled=true;
				costLabel.enabled=true;
				costLabel.text="100000";	
			}
			
			
			
		}

	}

	/// <summary>
	/// Clamped to 0..4, the range Update handles.
	/// </summary>
	public void NextCarButton(){
		if(selectioncounter<4){selectioncounter++;}
	}

	public void PreviousCarButton(){
		if(selectioncounter>0){selectioncounter--;}
	}

	/// <summary>
	/// The label text set by Update doubles as the lock state here. After a purchase the label
	/// still reads UNLOCK for the rest of this call, so the START branch below does not fire. The
	/// car starts only on a later press, once Update has switched the label.
	/// </summary>
	public void SelectButton(){

		if(selectioncounter==0){carcounter=0; LoadingScreen.level2load=2;
			Application.LoadLevel(0);
		}

		if(selectioncounter==1 && unlockCarLabel.text=="UNLOCK"){
			
			// For example, 25000 points buys this car and leaves 5000, which is saved along with
			// CAR2 = 1. With 15000 points the not-enough-cash label appears for one second
			// instead.
			if(points>=20000){
				points-=20000;
				PlayerPrefs.SetFloat("SCORE",points);
				PlayerPrefs.SetInt("CAR2",1);
				
			}
			
			else{
				notenoughcashlabel.enabled=true;
			}
			
		}


		// level2load = 2 makes the scene 0 countdown continue to scene 2 with this car.
		if(selectioncounter==1 && unlockCarLabel.text=="START"){carcounter=1; LoadingScreen.level2load=2;
			Application.LoadLevel(0);
		}


		if(selectioncounter==2 && unlockCarLabel.text=="UNLOCK"){
			
			if(points>=40000){
				points-=40000;
				PlayerPrefs.SetFloat("SCORE",points);
				PlayerPrefs.SetInt("CAR3",1);
				
			}
			
			else{
				notenoughcashlabel.enabled=true;
			}
			
		}

		if(selectioncounter==2 && unlockCarLabel.text=="START"){carcounter=2; LoadingScreen.level2load=2;
			Application.LoadLevel(0);
		}

		if(selectioncounter==3 && unlockCarLabel.text=="UNLOCK"){
			
			if(points>=80000){
				points-=80000;
				PlayerPrefs.SetFloat("SCORE",points);
				PlayerPrefs.SetInt("CAR4",1);
				
			}
			
			else{
				notenoughcashlabel.enabled=true;
			}
			
		}

		if(selectioncounter==3 && unlockCarLabel.text=="START"){carcounter=3; LoadingScreen.level2load=2;
			Application.LoadLevel(0);
		}

		if(selectioncounter==4 && unlockCarLabel.text=="UNLOCK"){
			
			if(points>=100000){
				points-=100000;
				PlayerPrefs.SetFloat("SCORE",points);
				PlayerPrefs.SetInt("CAR5",1);
				
			}
			
			else{
				notenoughcashlabel.enabled=true;
			}
			
		}

		if(selectioncounter==4 && unlockCarLabel.text=="START"){carcounter=4; LoadingScreen.level2load=2;
			Application.LoadLevel(0);
		}


	}

	/// <summary>
	/// Shows nothing when the zone is not ready. Points are granted only through AdCallbackHandler.
	/// </summary>
	public void ShowAD(string zone = "rewardedVideoZone")
	{
		
		
		ShowOptions options = new ShowOptions();
		options.resultCallback = AdCallbackHandler;
		
		if (Advertisement.isReady(zone))
		{
			Advertisement.Show(zone, options);
		}
	}
	
	void AdCallbackHandler(ShowResult result){
		
		switch(result){
			
		case ShowResult.Finished:
			
			Debug.Log("Ad Finished. Rewarding player...");
			
			points+=5000;
			
			PlayerPrefs.SetFloat("SCORE",points);
			
			break;
			
		// A skipped or failed ad only logs and leaves points unchanged.
		case ShowResult.Skipped:
			Debug.Log("Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log("Ad failed");
			break;
			
			
		}
		
	}



	public void PlayGameButton(){

		// Fades the main panel out and the selection panel in; BackToMainButton plays the same
		// tweens the other way.
		mainmenupanel.GetComponent<TweenAlpha>().PlayReverse();
		carSelectionPanel.GetComponent<TweenAlpha>().PlayForward();
		
	}

	public void BackToMainButton(){

		mainmenupanel.GetComponent<TweenAlpha>().PlayForward();
		carSelectionPanel.GetComponent<TweenAlpha>().PlayReverse();

	}


	public void MoreGamesButton(){
		
		Application.OpenURL("https://store.example/apps/developer?id=Example%20Games%20Studio&hl=en");
		
	}
	
	public void RateUSButton(){
		
		Application.OpenURL("https://store.example/apps/details?id=com.example.car.drift.desert");
		
	}




}
