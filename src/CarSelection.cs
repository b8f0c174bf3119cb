/*
 * Drives the pre-race menu as a three-step flow: choosing a car, then a track, then a level, and
 * finally loading the chosen track scene asynchronously. The flags carSelection, trackSelection
 * and levelselection record which step is showing; the gotoX methods move forward and back() moves
 * one step backward, or closes the cash-store or insufficient-cash panel first. PlayerPrefs holds
 * the shared state: cash, purchased cars, which car's control flag is "True", its speed and
 * acceleration, and the chosen Mission. Update slides the camera between track views, recolours
 * the level pointers, refreshes the cash label and shows the loading progress.
 */
using UnityEngine;
using System.Collections;

public class CarSelection : MonoBehaviour {
	public GameObject blueCar,orangeCar,yellowCar,whiteCar,nextbtn;
	/// <summary>
	/// Only one of the three switchtowardsTrack flags is set at a time; each stays true after the
	/// camera arrives, so Update keeps easing toward that track's position.
	/// </summary>
	bool carSelection,trackSelection,levelselection,car1,car2,car3,car4,loading,switchtowardsTrack1,switchtowardsTrack2,switchtowardsTrack3;
	/// <summary>
	/// Index of the track being shown (1 to 3); NextTracks and backTracks keep it in step with
	/// levelName and the track textures.
	/// </summary>
	int trackcounter = 1;
	/// <summary>
	/// Selected car, 1 to 4, written by the MoveCar methods and read by buy() and
	/// gotoTrackSelection().
	/// </summary>
	public int carNum;
	/// <summary>
	/// Set by StartGame; Update reads its progress to fill the loading bar.
	/// </summary>
	AsyncOperation async;
	string levelName;
	public GameObject carSelectionPanel,carShop,envPanel,levelPanel,level1objc,level2objc,level3objc,level4objc,level5objc,insufficientCashPanel,cashStorePanel;
	public UnityEngine.UI.Text maxSpeed,acceleration,carPrice,cash;
	int max_speed,car_acceleration;
	public GameObject buyBtn,startBtn;
	string price;
	int remainingcash;
	public GameObject pricetag,car1specs,car2specs,car3specs,car4specs;
	hoMove homoveScript;
	public GameObject glowindicator;
	public UnityEngine.UI.Image level2Poitner,level3Poitner,level4Poitner,level5Poitner,progressbar;
	
	public GameObject disableStartbtn;
	public GameObject progress_bar;
	public UnityEngine.UI.Text progress;
	public AudioClip buttonClick;
	
	public  GameObject next_trackbtn,previous_trackbtn;
	public GameObject track1tex,track2tex,track3tex;
	
	private bool cashStore,insufficientCash;

	void Awake(){
		
		AdsManager.Instance.ShowHeyzapp ();
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows "$0".
		cash.text = "$" + (PlayerPrefs.GetInt ("cashEarned")).ToString ();
		
	}

	
	void Start () {
		
		// Resets the time scale so that Time.deltaTime, and with it the camera easing in Update,
		// runs at normal speed.
		Time.timeScale = 1;
		
		trackcounter = 1;
		
		carSelection = true;
		trackSelection = levelselection = switchtowardsTrack1 = switchtowardsTrack2 = switchtowardsTrack3 = false;
		levelName = "Track1";
		
		nextbtn.SetActive(true);
		buyBtn.SetActive(false);


		// Mission defaults to 1 here; the Level methods overwrite it when an unlocked level is
		// picked.
		PlayerPrefs.SetInt ("Mission", 1);
		PlayerPrefs.Save ();
		
		loading=false;
		
		// Any stored value other than "False", including a missing key, is rewritten as "True", so
		// music is on by default.
		if(PlayerPrefs.GetString("MusicOn")=="False")
		{
			
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
		}
		else
		{
			
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
			AudioListener.volume = 1;
		}
		
		if(PlayerPrefs.GetString("MusicOn")=="True"){
			
			Camera.main.audio.Play();
			
			AudioListener.volume =1;
			
		}
		if(PlayerPrefs.GetString("MusicOn")=="False"){
			
			Camera.main.audio.Stop();
		}
		
		//if car num is 0 => it is the first run, make car 1 default option
		if(PlayerPrefs.GetInt("carnum")==0){
			
			moveCar1_Default();
			carNum = 1;
		}

		// Camera start position; gotoTrackSelection and back() snap back to it, which puts the
		// Track1 view in front again.
		pos = Camera.main.transform.position;
		
		//This ensures the screen does not sleep in a particular level where an accelerometer / tilt or a ui button is being used.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	public void cashStoreFtn(){
		cashStorePanel.SetActive(true);
		insufficientCashPanel.SetActive(false);
		// Clearing insufficientCash and setting cashStore makes back() close this store before
		// anything else.
		insufficientCash = false;
		cashStore = true;
		}
	
	public void closeCashStoreFtn(){
		cashStorePanel.SetActive(false);
		cashStore = false;
	}
	
	Vector3 pos;
	public GameObject[] tracks;
	// Update is called once per frame
	void Update () {

		if(switchtowardsTrack2){
		
			// The Lerp covers 4*deltaTime of the remaining gap each frame. At 60 fps that is about
			// 6.7%, so the camera slows as it nears x = 5.74.
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,new Vector3(5.74f,1,-10),4*Time.deltaTime);
		}
		
		if(switchtowardsTrack3){
		
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,new Vector3(11.47f,1,-10),4*Time.deltaTime);
		}
		if(switchtowardsTrack1){
			Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position,new Vector3(0,1,-10),4*Time.deltaTime);
		}

		// Escape (the Android back key) goes through the same path as the on-screen back button.
		if(Input.GetKeyDown(KeyCode.Escape)) back();

		// Level N's pointer keeps its colour only once level N-1 is cleared; otherwise it turns
		// grey. This is rechecked every frame while level selection is open.
		if (levelselection)
		{
			if (PlayerPrefs.GetString("Level1Clear") == "True")
			{
				level2Poitner.color = Color.red;
			}
			else
			{
				level2Poitner.color = Color.grey;
			}

			if (PlayerPrefs.GetString("Level2Clear") == "True")
			{
				level3Poitner.color = Color.cyan;
			}
			else
			{
				level3Poitner.color = Color.grey;
			}

			if (PlayerPrefs.GetString("Level3Clear") == "True")
			{
				level4Poitner.color = Color.green;
			}
			else
			{
				level4Poitner.color = Color.grey;
			}

			if (PlayerPrefs.GetString("Level4Clear") == "True")
			{
				level5Poitner.color = Color.magenta;
			}
			else
			{
				level5Poitner.color = Color.grey;
			}
		}
		
		// Refreshed every frame so the label shows the lower balance straight after buy().
		cash.text = "$" + (PlayerPrefs.GetInt ("cashEarned")).ToString ();

		if (async != null)
		{
			// LoadLevelAsync progress runs from 0 to 1; a value of 0.45 shows as "45%".
			progressbar.fillAmount = async.progress;
			progress.text = Mathf.RoundToInt (async.progress * 100) + "%";
		}
		
		
		
	}

	//Buying feature
	public void buy()
	{
		
		// The price is read back from the label the MoveCar methods fill in: "$10000" becomes
		// "10000" once the "$" and any commas are removed.
		price = carPrice.text;
		price = price.Replace("$",string.Empty);
		price = price.Replace(",",string.Empty);
		price = price.Trim();
		
		
		if(int.Parse(price) <= PlayerPrefs.GetInt("cashEarned"))
		{
			
			// Example: with 12000 cash and "$10000" shown, 2000 is stored as the new balance.
			remainingcash = PlayerPrefs.GetInt("cashEarned") - int.Parse(price);
			PlayerPrefs.SetInt("cashEarned",remainingcash);
			PlayerPrefs.Save ();
		
			//BUYING THE RESPECTIVE CAR (IF ONLY SUFFICIENT CASH) & STORING THAT IN A PLAYER PREFERENCE SO THAT THAT CAR WILL NOT HAVE TO BE BOUGHT TO USE IT EVERYTIME 
			if(carNum==2){
				
				PlayerPrefs.SetString("car2purchased","True");
				PlayerPrefs.Save();
			
				buyBtn.SetActive(false);
				
				nextbtn.SetActive(true);
			}
			else if(carNum==3){
				
				PlayerPrefs.SetString("car3purchased","True");
				PlayerPrefs.Save();
			
				buyBtn.SetActive(false);
				
				nextbtn.SetActive(true);
			}
			else if(carNum==4){
				
				PlayerPrefs.SetString("car4purchased","True");
				PlayerPrefs.Save();
			
				buyBtn.SetActive(false);
				
				nextbtn.SetActive(true);
			}
			
			
			
			print("cash deducted");
			
		
		}
		else  {
			insufficientCashPanel.SetActive(true); //show a panel to natify user about insufficient balance
			// The flag makes the next back() close this panel instead of leaving the screen.
			insufficientCash = true;
		}
		//BUYING THE RESPECTIVE CAR (IF ONLY SUFFICIENT CASH) & STORING THAT IN A PLAYER PREFERENCE SO THAT THAT CAR WILL NOT HAVE TO BE BOUGHT TO USE IT EVERYTIME - END
		



		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); //play the button sound
			
		}
	}
	
	public void CancelInsufficientPanel(){
		
		insufficientCashPanel.SetActive(false);
		insufficientCash = false;
	}
	
	
	public void gotoTrackSelection()
	{
		
		// The track objects are turned on here, when the track step opens.
		foreach(GameObject track in tracks){
			track.SetActive(true);
		}
		trackSelection = true;
		carSelection = false;

		carSelectionPanel.SetActive (false);
		envPanel.SetActive (true);

		levelName = "Track1";
		trackcounter = 1;
		
		
		track1tex.SetActive(true);
		track2tex.SetActive(false);
		track3tex.SetActive(false);
		
		carShop.SetActive(false);
		
		
		next_trackbtn.SetActive(true);
		previous_trackbtn.SetActive(false);
		
	
		
		// The easing is stopped and the camera is placed directly at pos, so the track step always
		// opens on Track1.
		switchtowardsTrack1 = switchtowardsTrack2 = switchtowardsTrack3 = false;
		
		Camera.main.transform.position = pos;
		
		// Exactly one of the four control flags is set to "True" for the chosen car. maxSpeed and
		// carAcceleration are taken from the stats label: car 1 is 30/8, car 2 is 40/10, car 3 is
		// 60/8 and car 4 is 50/10. For an unbought car 2 to 4, no branch runs and the stored
		// values stay as they were.
		if(carNum==1){
		
			PlayerPrefs.SetString("orangeCarControl","True");
			PlayerPrefs.SetString("blueCarControl","False");
			PlayerPrefs.SetString("yellowCarControl","False");
			PlayerPrefs.SetString("whiteCarControl","False");
			
			PlayerPrefs.Save();
			
			maxSpeed.text = "30";
			acceleration.text = "8";
			// The value is written to the label first and then parsed back from it, so the screen
			// and the stored stat match.
			max_speed = int.Parse(maxSpeed.text);
			car_acceleration = int.Parse(acceleration.text);
		
			
				PlayerPrefs.SetInt("maxSpeed",max_speed);
				PlayerPrefs.SetInt("carAcceleration",car_acceleration);
				PlayerPrefs.Save();
			
		}
		else if(carNum == 2 && PlayerPrefs.GetString("car2purchased") == "True"){
			
			PlayerPrefs.SetString("blueCarControl","True");
			PlayerPrefs.SetString("orangeCarControl","False");
			PlayerPrefs.SetString("yellowCarControl","False");
			PlayerPrefs.SetString("whiteCarControl","False");
			
			PlayerPrefs.Save();
			
			maxSpeed.text = "40";
			acceleration.text = "10";
			
			max_speed = int.Parse(maxSpeed.text);
			car_acceleration = int.Parse(acceleration.text);
		
			
				PlayerPrefs.SetInt("maxSpeed",max_speed);
				PlayerPrefs.SetInt("carAcceleration",car_acceleration);
				PlayerPrefs.Save();
			
		}
		else if(carNum == 3 && PlayerPrefs.GetString("car3purchased") == "True"){
			
			PlayerPrefs.SetString("yellowCarControl","True");
			PlayerPrefs.SetString("orangeCarControl","False");
			PlayerPrefs.SetString("blueCarControl","False");
			PlayerPrefs.SetString("whiteCarControl","False");
			
			PlayerPrefs.Save();
			
			maxSpeed.text = "60";
			acceleration.text = "8";
			
			max_speed = int.Parse(maxSpeed.text);
			car_acceleration = int.Parse(acceleration.text);
		
			
				PlayerPrefs.SetInt("maxSpeed",max_speed);
				PlayerPrefs.SetInt("carAcceleration",car_acceleration);
				PlayerPrefs.Save();
			
		}
		else if(carNum == 4 && PlayerPrefs.GetString("car4purchased") == "True"){
			
			
			PlayerPrefs.SetString("whiteCarControl","True");
			PlayerPrefs.SetString("orangeCarControl","False");
			PlayerPrefs.SetString("blueCarControl","False");
			PlayerPrefs.SetString("yellowCarControl","False");
			
			PlayerPrefs.Save();
			
			maxSpeed.text = "50";
			acceleration.text = "10";
			
			max_speed = int.Parse(maxSpeed.text);
			car_acceleration = int.Parse(acceleration.text);
			
				PlayerPrefs.SetInt("maxSpeed",max_speed);
				PlayerPrefs.SetInt("carAcceleration",car_acceleration);
				PlayerPrefs.Save();
			
			
		}

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
		
	}
	
	public void gotoLevelSelection()
	{

		trackSelection = false;
		carSelection = false;
		// Setting levelselection starts the per-frame pointer colouring in Update.
		levelselection = true;
		levelPanel.SetActive (true);
		envPanel.SetActive (false);
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
	}

	public void StartGame()
	{
		
		// The loading flag makes extra taps on Start ignored once a load has begun.
		if (!loading)
		{
			progress_bar.SetActive(true);

			// Loads the scene named by levelName, which is Track1, Track2 or Track3 depending on
			// the track chosen.
			async = Application.LoadLevelAsync (levelName);
			LoadALevel(levelName);
			
			if(PlayerPrefs.GetString("SoundOn")=="True")
			{	
				audio.PlayOneShot(buttonClick,2.0f); 
			}


			loading = true;
		}
	


	}
	
	IEnumerator LoadALevel(string levelName){
		
		async = Application.LoadLevelAsync (levelName);
		yield return async;
		
	}

	
	public void NextTracks(){
		
		
		
		// Counting 1 to 2 shows the Previous button and aims the camera at Track2; 2 to 3 hides
		// the Next button and aims at Track3.
		trackcounter++;
		if(trackcounter > 3){
			
			// Wraps anything above 3 back to 1; neither branch below matches 1.
			trackcounter = 1;
			
		}
		
		if(trackcounter == 2){
			
			
			previous_trackbtn.SetActive(true);
		
			switchtowardsTrack1 = false;
			switchtowardsTrack2 = true;
			switchtowardsTrack3 = false;
			
			
			track2tex.SetActive(true);
			track1tex.SetActive(false);
			track3tex.SetActive(false);
			
			levelName = "Track2";
		}
		else if(trackcounter == 3){
			
			switchtowardsTrack1 = false;
			switchtowardsTrack2 = false;
			switchtowardsTrack3 = true;
			
			next_trackbtn.SetActive(false);
			
			track3tex.SetActive(true);
			track1tex.SetActive(false);
			track2tex.SetActive(false);
			
			levelName = "Track3";
		}
		
			

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f);
			
		}
		}
	
	public void backTracks(){
		
		// Counting 2 to 1 hides Previous and eases back to Track1; 3 to 2 shows Next again. A
		// counter below 1 matches neither branch.
		trackcounter--;
		if(trackcounter == 1){
			
			previous_trackbtn.SetActive(false);
			
			switchtowardsTrack1 = true;
			switchtowardsTrack2 = false;
			switchtowardsTrack3 = false;
			
			
			track1tex.SetActive(true);
			track2tex.SetActive(false);
			track3tex.SetActive(false);
			
			levelName = "Track1";
		}
		else if(trackcounter == 2){
			
			switchtowardsTrack1 = false;
			switchtowardsTrack2 = true;
			switchtowardsTrack3 = false;
			
			next_trackbtn.SetActive(true);
			
			track2tex.SetActive(true);
			track1tex.SetActive(false);
			track3tex.SetActive(false);
			
			levelName = "Track2";
		}
		
	
		


		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f);
			
		}
		
		
			
		
		}
	
	public void Track1()
	{
		// Sets the scene directly, without moving the camera or changing trackcounter.
		levelName = "Track1";

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
	}
	
	public void Track2()
	{
	
		levelName = "Track2";

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}

	}
	
	public void Track3()
	{
		
		levelName = "Track3";

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
	}


	public void Level1()
	{
		// Level 1 never needs an earlier clear, so Start is always enabled for it.
		level1objc.SetActive (true);
		level2objc.SetActive (false);
		level3objc.SetActive (false);
		level4objc.SetActive (false);
		level5objc.SetActive (false);
		startBtn.SetActive (true);
		disableStartbtn.SetActive (false);
		level1objc.animation.Play ("level1Anim", PlayMode.StopAll);

		PlayerPrefs.SetInt ("Mission", 1);
		PlayerPrefs.Save ();

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
	}

	public void Level2()
	{
		level2objc.SetActive (true);
		level1objc.SetActive (false);
		level3objc.SetActive (false);
		level4objc.SetActive (false);
		level5objc.SetActive (false);

		level2objc.animation.Play ("level2Anim", PlayMode.StopAll);

		if (PlayerPrefs.GetString ("Level1Clear") == "True")
		{
			startBtn.SetActive (true);
			disableStartbtn.SetActive (false);

			PlayerPrefs.SetInt ("Mission", 2);
			PlayerPrefs.Save ();
		}
		else
		{	
			startBtn.SetActive (false);
			disableStartbtn.SetActive (true);
		}


		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f);
		}

	}

	public void Level3()
	{
		level3objc.SetActive (true);
		level1objc.SetActive (false);
		level2objc.SetActive (false);
		level4objc.SetActive (false);
		level5objc.SetActive (false);

		level3objc.animation.Play ("level3Anim", PlayMode.StopAll);
		// Level 3 requires "Level2Clear" to be "True", following the same pattern as Level2.
		if (PlayerPrefs.GetString ("Level2Clear") == "True")
		{
			startBtn.SetActive (true);
			disableStartbtn.SetActive (false);

			PlayerPrefs.SetInt ("Mission", 3);
			PlayerPrefs.Save ();
		}
		else
		{	
			startBtn.SetActive (false);
			disableStartbtn.SetActive (true);
		}
		

				if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
		}

	public void Level4()
	{
		level4objc.SetActive (true);
		level1objc.SetActive (false);
		level2objc.SetActive (false);
		level3objc.SetActive (false);
		level5objc.SetActive (false);

		level4objc.animation.Play ("level4Anim", PlayMode.StopAll);
		// Level 4 requires "Level3Clear" to be "True".
		if (PlayerPrefs.GetString ("Level3Clear") == "True")
		{
			startBtn.SetActive (true);
			disableStartbtn.SetActive (false);

			PlayerPrefs.SetInt ("Mission", 4);
			PlayerPrefs.Save ();
		}
		else
		{	
			startBtn.SetActive (false);
			disableStartbtn.SetActive (true);
		}
		

				if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f);
		}
		}

	public void Level5()
	{
		level5objc.SetActive (true);
		level1objc.SetActive (false);
		level2objc.SetActive (false);
		level3objc.SetActive (false);
		level4objc.SetActive (false);

		level5objc.animation.Play ("level5Anim", PlayMode.StopAll);

		// Level 5 requires "Level4Clear" to be "True".
		if (PlayerPrefs.GetString ("Level4Clear") == "True")
		{
			startBtn.SetActive (true);
			disableStartbtn.SetActive (false);

			PlayerPrefs.SetInt ("Mission", 5);
			PlayerPrefs.Save ();
		}
		else
		{	
			startBtn.SetActive (false);
			disableStartbtn.SetActive (true);
		}

		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
	}

	
	public void MoveCar1()
	{
		// Car 1 has no price, so the tag is hidden and the label emptied; Next is shown and Buy
		// hidden no matter what was bought.
		car1specs.SetActive(true);
		pricetag.SetActive(false);
		carPrice.text = string.Empty;
		car2specs.SetActive(false);
		car3specs.SetActive(false);
		car4specs.SetActive(false);
		
		orangeCar.SetActive (true);
		blueCar.SetActive (false);
		yellowCar.SetActive (false);
		whiteCar.SetActive (false);
		
		// The hoMove component sits on the car's parent. Reset then StartMove restarts that
		// object's motion from the beginning each time the car is picked.
		orangeCar.transform.parent.GetComponent<hoMove> ().Reset ();
		orangeCar.transform.parent.GetComponent<hoMove> ().StartMove ();
		
		// GameObject.Find returns only active objects, so the smoke is hidden only while it is
		// active.
		if (GameObject.Find ("SkidSmoke")) {
			
		    GameObject.Find("SkidSmoke").SetActive(false); 
		}
		
		buyBtn.SetActive (false);
		
		nextbtn.SetActive (true);
		carNum =1;
		print("moveCar1" + carNum);
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
		flares.timer =10f;
	}
	
	
	public void MoveCar2()
	{
		
		car2specs.SetActive(true);
		pricetag.SetActive(true);
		// The price text set here is what buy() later parses.
		carPrice.text = "$10000";
		car3specs.SetActive(false);
		car4specs.SetActive(false);
		car1specs.SetActive(false);

		
		blueCar.SetActive (true);
		yellowCar.SetActive (false);
		whiteCar.SetActive (false);
		orangeCar.SetActive (false);
		blueCar.transform.parent.GetComponent<hoMove> ().Reset ();
		blueCar.transform.parent.GetComponent<hoMove> ().StartMove ();
		
		if (GameObject.Find ("SkidSmoke")) {
			
			GameObject.Find("SkidSmoke").SetActive(false); 
		}
		
		carNum =2;
		print("moveCar2 " + carNum);
		
		
		// An unbought car hides Next, so the track step cannot be reached with it until buy()
		// succeeds.
		if(PlayerPrefs.GetString("car2purchased")=="True"){
			buyBtn.SetActive (false);
			nextbtn.SetActive (true);
		}
		else{
			nextbtn.SetActive (false);
			buyBtn.SetActive (true);
		}
		
		
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
		flares.timer =10f;
	}
	
	public void MoveCar3()
	{
		
		car3specs.SetActive(true);
		pricetag.SetActive(true);
		carPrice.text = "$50000";
		car1specs.SetActive(false);
		car2specs.SetActive(false);
		car4specs.SetActive(false);
		
		
		yellowCar.SetActive (true);
		blueCar.SetActive (false);
		whiteCar.SetActive (false);
		orangeCar.SetActive (false);
		yellowCar.transform.parent.GetComponent<hoMove> ().Reset ();
		yellowCar.transform.parent.GetComponent<hoMove> ().StartMove ();

		
		if (GameObject.Find ("SkidSmoke")) {
			
			GameObject.Find("SkidSmoke").SetActive(false); 
		}
		
		carNum =3;
		print("moveCar3" + carNum);
		
		if(PlayerPrefs.GetString("car3purchased")=="True"){
			buyBtn.SetActive (false);
			nextbtn.SetActive (true);
		}else{
			nextbtn.SetActive (false);
			buyBtn.SetActive (true);
		}
		
		
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
	}
	
	public void MoveCar4()
	{
		
		car4specs.SetActive(true);
		pricetag.SetActive(true);
		carPrice.text = "$100000";
		car1specs.SetActive(false);
		car2specs.SetActive(false);
		car3specs.SetActive(false);



		
		whiteCar.SetActive (true);
		blueCar.SetActive (false);
		yellowCar.SetActive (false);
		orangeCar.SetActive (false);
		whiteCar.transform.parent.GetComponent<hoMove> ().Reset ();
		whiteCar.transform.parent.GetComponent<hoMove> ().StartMove ();
		
		if (GameObject.Find ("SkidSmoke")) {
			
			GameObject.Find("SkidSmoke").SetActive(false); 
		}
		
		carNum =4;
		print("moveCar4 : " + carNum);
		
		if(PlayerPrefs.GetString("car4purchased")=="True"){
			buyBtn.SetActive (false);
			nextbtn.SetActive (true);
		}
		else{
			nextbtn.SetActive (false);
			buyBtn.SetActive (true);
		}
		
		
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
	}
	
	//CHECK FOR PREVIOUS-SCREEN AND GO TO THAT RESPECTIVE SCREEN
	public void back()
	{
		// The order matters: the cash store closes first, then the insufficient-cash panel, and
		// only then does back step out of the current menu.
		if(!cashStore){
			
		if(!insufficientCash){
		if(PlayerPrefs.GetString("SoundOn")=="True")
			{	
				audio.PlayOneShot(buttonClick,2.0f); 
			}
		// Returning from level selection to track selection puts everything back on Track1:
		// counter, textures, buttons and camera.
		if (levelselection)
		{
			levelselection = false;
			envPanel.SetActive(true);
			trackSelection = true;
			switchtowardsTrack1 = switchtowardsTrack2 = switchtowardsTrack3 = false;
			Debug.Log(pos);
			levelName = "Track1";
			track1tex.SetActive(true);
			trackcounter = 1;
			track2tex.SetActive(false);
			track3tex.SetActive(false);
			
			Camera.main.transform.position = pos;
			
			levelPanel.SetActive (false);
			
			next_trackbtn.SetActive(true);
			previous_trackbtn.SetActive(false);
		}
		else if (trackSelection)
		{
			trackSelection = false;
			envPanel.SetActive (false);
			carSelectionPanel.SetActive (true);
			carShop.SetActive(true);
			carSelection = true;
			switchtowardsTrack1 = switchtowardsTrack2 = switchtowardsTrack3 = false;
			Camera.main.transform.position = pos;
			// Returning to car selection always reselects car 1, replacing any earlier choice.
			MoveCar1();

		}
		else
		{
			carSelection = !carSelection;
			// With neither step active, loads the scene one build index below the current one.
			Application.LoadLevel(Application.loadedLevel-1);
		}
		}else{CancelInsufficientPanel();}}else{closeCashStoreFtn();}

	}
	

	void moveCar1_Default(){
		
		car1specs.SetActive(true);
		pricetag.SetActive(false);
		carPrice.text = string.Empty;
		car2specs.SetActive(false);
		car3specs.SetActive(false);
		car4specs.SetActive(false);
		
		orangeCar.SetActive (true);
		blueCar.SetActive (false);
		yellowCar.SetActive (false);
		whiteCar.SetActive (false);
		
		// Unlike MoveCar1, this starts hoMove without calling Reset first.
		orangeCar.transform.parent.GetComponent<hoMove> ().StartMove ();
		
		
		
		if (GameObject.Find ("SkidSmoke")) {
			GameObject.Find("SkidSmoke").SetActive(false); 
		}
		
		buyBtn.SetActive (false);
		
		nextbtn.SetActive (true);
		carNum =1;
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{	
			audio.PlayOneShot(buttonClick,2.0f); 
		}
		
		flares.timer =10f;
	}
}
