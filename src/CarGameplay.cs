/*
 * Runs one parking level for the player's car. Start hides every result panel, applies the saved
 * volumes and car texture, places warning icons over time-cut hazards, and starts a four-second
 * countdown that enables driving and sets the static GameStart. Coroutines then refresh those
 * icons every 0.5 s and re-pick the closest parking area every 0.3 s, which Update's arrow points
 * at. Driving into a ParkingArea trigger removes it and lowers ParkingAreaLeft; at zero,
 * LeveComplete scores the level, saves progress and reports achievements. Collision hits cost one
 * of three lives and CutTimer hits cost five seconds; losing every life leads to levelFailed, and
 * most panel changes try to show an interstitial ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

public class CarGameplay : MonoBehaviour {
		public GameObject GameScreen_Panel;
		public GameObject LevelComplete_Panel;
		public GameObject LevelFailed_Panel;
		public GameObject Timeup_Panel;
		public GameObject Pause_Panel;
		public GameObject GameComplete_Panel;
	    public GameObject GameReady_Panel;
		public GameObject Car_Control;
		
// Life 
			private GameObject TimeCutter ;
			private GameObject life1 ;
			private GameObject life2 ;
			private GameObject life3 ;
			private GameObject collisionsprite;
			/// <summary>
			/// Lives left, 3 at the start. Each Collision hit subtracts one, the life buttons grey
			/// out at 2, 1 and 0, and LeveComplete gives 100 points per life left.
			/// </summary>
			public int life = 3 ; 
			public GameObject partical_prefab;
			/// <summary>
			/// Makes one collision spawn a single explosion even when it reports several contact
			/// points. It is cleared again once the hit has been handled.
			/// </summary>
			private bool ispartical;
			/// <summary>
			/// Explosion clone found by name after it is spawned; killNow destroys it after the
			/// delay passed to killSelf.
			/// </summary>
			private GameObject particalobject;
// NGUI Label
		private UILabel GetReadyTimer;
		private UILabel Score;
		private UILabel TotalEnemy;
		
// Car Type
		public  Texture[] carTexture;
		/// <summary>
		/// Material whose main texture Start replaces with the chosen car's entry from carTexture.
		/// </summary>
		public  Material shader1;
	
// Arrow Target
	public GameObject arrow;
	/// <summary>
	/// Switched on by Levelfailedpopup when the last life is lost.
	/// </summary>
	public GameObject smoke;

// Camera Point
	GameObject cam1;
	/// <summary>
	/// Both cameras are looked up by name in Start; iconPostion turns the warning icons toward
	/// whichever has its Camera enabled, checking cam1 first.
	/// </summary>
	GameObject cam2;

	public GameObject dustParticle;

// Parking Area
	private GameObject[] totalParkingArea;
	/// <summary>
	/// Parking areas found at Start; subtracting ParkingAreaLeft gives the parked count used for
	/// scoring.
	/// </summary>
	private int totalParking;
	private int totalParked;
	/// <summary>
	/// Static, so other scripts can read it. Each Start resets it from the tag count, and only
	/// enemyDown lowers it.
	/// </summary>
	public static int ParkingAreaLeft;
	/// <summary>
	/// Nearest ParkingArea found by FindClosestEnemy; Update turns the arrow toward it.
	/// </summary>
	private GameObject closest;
	/// <summary>
	/// Static flag, true only from the end of the GetReady countdown until the level is completed
	/// or failed; LeveComplete does nothing while it is false.
	/// </summary>
	public static bool GameStart;
	/// <summary>
	/// Scene name of the next locked level. For example, LevelCompleted = 4 gives "Level5", and
	/// only finishing that scene raises the saved progress.
	/// </summary>
	private string levelname;

// Warning Icon
	private GameObject[] timeCutObject;
	/// <summary>
	/// Template found by the name Pointer; it is cloned once per CutTimer object and then
	/// deactivated.
	/// </summary>
	private GameObject warningIcon;
	/// <summary>
	/// One clone per entry of timeCutObject, at the same index; iconPostion relies on this to pair
	/// each icon with its hazard.
	/// </summary>
	public static GameObject[] icon;

//Car Rest 
 	GameObject parent;

// Google Play
		   private string leaderboard = "YOUR_LEADERBOARD_ID";
	private	string achievement1 = "YOUR_ACHIEVEMENT_ID_1";
	private string achievement2  = "YOUR_ACHIEVEMENT_ID_2";
	private string achievement3 = "YOUR_ACHIEVEMENT_ID_3";
	private string achievement4 = "YOUR_ACHIEVEMENT_ID_4";
	private string achievement5 = "YOUR_ACHIEVEMENT_ID_5";
	
	// google admob
	private BannerView bannerView;
	/// <summary>
	/// Replaced by a new instance every time RequestInterstitial runs.
	/// </summary>
	private InterstitialAd interstitial;
	
	
	void Start() {
	        // Ads are requested first so that both can be loading during the countdown.
	        RequestInterstitial();
			RequestBanner();
	   	
		cam1 = GameObject.Find("Main CameraA");	
		cam2 = GameObject.Find("Main CameraM");	
		
		// The icons must exist before resetIconPostion starts moving them.
		addWarningIcon();
		StartCoroutine(resetIconPostion());
		totalParkingArea = GameObject.FindGameObjectsWithTag ("ParkingArea");	
		totalParking = totalParkingArea.Length;
		// Both counts start equal, so nothing counts as parked at the start.
		ParkingAreaLeft = totalParkingArea.Length;
		
		changeTarget();
			
			// Volumes are read from saved keys; PlayerPrefs.GetFloat returns 0 for a key that was
			// never saved.
			MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat("SFXvoulme");
		  	 MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("Musicvoulme");
		
	       
	    levelname = "Level" +(PlayerPrefs.GetInt("LevelCompleted")+1);
			
     	// Kinematic keeps the car still until GetReady releases it.
     	this.rigidbody.isKinematic = true;
		
// Car Texture		
		 CarSelection.player_car = PlayerPrefs.GetString("Carname");
		 string cartype = CarSelection.player_car;
		 // The car name is split on 'r', and the part after the first 'r' is read as a 1-based
		 // index. For example, "Car3" gives ["Ca","3"], which selects carTexture[2].
		 string[] parts = cartype.Split('r');
		 int part1 = int.Parse(parts[1]);
      	 shader1.mainTexture = carTexture[part1 -1];

// Object Declaration		
		life1 = GameObject.Find("Life1_Bttn");
		life2 = GameObject.Find("Life2_Bttn");
		life3 = GameObject.Find("Life3_Bttn");
		TimeCutter = GameObject.Find("TimerD");
		collisionsprite = GameObject.Find("CollisionSprite");
		TotalEnemy = GameObject.Find("TotalEnemy").GetComponent<UILabel>();
        GetReadyTimer = GameObject.Find("CountDown").GetComponent<UILabel>();
		Score = GameObject.Find("Score").GetComponent<UILabel>();
		
		
// Set Labels on Screen
		TotalEnemy.text = "P : " + ParkingAreaLeft;
		
//Active and Deactive
		GameReady_Panel.SetActiveRecursively(true);
		// Only the ready panel stays visible until GetReady swaps it for the game screen and
		// controls.
		Car_Control.SetActiveRecursively(false);
		GameScreen_Panel.SetActiveRecursively(false);
		LevelComplete_Panel.SetActiveRecursively(false);
		LevelFailed_Panel.SetActiveRecursively(false);
		Timeup_Panel.SetActiveRecursively(false);
		Pause_Panel.SetActiveRecursively(false);
		GameComplete_Panel.SetActiveRecursively(false);
		// The hit flash stays hidden until collisioneffect shows it.
		collisionsprite.GetComponent<UISprite>().enabled = false;
		ispartical = false;
		// GameStart is static, so it must be reset here or it would carry over from a previous
		// level.
		GameStart = false;
		

//Get Ready Timer
		StartCoroutine (GetReady());
	
	}
	// Update is called once per frame
   	void Update(){
	// A destroyed target compares equal to null in Unity, so once play has started a new search
	// runs whenever there is no target.
	if( closest != null) {
	 
	//Point To the Target
	   arrow.transform.LookAt(closest.transform);
       }
		 else if ( GameStart){
		  changeTarget();
		}
   	  // Back Button
   	  if (Input.GetKeyDown(KeyCode.Escape)){
   	      // Escape shows an interstitial if one has loaded, then loads the main menu scene.
   	      ShowInterstitial();	

                SMGameEnvironment.Instance.SceneManager.LoadScreen("MainMenu");     
             }
   }

   public void enemyDown(){
   		// Called once per ParkingArea trigger; the label then reads, for example, "P : 2".
   		ParkingAreaLeft--;
   		TotalEnemy.text = "P : " + ParkingAreaLeft;
   }


     void addWarningIcon (){
        // Hazards are captured once here, so any added later get no icon.
        timeCutObject = GameObject.FindGameObjectsWithTag("CutTimer");
        icon = new GameObject[ timeCutObject.Length ];
        warningIcon = GameObject.Find ("Pointer");

        int  i = 0;
        foreach ( GameObject timeCutter in timeCutObject ){
               // Clones start at height -4.5; the first iconPostion call, made right away by
               // resetIconPostion, lifts them to 0.7.
               Vector3 destination = new Vector3( timeCutter.transform.position.x, -4.5f, timeCutter.transform.position.z);
               icon[i] = Instantiate( warningIcon, destination, Quaternion.identity ) as GameObject ;
          i++;
        }   
               // The template is hidden after cloning so that only the clones show.
               warningIcon.SetActive( false ) ;
        
    }

    /// <summary>
    /// Puts each icon above its hazard at height 0.7, animates it according to its distance from
    /// the car, and faces it toward the active camera.
    /// </summary>
    void iconPostion(){
        
        int  i = 0;
        foreach ( GameObject timeCutter in timeCutObject ){
                Vector3 destination =  new Vector3( timeCutter.transform.position.x, 0.7f, timeCutter.transform.position.z) ;  
		   		icon[i].transform.position = destination  ;
		   		float distance = Vector3.Distance (transform.position,icon[i].transform.position);
		   		// Within 15 units of the car, the child's scale and position tweens play forward;
		   		// otherwise they play in reverse.
		   		if (distance < 15){
		   		icon[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>().enabled = true;
		   		icon[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>().enabled = true;
			     icon[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>().PlayForward();
			     icon[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>().PlayForward();
		  		}
		  		else {
		  			icon[i].transform.GetChild(0).gameObject.GetComponent<TweenScale>().PlayReverse();
			     	icon[i].transform.GetChild(0).gameObject.GetComponent<TweenPosition>().PlayReverse();
		  		}
		  		if( cam1.GetComponent<Camera>().enabled){
		  		icon[i].transform.LookAt( cam1.transform);
		  		}
		  		else if( cam2.GetComponent<Camera>().enabled){
		  		icon[i].transform.LookAt( cam2.transform);
		  		}
				// Pitch and roll are zeroed after LookAt so the icon only turns about the vertical
				// axis.
				icon[i].transform.eulerAngles = new Vector3 (0,icon[i].transform.eulerAngles.y,0); 
          i++;
        }   
        
    }
    
  
    /// <summary>
    /// Runs iconPostion, waits 0.5 s of scaled time and starts itself again. The refresh therefore
    /// repeats and stops while timeScale is 0.
    /// </summary>
    IEnumerator resetIconPostion(){
                
                iconPostion ();
                yield return new  WaitForSeconds(0.5f);
               StartCoroutine (resetIconPostion());
    }
    
    /// <summary>
    /// Stops all linear and angular motion, keeps only the car's heading, and lifts it 2 units
    /// above its current position.
    /// </summary>
    public void carReset(){
    	rigidbody.velocity = Vector3.zero  ;
		rigidbody.angularVelocity = Vector3.zero  ;
		transform.eulerAngles = new Vector3(0 ,transform.eulerAngles.y ,0 );
		transform.position += new Vector3(0,2,0);
	}
	
	/// <summary>
	/// Scans every ParkingArea comparing squared distances, which keep the same order as plain
	/// distances without a square root. The nearest one is stored in closest and returned.
	/// </summary>
	GameObject FindClosestEnemy() {
      GameObject[] gos;
      gos = GameObject.FindGameObjectsWithTag("ParkingArea");
      // If no area is found, closest keeps whatever it held before.
      float distance = Mathf.Infinity;
      Vector3 position = transform.position;
      foreach (GameObject go in gos) {
          Vector3 diff = go.transform.position - position;
          float curDistance = diff.sqrMagnitude;
          if (curDistance < distance) {
              closest = go;
              distance = curDistance;
          }
      }
      return closest;
  }
  
  /// <summary>
  /// Picks a target immediately, then starts the repeating 0.3 s search.
  /// </summary>
  public void changeTarget() {
  		FindClosestEnemy ();
 	 	StartCoroutine(FindClosestEnemyRegularly());
  }
  
   /// <summary>
   /// Waits 0.3 s, re-picks the nearest area and restarts itself, so the target follows the car as
   /// it moves.
   /// </summary>
   IEnumerator FindClosestEnemyRegularly() {
      yield return new WaitForSeconds (0.3f);
               FindClosestEnemy ();
               StartCoroutine (FindClosestEnemyRegularly());
  }
  
  /// <summary>
  /// Stops play, freezes the car and shows only the failed panel. The score is 500 per parked area;
  /// for example, 5 areas with 2 left gives 1500.
  /// </summary>
  public void levelFailed() {
		GameStart = false;
		this.rigidbody.isKinematic = true;
		Car_Control.SetActiveRecursively(false);
		GameScreen_Panel.SetActiveRecursively(false);
		LevelComplete_Panel.SetActiveRecursively(false);
		LevelFailed_Panel.SetActiveRecursively(true);
		Timeup_Panel.SetActiveRecursively(false);
		Pause_Panel.SetActiveRecursively(false);
		GameComplete_Panel.SetActiveRecursively(false);
		// Score is repointed at the failure panel's label, which is active by this point.
		Score = GameObject.Find("LFScore").GetComponent<UILabel>();
		totalParked = (totalParking - ParkingAreaLeft);
		int sc = 500 * (totalParked);
		
		Score.text = "Score:" + sc;
		ShowInterstitial();
				

	        
	
	}
	
	/// <summary>
	/// Freezes play like levelFailed but shows the time-up panel and no score.
	/// </summary>
	public void Timeup(){
		GameStart = false;
		this.rigidbody.isKinematic = true;
		Car_Control.SetActiveRecursively(false);
		GameScreen_Panel.SetActiveRecursively(false);
		LevelComplete_Panel.SetActiveRecursively(false);
		LevelFailed_Panel.SetActiveRecursively(false);
		Timeup_Panel.SetActiveRecursively(true);
		Pause_Panel.SetActiveRecursively(false);
		GameComplete_Panel.SetActiveRecursively(false);
				         ShowInterstitial();

	}
	
	public void LeveComplete(){
	
			// Acts only when no areas remain and GameStart is still true. Clearing GameStart then
			// blocks repeat calls.
			if(ParkingAreaLeft ==0 && GameStart ){
		GameStart = false;
		//Time 10 Points
			int time = (int)timer.timeLeft ;
		//Life 100 Points
		//Parking Area 500 Point
			totalParked = (totalParking - ParkingAreaLeft);
			// Gives 10 points per whole second left (the cast truncates), 100 per life and 500 per
			// area. For example, 42.7 s, 2 lives and 3 areas give 420 + 200 + 1500 = 2120.
			int totalscore = time*10 + life*100 + totalParked*500 ;
			
		//Score Display on Screen
			Score.text = "Score:" + totalscore;
			
		// Total Score
			totalscore += PlayerPrefs.GetInt("TotalScore");
			// Saves a running total across levels that includes this level's score.
			PlayerPrefs.SetInt("TotalScore",totalscore);
			
			
			
		
		this.rigidbody.isKinematic = true;
		Car_Control.SetActiveRecursively(false);
		GameScreen_Panel.SetActiveRecursively(false);
		LevelFailed_Panel.SetActiveRecursively(false);
		Timeup_Panel.SetActiveRecursively(false);
		Pause_Panel.SetActiveRecursively(false);
		//Level Locker
			if(levelname == Application.loadedLevelName){
			// Progress rises only when this scene is the next locked level, so replaying earlier
			// levels unlocks nothing.
			int levelcount = PlayerPrefs.GetInt("LevelCompleted");
			PlayerPrefs.SetInt("LevelCompleted", levelcount + 1);
		}
		
			
		// Level20 shows the game-complete panel instead of the level-complete one.
		if (Application.loadedLevelName == "Level20"){
			 LevelComplete_Panel.SetActiveRecursively(false);
			 GameComplete_Panel.SetActiveRecursively(true);
			 }
			 else {
				LevelComplete_Panel.SetActiveRecursively(true);
				GameComplete_Panel.SetActiveRecursively(false);
			 }
		// Achievements are checked after the saves above, so they see the updated progress and
		// total score.
		ShowInterstitial();
		// Achivements
		Achivement();
		}
	
	}
		
	/// <summary>
	/// The ad is tried before time stops. timeScale 0 also halts every WaitForSeconds coroutine in
	/// this class until Resume.
	/// </summary>
	public void Pause(){
		ShowInterstitial();
		Car_Control.SetActiveRecursively(false);
		GameScreen_Panel.SetActiveRecursively(false);
		LevelComplete_Panel.SetActiveRecursively(false);
		LevelFailed_Panel.SetActiveRecursively(false);
		Timeup_Panel.SetActiveRecursively(false);
		Pause_Panel.SetActiveRecursively(true);
		GameComplete_Panel.SetActiveRecursively(false);
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Restores time and driving, then loads a new interstitial because Pause may have shown the
	/// old one.
	/// </summary>
	public void Resume(){
		Time.timeScale = 1;
		Car_Control.SetActiveRecursively(true);
		GameScreen_Panel.SetActiveRecursively(true);
		LevelComplete_Panel.SetActiveRecursively(false);
		LevelFailed_Panel.SetActiveRecursively(false);
		Timeup_Panel.SetActiveRecursively(false);
		Pause_Panel.SetActiveRecursively(false);
		GameComplete_Panel.SetActiveRecursively(false);
		RequestInterstitial();
	}
	
	
	void OnCollisionExit ( Collision collision ){
		if ( collision.gameObject.tag == "ground"){
			
		}
	}
	
	/// <summary>
	/// CutTimer hits take 5 s off timer.timeLeft and float a penalty label; Collision hits cost a
	/// life.
	/// </summary>
	void OnCollisionEnter ( Collision collision ){
		if ( collision.gameObject.tag == "CutTimer"){
		timer.timeLeft-=5;
		
		StartCoroutine(timeCutter());
			
		}
		if ( collision.gameObject.tag == "ground"){
			
		}
		
		if ( collision.gameObject.tag == "Collision" ){
		
		// Only the first contact point spawns an explosion, because ispartical is set inside the
		// loop.
		foreach (ContactPoint contact in collision.contacts) {
		if(!ispartical){	
               Instantiate(partical_prefab, contact.point, Quaternion.identity);
               // The clone is found by its instance name so that killSelf can destroy it after 2
               // s.
               particalobject = GameObject.Find("explosion_asteroid 1(Clone)");
               killSelf(2);
               ispartical = true;
             }
             
         }   
		// Each Collision event costs exactly one life, however many contact points it reports.
		life--;
		Handheld.Vibrate();
		StartCoroutine (collisioneffect());
		Debug.Log(life);
			
			// Buttons are disabled from the last one back: the first hit disables life3, the
			// second life2, and the last disables life1 and starts the failure sequence.
			if (life == 2){
				life3.GetComponent<UIButton>().isEnabled = false  ;
				life3.GetComponent<TweenScale>().enabled = false ;
					}
			if (life == 1){
				life2.GetComponent<UIButton>().isEnabled = false  ;
				life2.GetComponent<TweenScale>().enabled = false ;
				}
			if (life <= 0){
				life1.GetComponent<UIButton>().isEnabled = false  ;
				life1.GetComponent<TweenScale>().enabled = false ;
				StartCoroutine(Levelfailedpopup());
				}
				ispartical = false;
		}	
	}
	
	/// <summary>
	/// Entering a ParkingArea removes it, updates the counter and checks whether the level is
	/// complete.
	/// </summary>
	void OnTriggerEnter ( Collider other ){
		if ( other.gameObject.tag == "ParkingArea"){
		Destroy(other.gameObject);
		enemyDown();
		LeveComplete();
		}
	}
	
	/// <summary>
	/// Clones the TimerD label under the game screen, enables its label, position and alpha tweens
	/// to show the penalty, and destroys the clone after 2 s.
	/// </summary>
	IEnumerator timeCutter(){
			
			TimeCutter = GameObject.Find("TimerD");
		    GameObject timeCutLabel = NGUITools.AddChild( GameScreen_Panel, TimeCutter);
     
			timeCutLabel.GetComponent<UILabel>().enabled = true;
			timeCutLabel.GetComponent<TweenPosition>().enabled = true;
			timeCutLabel.GetComponent<TweenAlpha>().enabled = true;
			
			yield return new WaitForSeconds(2f);
			Destroy(timeCutLabel);
			
	} 
	
	  /// <summary>
	  /// Shows the hit sprite for 1.5 s.
	  /// </summary>
	  IEnumerator collisioneffect(){
		collisionsprite.GetComponent<UISprite>().enabled = true;
		yield return new WaitForSeconds(1.5f);
		collisionsprite.GetComponent<UISprite>().enabled = false;
		  
	   }
	 /// <summary>
	 /// With the smoke on, raises drag to 4, 8 and then 12 in 0.2 s steps so the car slows down.
	 /// levelFailed runs about 1.1 s after the last life is lost.
	 /// </summary>
	 IEnumerator Levelfailedpopup(){
	       smoke.SetActive(true);
	       yield return new WaitForSeconds(0.2f);
	       this.rigidbody.drag = 4;
	       yield return new WaitForSeconds(0.2f);
	       this.rigidbody.drag = 8;
	       yield return new WaitForSeconds(0.2f);
	       this.rigidbody.drag = 12;
	       yield return new WaitForSeconds(0.5f); 
	      		levelFailed();
	      }

    public void killSelf ( float timeKill ){
        StartCoroutine(killNow(timeKill));
    }
    
    /// <summary>
    /// Waits timeKill seconds, then destroys whatever particalobject refers to at that moment.
    /// </summary>
    public IEnumerator killNow(float timeKill){
        yield return new WaitForSeconds(timeKill);
        Destroy(particalobject);
    }

	 /// <summary>
	 /// Shows 3, 2, 1 and "G O !" for one second each, then switches to the game screen and
	 /// controls and sets GameStart.
	 /// </summary>
	 IEnumerator GetReady() {
	 	GetReadyTimer.text ="3";
		yield return new WaitForSeconds (1f);
	   	GetReadyTimer.text ="2";
	   	yield return new WaitForSeconds (1f);
		GetReadyTimer.text ="1";
	   	yield return new WaitForSeconds (1f);
		GetReadyTimer.text ="G O !";
	   	yield return new WaitForSeconds (1f);
	   	
	   	GameReady_Panel.SetActiveRecursively(false);
		Car_Control.SetActiveRecursively(true);
		GameScreen_Panel.SetActiveRecursively(true);
		GameStart = true;

		// Physics is released only after the countdown, so the car cannot move during it.
		this.rigidbody.isKinematic = false;
		// Shows the banner, tries the interstitial, and immediately requests the next one.
		bannerView.Show();
	        ShowInterstitial();
		RequestInterstitial();

	}
	
	/// <summary>
	/// Reads saved progress and total score and reports each unlocked achievement at 100 progress
	/// when the local user is signed in. The thresholds are 10 and 20 levels, then 100000, 200000
	/// and 500000 points. Achievements are reported again on every later completion that still
	/// meets them.
	/// </summary>
	private void Achivement(){
	int levelcount = PlayerPrefs.GetInt("LevelCompleted");
		if(levelcount >= 10){
		// You've unlocked your first achievement!
			if (Social.localUser.authenticated)               
                  {                      
                      // The callback only logs the result.
                      Social.ReportProgress(achievement1,100,(bool success)=>{                         
                              if (success)
                              {
                                  Debug.Log("You've successfully logged in");
  
                              }
                              else
                              {                                
                                  Debug.Log("Login failed for some reason");
                               }  
                              });                  
                  }               
    	
   		         
	 }
	   if(levelcount >= 20){
		// You've unlocked your second achievement!
			if (Social.localUser.authenticated)               
                  {                      
                      Social.ReportProgress(achievement2,100,(bool success)=>{                         
                              if (success)
                              {
                                  Debug.Log("You've successfully logged in");
  
                              }
                              else
                              {                                
                                  Debug.Log("Login failed for some reason");
                               }  
                              });                  
                  }               
    	
   		         
	 }
	   // Score achievements use the accumulated TotalScore, not this level's score.
	   int totalscore = PlayerPrefs.GetInt ("TotalScore");
		if(totalscore>= 100000){
		// You've unlocked your third achievement!
			if (Social.localUser.authenticated)               
                  {                      
                      Social.ReportProgress(achievement3,100,(bool success)=>{                         
                              if (success)
                              {
                                  Debug.Log("You've successfully logged in");
  
                              }
                              else
                              {                                
                                  Debug.Log("Login failed for some reason");
                               }  
                              });                  
                  }               
    	
   		         
	 }
	 if (totalscore >= 200000){
		// You've unlocked your fourth achievement!
			if (Social.localUser.authenticated)               
                  {                      
                      Social.ReportProgress(achievement4,100,(bool success)=>{                         
                              if (success)
                              {
                                  Debug.Log("You've successfully logged in");
  
                              }
                              else
                              {                                
                                  Debug.Log("Login failed for some reason");
                               }  
                              });                  
                  }               
    	
   		         
	 }
	 if (totalscore >= 500000){
		// You've unlocked your fifth achievement!
			if (Social.localUser.authenticated)               
                  {                      
                      Social.ReportProgress(achievement5,100,(bool success)=>{                         
                              if (success)
                              {
                                  Debug.Log("You've successfully logged in");
  
                              }
                              else
                              {                                
                                  Debug.Log("Login failed for some reason");
                               }  
                              });                  
                  }               
    	
   		         
	 }
   		         
	}   
	/// <summary>
	/// Creates a banner at the top of the screen, attaches logging handlers and starts loading it;
	/// GetReady calls Show after the countdown.
	/// </summary>
	private void RequestBanner() {
    string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
	
   bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);

        // Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
		
		}
	/// <summary>
	/// Creates a new interstitial on each call, wires the logging handlers and starts a load;
	/// ShowInterstitial can only display it once the load has finished.
	/// </summary>
	private void RequestInterstitial() {
    string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd( createAdRequest());
		
		}

   /// <summary>
   /// Builds the request used for both ad types, with test device ids, a keyword, fixed targeting
   /// fields, child-directed treatment off and an extra background colour value.
   /// </summary>
   private AdRequest createAdRequest() {
	   return new AdRequest.Builder()
  .AddTestDevice("SIMULATOR")      // Simulator.
 .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")  // My test device.
  .AddKeyword("game")
  .SetGender(Gender.Male)
  .SetBirthday(new DateTime(1985, 1, 1))
  .TagForChildDirectedTreatment(false)
  .AddExtra("color_bg", "9B30FF")
  .Build();
   }
	/// <summary>
	/// Shows the interstitial only if it has loaded; otherwise it logs and returns, so callers
	/// never wait.
	/// </summary>
	private void ShowInterstitial(){
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        else {
            print("Interstitial is not ready yet.");
        }
    }
			
	 /// <summary>
	 /// This handler and those below only log ad events; none of them changes game state.
	 /// </summary>
	 public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: "
                            + args.Message);
    }

    // Callback when an ad request has successfully loaded an overlay.
    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }
    private void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
        
    }
    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }
    private void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
        
    }
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }
	
	
}
