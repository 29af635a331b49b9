/*
 * Runs the driving scene. Start shows one of five car objects, chosen by MainMenu.carcounter, and
 * clears the shared static flags. Update shows that car's speed and watches for Escape and for the
 * static gameover flag. The public button handlers pause and resume by setting Time.timeScale and
 * fading panels with TweenAlpha, switch cameras, pick a steering mode or load scenes. pausegame is
 * also read by SlowMotion, which skips its drift check while it is true.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using StartApp;
using Heyzap;

public class General : MonoBehaviour {

	/// <summary>
	/// Statics outlive scene reloads, so Start clears them. The two steering flags encode the mode:
	/// tilt, wheel, or both false for buttons.
	/// </summary>
	public static bool useAccelerometerForSteer=false , steeringWheelControl=false , gameover=false , pausegame=false;

	public GameObject controlspanel , vehicle , maincamera , car1 , car2 , car3 , car4 , car5 , innercamera1 , innercamera2 , innercamera3 , innercamera4 , innercamera5;

	public UIPanel controlsselectionpanel , gameoverpanel , quitgamepanel , pausegamepanel;

	public UILabel speedLabel;
	/// <summary>
	/// Seconds between gameover turning true and the ad plus game-over panel. It only runs down
	/// while time is unfrozen, since Time.deltaTime is 0 when timeScale is 0.
	/// </summary>
	private float gameoverTimer=2f;
	private bool onceagain;
	
	private bool once , once2;

	/// <summary>
	/// Alternates the game-over ad between the two ad libraries. Being static, it keeps alternating
	/// across restarts, while the instance flag once starts false again with each scene load.
	/// </summary>
	public static bool addchange=false;

	// Use this for initialization
	void Start () {
		gameover=false;
		pausegame=false;
	
		controlsselectionpanel.alpha=0f;

		useAccelerometerForSteer=false;

		steeringWheelControl=false;

		Time.timeScale=1f;
	
		// Exactly one car is active and becomes vehicle. A carcounter outside 0 to 4 leaves
		// vehicle as assigned in the Inspector and toggles no car.
		if(MainMenu.carcounter==0){

			vehicle=car1;

			car1.SetActive(true);

			car2.SetActive(false);

			car3.SetActive(false);

			car4.SetActive(false);

			car5.SetActive(false);
		
		}

		if(MainMenu.carcounter==1){
			
			vehicle=car2;
			
			car1.SetActive(false);
			
			car2.SetActive(true);
			
			car3.SetActive(false);
			
			car4.SetActive(false);
			
			car5.SetActive(false);
		
		}

		if(MainMenu.carcounter==2){
			
			vehicle=car3;
			
			car1.SetActive(false);
			
			car2.SetActive(false);
			
			car3.SetActive(true);
			
			car4.SetActive(false);
			
			car5.SetActive(false);
		
		}


		if(MainMenu.carcounter==3){
			
			vehicle=car4;
			
			car1.SetActive(false);
			
			car2.SetActive(false);
			
			car3.SetActive(false);
			
			car4.SetActive(true);
			
			car5.SetActive(false);
		
		}


		if(MainMenu.carcounter==4){
			
			vehicle=car5;
			
			car1.SetActive(false);
			
			car2.SetActive(false);
			
			car3.SetActive(false);
			
			car4.SetActive(false);
			
			car5.SetActive(true);
		
		}
	

	}
	
	// Update is called once per frame
	void Update () {
	
		// The format rounds to a whole number, so a speed of 87.6 shows as 88.
		speedLabel.text=vehicle.GetComponent<RCCCarControllerV2>().speed.ToString("0");

		if(Input.GetKeyDown(KeyCode.Escape)){
			// Freezes play without setting pausegame; QuitGameNo restores the time scale.
			Time.timeScale=0f;
			quitgamepanel.GetComponent<TweenAlpha>().PlayForward();
			controlspanel.SetActive(false);

		}
	
		if(gameover && !pausegame){
			if(gameoverTimer>=0){gameoverTimer-=Time.deltaTime;}
			
			// once limits this block to a single run per scene. addchange starts false, so the
			// first game over after launch takes the else branch.
			if(gameoverTimer<=0 && !once){

				if(addchange){
					addchange=false;
					HZInterstitialAd.Show();
					HZInterstitialAd.Fetch();				
					once=true;
				}


				else{
						addchange=true;
						StartAppWrapper.showAd();	
						StartAppWrapper.loadAd();
						once=true;
				}

				Time.timeScale=0f;
				
				gameoverpanel.GetComponent<TweenAlpha>().PlayForward();
				controlspanel.SetActive(false);	

				
			}
			
		}

	}

	public void toggleCamera() 
	{ 
		if(maincamera.activeInHierarchy) { 
			maincamera.SetActive(false); 
			innercamera1.SetActive(true);
			innercamera2.SetActive(true);
			innercamera3.SetActive(true);
			innercamera4.SetActive(true);
			innercamera5.SetActive(true);
		} else { 
			maincamera.SetActive(true); 
			innercamera1.SetActive(false);
			innercamera2.SetActive(false);
			innercamera3.SetActive(false);
			innercamera4.SetActive(false);
			innercamera5.SetActive(false);
			
		} 
	}

	public void AdClick(){
		
		Application.OpenURL("https://store.example/apps/details?id=com.example.drive.snow.oil.truck");
		
	}

	public void restartlevelbutton(){

		Application.LoadLevel(Application.loadedLevel);

	}

	public void MainMenuButton(){
		// Scene 0 is loaded with level2load naming the scene LoadingScreen opens after its
		// countdown.
		LoadingScreen.level2load=1;
		Application.LoadLevel(0);


	}

	public void PauseGameButton(){
		Advertisement.Show();
		// pausegame also halts the game-over countdown above.
		pausegame=true;
		pausegamepanel.GetComponent<TweenAlpha>().PlayForward();
		Time.timeScale=0f;
		controlspanel.SetActive(false);
	}

	public void ResumeGameButton(){
		pausegame=false;
		pausegamepanel.GetComponent<TweenAlpha>().PlayReverse();
		Time.timeScale=1f;
		controlspanel.SetActive(true);
	}

	public void NextLevelButton(){
		// level2load is not set here, so the last value is reused, for example 2 from
		// MainMenu.SelectButton.
		Application.LoadLevel(0);
		
		
	}

	public void QuitGameYes(){

		Application.Quit();

	}

	public void QuitGameNo(){
		Time.timeScale=1f;
		quitgamepanel.GetComponent<TweenAlpha>().PlayReverse();
		controlspanel.SetActive(true);


	}

	public void controlsselectionbutton(){

		controlspanel.SetActive(false);
	
		controlsselectionpanel.alpha=1f;

		Time.timeScale=0f;

	}

	public void SelectTiltControls(){
		Time.timeScale=1f;
		controlspanel.SetActive(true);

		controlsselectionpanel.alpha=0f;

		useAccelerometerForSteer=true;

		steeringWheelControl=false;
		
	}

	public void SelectSteeringControls(){
		Time.timeScale=1f;
		controlspanel.SetActive(true);
		
		controlsselectionpanel.alpha=0f;
		
		steeringWheelControl=true;

		useAccelerometerForSteer=false;
	}

	public void SelectButtonControls(){
		Time.timeScale=1f;
		controlspanel.SetActive(true);
		
		controlsselectionpanel.alpha=0f;
		
		steeringWheelControl=false;

		useAccelerometerForSteer=false;

	}
	

	
}
