/*
 * Drives the main menu: it shows saved cash, keeps sound, music and steering choices in
 * PlayerPrefs as the strings "True" and "False", and plays a click on most buttons when sound is
 * on. Start fills in missing preferences and matches the on/off buttons to them, and the button
 * handlers then swap the buttons and save the new value at once. Update polls Escape, which closes
 * the cash store if it is open and otherwise toggles isQuit, then shows either the quit panel or
 * the menu panel from that flag every frame. The counters record which half of each show/hide
 * toggle runs next, and carSelection starts an asynchronous scene load whose progress Update
 * mirrors.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	
	public GameObject menuslider;
	public GameObject menuPanel;
	public GameObject quitPanel;
	public GameObject settingSlider;
	public GameObject progress_bar;
	public GameObject musicOffbtn;
	public GameObject musicOnbtn;
	public GameObject soundOffbtn;
	public GameObject soundOnbtn;
	public GameObject cashStorePanel;
	
	
	public Transform socialMediaParent;
	
	private bool isMenu=true;
	/// <summary>
	/// 0 means the next MoveSlider call slides forward, 1 backward; settingcounter and
	/// socialMediaCounter follow the same pattern.
	/// </summary>
	private int slidercounter ;
	private int progresspercent;
	private int settingcounter;
	private int socialMediaCounter;
	
	private bool isShop;
	private bool isQuit;
	
	public Image progressbar;
	public Text progress;
	
	/// <summary>
	/// Set once loading begins; Update copies its progress, 0 to 1, into the bar and percentage
	/// label.
	/// </summary>
	private AsyncOperation async;
	private string levelName;
	
	public AudioClip buttonClick;
	
	
	/// <summary>
	/// Guards carSelection so repeated taps start only one load.
	/// </summary>
	private bool loading;
	
	private Vector3 temp;
	
	public Text scoreText;
	
	/// <summary>
	/// True while the cash store panel is open; makes Escape close the store instead of toggling
	/// the quit dialog.
	/// </summary>
	bool cashStore;
	
	// Use this for initialization
	void Start () {
		
		// GetInt returns 0 when no cashEarned key exists, so a new player sees "$0".
		scoreText.text= "$"+	PlayerPrefs.GetInt("cashEarned");
		
		// Restores normal time so animations and WaitForSeconds run even if timeScale was 0 when
		// this scene loaded.
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		slidercounter = 0;
		settingcounter=0;
		socialMediaCounter=0;
		
		isMenu=true;
		isShop=false;
		isQuit=false;
		loading=false;
		levelName="CarSelection";
		
		// First launch leaves both keys empty, so tilt steering becomes the default; if either key
		// is set, nothing changes.
		if( PlayerPrefs.GetString ("tiltControl") == string.Empty && PlayerPrefs.GetString ("tapControl") == string.Empty)
		{
			PlayerPrefs.SetString ("tiltControl", "True");
			PlayerPrefs.SetString ("tapControl", "False");
			PlayerPrefs.Save();
		}
		
		
		// Any value other than "False", including a missing key, counts as sound on and is written
		// back as "True".
		if( PlayerPrefs.GetString("SoundOn") == "False")
       {
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
			soundOffbtn.SetActive(true);
			soundOnbtn.SetActive(false);
			
		}
		else
		{
		PlayerPrefs.SetString("SoundOn", "True");
			PlayerPrefs.Save();
			soundOnbtn.SetActive(true);
			soundOffbtn.SetActive(false);
			AudioListener.volume = 1;
        
		}
		// Same normalisation for music; the next block sets the buttons and playback from the
		// saved value.
		if( PlayerPrefs.GetString("MusicOn") == "False")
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
		if( PlayerPrefs.GetString("MusicOn")=="True")
       {
			musicOnbtn.SetActive(true);
			musicOffbtn.SetActive(false);
			// audio is this object's AudioSource, used both for the background music and for click
			// one-shots.
			audio.Play();
        }
		else if( PlayerPrefs.GetString("MusicOn")=="False")
       {
			musicOffbtn.SetActive(true);
			musicOnbtn.SetActive(false);
			audio.Stop();
		}
	}
	
	/// <summary>
	/// Called from a button; the cashStore flag it sets redirects Escape in Update.
	/// </summary>
	public void cashStoreFtn()
	{
		cashStorePanel.SetActive(true);
		cashStore=true;
	}
	
	public void closeCashStoreFtn()
	{
		cashStorePanel.SetActive(false);
		cashStore=false;
	}
	
	
	
	// Update is called once per frame
	void Update () 
	{
		
		// Refreshed every frame so cash changes made while the menu is open appear.
		scoreText.text= "$"+	PlayerPrefs.GetInt("cashEarned");
		
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if(!cashStore)
			{
				// One Escape press opens the quit dialog and the next closes it.
				isQuit =!isQuit;
			}
			else
			{
				closeCashStoreFtn();
			}
			// Social icons are reset on every Escape press, whichever branch ran.
			hidemedia();
		}
		if(async != null)
		{
		progressbar.fillAmount =async.progress;
		// Example: progress 0.456 gives 45.6, rounded to 46 and shown as "46%".
		progress.text = Mathf.RoundToInt(async.progress*100) +"%";
		
		}
		// Panels follow isQuit every frame, so handlers only need to change the flag.
		if(isQuit)
		{
			quitPanel.SetActive(true);
			menuPanel.SetActive(false);
		}
		else
		{
			quitPanel.SetActive(false);
			menuPanel.SetActive(true);
		}
	}
	
	
	
	public void MoveSlider()
	{
		// Stops any running icon sequence first so it cannot move an icon after the reset below.
		StopCoroutine("playAnims");
		StopCoroutine("playhideAnims");
		foreach(Transform t in socialMediaParent)
		{
			t.animation.Stop();
			temp = t.transform.position;
			// Moves every social icon to the same fixed world height, the same reset hidemedia
			// does.
			temp.y = -404.7808f;
			t.transform.position = temp;
		}
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			// A volume scale of 2 plays the click at twice the clip's volume relative to the
			// source.
			audio.PlayOneShot(buttonClick,2);
		}
		
		if(slidercounter == 0)
		{
			menuslider.animation.Play("sliderfwdAnim",PlayMode.StopAll);
			slidercounter ++;
		}
		else
		{
			// Closing the slider also puts the settings slider back and clears both sub-menu
			// counters, so each opens fresh next time.
			menuslider.animation.Play("sliderbwdAnim",PlayMode.StopAll);
			slidercounter = 0;
			settingSlider.transform.position=new Vector3(180,-118,-48);
			settingcounter=0;
			socialMediaCounter=0;
		}
		
	}
	
	public void setting()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		if(settingcounter == 0)
		{
			settingSlider.animation.Play("settingbtnup",PlayMode.StopAll);
			settingcounter ++;
		}
		else
		{
			settingSlider.animation.Play("settingbtndown",PlayMode.StopAll);
			settingcounter = 0;
		}
	}
	
	public void socialMedia()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		// First tap fans the icons out, second folds them; each branch stops the other coroutine
		// so only one sequence runs.
		if(socialMediaCounter == 0)
		{
			StopCoroutine("playhideAnims");
			StartCoroutine("playAnims");
			socialMediaCounter ++;
		}
		else
		{
			StopCoroutine("playAnims");
			StartCoroutine("playhideAnims");
			socialMediaCounter = 0;
		}
	}
	
	/// <summary>
	/// Starts each icon's animation in turn with short pauses; the parent needs at least four
	/// children, each with an Animation holding the named clip.
	/// </summary>
	IEnumerator playAnims()
	{
		socialMediaParent.transform.GetChild(0).animation.Play("socialmedia1",PlayMode.StopAll);
		yield return new WaitForSeconds(0.45f);
		socialMediaParent.transform.GetChild(1).animation.Play("socialmedia3",PlayMode.StopAll);
		
		yield return new WaitForSeconds(0.45f);
		socialMediaParent.transform.GetChild(2).animation.Play("socialmedia2",PlayMode.StopAll);
		
		yield return new WaitForSeconds(0.49f);
		socialMediaParent.transform.GetChild(3).animation.Play("socialmedia4",PlayMode.StopAll);
		
	}
	
	/// <summary>
	/// Reverses the reveal from child 3 down to child 0 with shorter gaps; the final wait only
	/// delays the coroutine's end.
	/// </summary>
	IEnumerator playhideAnims()
	{
		socialMediaParent.transform.GetChild(3).gameObject.animation.Play("socialmedia4b",PlayMode.StopAll);
		yield return new WaitForSeconds(0.15f);
		socialMediaParent.transform.GetChild(2).gameObject.animation.Play("socialmedia2b",PlayMode.StopAll);
		
		yield return new WaitForSeconds(0.2f);
		socialMediaParent.transform.GetChild(1).gameObject.animation.Play("socialmedia3b",PlayMode.StopAll);
		
		yield return new WaitForSeconds(0.25f);
		socialMediaParent.transform.GetChild(0).gameObject.animation.Play("socialmedia1b",PlayMode.StopAll);
		
		
		yield return new WaitForSeconds(0.2f);
	}
	
	
	/// <summary>
	/// Each link button plays the click when sound is on, then opens its page with
	/// Application.OpenURL.
	/// </summary>
	public void facebook()
	{
		
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		Application.OpenURL ("https://www.facebook.com/ExampleGames-100000000000001/");
	}
	public void googleplus()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		Application.OpenURL ("https://plus.google.com/100000000000000000001");
	}
	public void twitter()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		Application.OpenURL ("https://twitter.com/ExampleGames");
	}
	public void youtube()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		Application.OpenURL ("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID");
	}
	public void moreGames()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		Application.OpenURL ("https://itunes.apple.com/us/developer/example-games/id100000001");
	}
	
	public void Share()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
	}
	
	public void musicOn()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
       // Acts only when music is off, so repeated taps neither restart playback nor rewrite the
       // preference.
       if( PlayerPrefs.GetString("MusicOn")=="False")
       {
			musicOnbtn.SetActive(true);
			musicOffbtn.SetActive(false);
			audio.Play();
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
        }
	}
	
	public void musicOff()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		if( PlayerPrefs.GetString("MusicOn")=="True")
		{
			musicOffbtn.SetActive(true);
			musicOnbtn.SetActive(false);
			audio.Stop();
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
		}
	}
	
	public void soundOn()
	{
        
		// The click plays after the preference becomes "True", so turning sound on is audible.
		if(PlayerPrefs.GetString("SoundOn")=="False")
		{
			soundOnbtn.SetActive(true);
			soundOffbtn.SetActive(false);
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();
			
			if(PlayerPrefs.GetString("SoundOn")=="True")
			{
				audio.PlayOneShot(buttonClick,2);
			}
		}
	}
	
	public void soundOff()
	{
		// Unlike the other handlers, this one plays no click.
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			soundOffbtn.SetActive(true);
			soundOnbtn.SetActive(false);
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
		}
	}
	
	public void tapControl()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		
		// Writes both keys together so exactly one steering mode reads "True".
		PlayerPrefs.SetString("tapControl", "True");
		PlayerPrefs.SetString("tiltControl", "False");
		PlayerPrefs.Save();
	}
	
	
	public void tiltControl()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		
		PlayerPrefs.SetString("tiltControl", "True");
		PlayerPrefs.SetString("tapControl", "False");
		PlayerPrefs.Save();
	}
	
	
	public void carSelection()
	{
		hidemedia();
		// loading stays true after the first call, so later taps only hide the media.
		if(!loading)
		{
			loading=true;
			if(PlayerPrefs.GetString("SoundOn")=="True")
			{
				audio.PlayOneShot(buttonClick,2);
			}
			
			progress_bar.SetActive(true);
			// Hands the scene name to the async loader; the scene switches when loading completes.
			async = Application.LoadLevelAsync (levelName);
			LoadALevel(levelName);
		}
	}
	
	
	IEnumerator LoadALevel(string levelName){
		async = Application.LoadLevelAsync (levelName);
		yield return async;
	}
	
	public void yesquit()
	{
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
		// Application.Quit has no effect in the editor.
		Application.Quit ();
	}
	
	public void noquit()
	{
		// Clearing the flag is enough; Update swaps the panels back on the next frame.
		isQuit =false;
		if(PlayerPrefs.GetString("SoundOn")=="True")
		{
			audio.PlayOneShot(buttonClick,2);
		}
	}
	
	public void hidemedia()
	{
		// Reset so the next socialMedia tap fans the icons out again.
		socialMediaCounter =0;
		StopCoroutine("playAnims");
		StopCoroutine("playhideAnims");
		foreach(Transform t in socialMediaParent)
		{
			t.animation.Stop();
			temp = t.transform.position;
			temp.y = -404.7808f;
			t.transform.position = temp;
		}
	}
}
