/*
 * Scores drifts for the car it sits on. While not paused, each frame it reads one wheel's sideways
 * slip and counts slip beyond 0.25 either way as drifting. Points grow with slip, speed and a
 * multiplier that rises with drift length. When a drift ends they are added to the saved SCORE
 * total and a rating title is shown.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour {

	public WheelCollider wheelcollider12;

	public UILabel scorelabel , mainscorelabel , multiplierlabel , titlelabel;

	public int multiplier;

	public float timer;

	private float score ,  mainscore;

	public bool driftstart;

	private bool once;

	private float titletimer=2f;

	// Use this for initialization
	void Start () {

		scorelabel.enabled=false;

		multiplierlabel.enabled=false;

		score=0;

		multiplier=1;

		timer=0f;

		mainscore=PlayerPrefs.GetFloat("SCORE");

		titlelabel.enabled=false;
		
	}
	
	// Update is called once per frame
	void Update () {

		// While no drift points are pending, the title text clears every 2 seconds.
		if(score==0){

			if(titletimer>=0){titletimer-=Time.deltaTime;}

			if(titletimer<=0){

				titlelabel.text=string.Empty;
				titletimer=2f;
			}

		}
		// mainscore is written to SCORE every frame; MainMenu spends this total.
		PlayerPrefs.SetFloat("SCORE",mainscore);

		scorelabel.text=score.ToString("0");
		
		mainscorelabel.text=mainscore.ToString("0");

		if(driftstart){

			scorelabel.enabled=true;

			multiplierlabel.enabled=true;

			// The multiplier steps up every half second after the first: 1 below 1 s, 2 from 1 s,
			// up to 9 from 4.5 s. Past 5 s no range matches, so it stays at 9.
			if(timer>=0){timer+=Time.deltaTime;}

			if(timer>0 && timer<1f){

				multiplier=1;
				multiplierlabel.text="X 1";

			}


			if(timer>=1f && timer<1.5){
				
				multiplier=2;
				multiplierlabel.text="X 2";
				
			}

			if(timer>=1.5 && timer<2f){
				
				multiplier=3;
				multiplierlabel.text="X 3";
				
			}

			if(timer>=2f && timer<2.5){
				
				multiplier=4;
				multiplierlabel.text="X 4";
				
			}

			if(timer>=2.5 && timer<3f){
				
				multiplier=5;
				multiplierlabel.text="X 5";
				
			}

			if(timer>=3f && timer<3.5){
				
				multiplier=6;
				multiplierlabel.text="X 6";
				
			}

			if(timer>=3.5 && timer<4f){
				
				multiplier=7;
				multiplierlabel.text="X 7";
				
			}

			if(timer>=4f && timer<4.5){
				
				multiplier=8;
				multiplierlabel.text="X 8";
				
			}


			if(timer>=4.5 && timer<5f){
				
				multiplier=9;
				multiplierlabel.text="X 9";
				
			}

		}

		else{
			// driftstart is set at the end of Update, so this banking runs the frame after slip
			// drops. Below 50 points the title text is left as it was.
			timer=0f;
			multiplier=1;
			scorelabel.enabled=false;
			multiplierlabel.enabled=false;

			if(score>=50 && score<100){titlelabel.text="NICE";}


			if(score>=100 && score<200){titlelabel.text="GOOD";}

			if(score>=200 && score<500){titlelabel.text="VERY GOOD";}

			if(score>=500 && score<1000){titlelabel.text="EXCELLENT";}

			if(score>=1000 && score<1500){titlelabel.text="SUPERB";}

			if(score>=1500 && score<2000){titlelabel.text="OUTSTANDING";}

			if(score>=2000 && score<2500){titlelabel.text="TREMENDOUS";}

			if(score>=2500){titlelabel.text="PROFESSIONAL";}

			titlelabel.enabled=true;
			mainscore+=score;
			score=0;
		}

		if(General.pausegame==false){
			WheelHit wheelhitinfo12;
			wheelcollider12.GetGroundHit(out wheelhitinfo12);

			if(wheelhitinfo12.sidewaysSlip>0.25f || wheelhitinfo12.sidewaysSlip<-0.25f){
				driftstart=true;
				// For example, a 0.02 s frame with slip 0.5, speed 80 and multiplier 3 adds 0.02 ×
				// 0.5 × 80 × 6 = 4.8 points.
				score+= Time.deltaTime * Mathf.Abs(wheelhitinfo12.sidewaysSlip) * gameObject.GetComponent<RCCCarControllerV2>().speed *(multiplier*2);
			}
			
			else{
				driftstart=false;
			}
		}
	}
}
