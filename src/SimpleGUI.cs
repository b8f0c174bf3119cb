/*
 * Runs the race scene's HUD and flow: it picks the player's car and camera from saved choices,
 * plays a start-light countdown, and then each frame ranks the player against five rivals, handles
 * boost taps and drives the speed needle. Saved PlayerPrefs values (Mission, cashEarned, SoundOn,
 * MusicOn, car choice) link it to other scenes. Race end arrives through levelDialogue, which
 * checks the place against the mission's limit and goes to CashEffect or LevelFail, while OnGUI
 * triggers GameOver on mission 5. Pause, resume and end states all switch the same panels and set
 * CarMain.stopControls.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using System;

public class SimpleGUI : MonoBehaviour {
    public Transform bgMusic;
    /// <summary>
    /// Rival checkpoint sources used for ranking; Update reads indexes 0 to 2 of this array and 0
    /// to 1 of allCars2.
    /// </summary>
    public AI_Script1[] allCars;
    public AI_Script[] allCars2;
    /// <summary>
    /// Rival bodies used to tell who is ahead when checkpoints tie; Update pairs allCars[0],
    /// allCars[1], allCars[2], allCars2[0] and allCars2[1] with carObjects indexes 0, 3, 4, 1 and 2
    /// in that order.
    /// </summary>
    public GameObject[] carObjects;
    public GUIStyle m_Style = new GUIStyle();
    public GUIStyle boost_Style = new GUIStyle();
    public GUIStyle wrongway_Style = new GUIStyle();
    private GameObject player;
    public GameObject control1, control2, control3;
    public GameObject mainCamorange, mainCamblue, mainCamyellow;
    public GameObject MapCamera;
    private frictionEffect playerScript;
    private int position;
    private Rect boostRect;
    public Material whiteColor_Player;

    /// <summary>
    /// The place fixed at race end; the reward code in CashEffect and LevelFail reads it, not the
    /// live position.
    /// </summary>
    public static int playerPosition;
    public GameObject player_bodyColorWhite;
    string playerdirection = string.Empty;
    Color currentBlendColor, orangeColor, greyColor;
    Texture2D blendTexture;
    public static int waypointtrig = 0;

    public Transform[] waypoints;
    public GameObject gamePlayPanel;
    public GameObject pausePanel;
    public GameObject levelClearPanel;
    public GameObject levelFailPanel;
    public GameObject lapComplete, gamestats;

    bool gamestart;
    bool levelCleared;
    bool levelFailed;
    int levelno;
    /// <summary>
    /// once makes levelDialogue act only one time; showOnce limits GameOver to one interstitial ad
    /// even though OnGUI can call it many times.
    /// </summary>
    bool once, showOnce = true;
    CarControl carcontrol_Script;
    public static int cash;
    public GameObject trafficLights;
    public GameObject healthBarfg, healthBarbg;
    public GameObject cashEffect;
    public GameObject needleSprite;
    public GameObject[] redLights;
    public GameObject[] OpponentCars;
    public GameObject[] OpponentCars2;
    public Sprite greenLight;
    public AI_Script[] AIScript;
    public AI_Script1[] AIScript1;
    public static bool raceFinished;
    public Text playerpos, distance, playerposStat, distanceStat, NitroStat, CashStat;
    private GameObject carAudio;
    private CameraControl camcontrol;
    public bool isPause;
    private float carSpeed;
    private int InitialAngle;
    private CamSmoothFollow camfollow;
    private CarMain carmain_Script;
    public GameObject playerposText;
    private shakerJS shakeCam;
    private bool bundlePurchased;
    private int totalnum = 6;




    /// <summary>
    /// Sets the car, camera and control set before Start runs, using the saved colour choice, and
    /// reads the mission number that decides level rules.
    /// </summary>
    void Awake() {
        // Only the exact string "true" counts as purchased.
        if (PlayerPrefs.GetString("bundlePurchased").Equals("true")) {
            bundlePurchased = true;
        } else {
            bundlePurchased = false;
        }
        Time.timeScale = 1;
        once = false;
        levelno = PlayerPrefs.GetInt("Mission");
        print(levelno);

        // These checks form an else-if chain, so only the first saved colour equal to "True" turns
        // on its camera and controls; if none match, nothing is switched here.
        if (PlayerPrefs.GetString("orangeCarControl") == "True") {
            mainCamorange.SetActive(true); mainCamblue.SetActive(false); mainCamyellow.SetActive(false);
            control1.SetActive(true); control2.SetActive(false); control3.SetActive(false);
        }
        else if (PlayerPrefs.GetString("blueCarControl") == "True") {
            control2.SetActive(true); control1.SetActive(false); control3.SetActive(false);
            mainCamorange.SetActive(false); mainCamyellow.SetActive(false); mainCamblue.SetActive(true);
        }
        else if (PlayerPrefs.GetString("yellowCarControl") == "True") {
            control3.SetActive(true); mainCamyellow.SetActive(true); control1.SetActive(false); control2.SetActive(false);
            mainCamorange.SetActive(false); mainCamblue.SetActive(false);
        }
        // Checked apart from the chain above, so a white choice overrides it: it puts on the white
        // material and reuses the orange camera and control1.
        if (PlayerPrefs.GetString("whiteCarControl") == "True") {
            player_bodyColorWhite.renderer.material = whiteColor_Player;
            control1.SetActive(true); mainCamorange.SetActive(true); mainCamblue.SetActive(false);
            mainCamyellow.SetActive(false); control2.SetActive(false); control3.SetActive(false);
        }
        showOnce = true;
    }

    /// <summary>
    /// Finds the player by tag, caches its components, sizes fonts and the boost area from screen
    /// width, and starts the light countdown.
    /// </summary>
    void Start() {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        waypointtrig = 0;
        InitialAngle = 150;
        player = GameObject.FindGameObjectWithTag("playerControl");
        orangeColor = new Color(0.88f, 0.51f, 0.05f, 0.3f);
        greyColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        blendTexture = new Texture2D(1, 1);
        playerScript = player.GetComponent<frictionEffect>();
        // Fonts scale with width, for example a 1920-pixel screen gives 38 and 76 points.
        m_Style.fontSize = (int)(Screen.width * 0.02f);
        wrongway_Style.fontSize = (int)(Screen.width * 0.04f);
        // Height uses Screen.width as well, so the boost area keeps a fixed shape; on 1920 wide it
        // is 192 by 172 pixels starting at x 1632.
        boostRect = new Rect(Screen.width * 0.85f, Screen.height * 0.01f, Screen.width * 0.1f, Screen.width * 0.09f);
        gamestart = levelCleared = levelFailed = false;
        raceFinished = false;
        isPause = false;
        trafficLights.SetActive(true);
        // Starts the countdown chain onLights1 to onLights4, then StartRace, which runs about 2.64
        // seconds after Start (0.99 + 0.5 + 0.5 + 0.15 + 0.5).
        Invoke("onLights1", 0.99f);
        carAudio = player.transform.FindChild("Audio").gameObject;
        carcontrol_Script = player.GetComponent<CarControl>();
        camcontrol = Camera.main.GetComponent<CameraControl>();
        camfollow = MapCamera.GetComponent<CamSmoothFollow>();
        carmain_Script = GameObject.Find("Main").GetComponent<CarMain>();
        shakeCam = Camera.main.GetComponent<shakerJS>();
        cash = PlayerPrefs.GetInt("cashEarned");

        // Any saved value other than "False", including a missing key that reads as empty, is
        // stored as "True" and turns the volume up.
        if (PlayerPrefs.GetString("SoundOn") == "False") {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
            AudioListener.volume = 1f;
        }
        // Parents this object to the main camera so it moves with that camera.
        this.gameObject.transform.parent = Camera.main.transform;
    }


    /// <summary>
    /// Every frame: Escape pauses, then the live place is worked out, boost input is read, and the
    /// distance, place and speed needle are updated.
    /// </summary>
    void Update() {
        // Escape flips isPause even once the race has ended, but pause and resume run only while
        // the race is still going.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            isPause = !isPause;
            if (isPause && !levelCleared && !levelFailed && !playerScript.lapFinished) {
                pause();
            }
            else {
                if (!levelCleared && !levelFailed && !playerScript.lapFinished)
                    resume();
            }
        }


        // After the lap ends, the last place worked out is copied to playerPosition and the rest
        // of the frame is skipped, so the place no longer changes.
        if (playerScript.lapFinished) {
            playerPosition = position;
            return;
        }
        // While either AI class's static triggercrossed is set, the place and HUD keep their last
        // values.
        if (AI_Script.triggercrossed || AI_Script1.triggercrossed) {
            return;
        }

        // The place starts at 1 and rises by one for each rival ahead, so it ranges from 1 to 6.
        position = 1;
        // A rival on a higher checkpoint is ahead; for example, the player at checkpoint 7 and the
        // rival at 8 adds one.
        if (playerScript.checkPoint != allCars[0].checkPoint) {
            if (playerScript.checkPoint < allCars[0].checkPoint) {
                position++;
            }
        }
        else if (playerScript.checkPoint == allCars[0].checkPoint) {
            // On the same checkpoint, the player's position is turned into the rival's local
            // space; a negative z means the player is behind that rival's facing, so the rival
            // counts as ahead.
            Vector3 heading = carObjects[0].transform.InverseTransformPoint(player.transform.position);
            if (heading.z < 0) {
                position++;
            }

        }


        // Same test for the second rival, whose body is carObjects[3].
        if (playerScript.checkPoint != allCars[1].checkPoint) {
            if (playerScript.checkPoint < allCars[1].checkPoint) {
                position++;
            }
        }
        else if (playerScript.checkPoint == allCars[1].checkPoint) {
            Vector3 heading = carObjects[3].transform.InverseTransformPoint(player.transform.position);
            if (heading.z < 0) {
                position++;
            }
        }

        if (playerScript.checkPoint != allCars[2].checkPoint) {
            if (playerScript.checkPoint < allCars[2].checkPoint) {
                position++;
            }
        }
        else if (playerScript.checkPoint == allCars[2].checkPoint) {
            Vector3 heading = carObjects[4].transform.InverseTransformPoint(player.transform.position);
            if (heading.z < 0) {
                position++;
            }
        }

        if (playerScript.checkPoint != allCars2[0].checkPoint) {
            if (playerScript.checkPoint < allCars2[0].checkPoint) {
                position++;
            }
        }
        else if (playerScript.checkPoint == allCars2[0].checkPoint) {
            Vector3 heading = carObjects[1].transform.InverseTransformPoint(player.transform.position);
            if (heading.z < 0) {
                position++;
            }
        }
        if (playerScript.checkPoint != allCars2[1].checkPoint) {
            if (playerScript.checkPoint < allCars2[1].checkPoint) {
                position++;
            }
        }
        else if (playerScript.checkPoint == allCars2[1].checkPoint) {
            Vector3 heading = carObjects[2].transform.InverseTransformPoint(player.transform.position);
            if (heading.z < 0) {
                position++;
            }
        }


        // In the Windows editor a right mouse click stands in for the boost tap, and the pause and
        // end checks used for touch are not applied.
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            if (Input.GetMouseButtonDown(1)) {
                if (!CarControl.groundhit) {
                    // switchCounter runs 0, 1, 2, 3 and then wraps back to 0; boost is only
                    // allowed while CarControl.groundhit is false.
                    CarControl.switchCounter++;
                    if (CarControl.switchCounter > 3) {
                        CarControl.switchCounter = 0;
                    }
                    CarControl.carBoost = true;

                }
            }
        }
        else {
            // On devices each touch that begins inside boostRect counts; touch positions are in
            // screen pixels.
            if (!isPause && !levelFailed && !levelCleared && !playerScript.lapFinished) {
                for (int i = 0; i < Input.touchCount; i++) {
                    Touch t = Input.GetTouch(i);
                    if (boostRect.Contains(t.position)) {
                        if (Input.GetTouch(i).phase == TouchPhase.Began) {
                            if (!CarControl.groundhit) {
                                CarControl.switchCounter++;
                                if (CarControl.switchCounter > 3) {
                                    CarControl.switchCounter = 0;
                                }
                                CarControl.carBoost = true;
                            }
                        }
                    }
                }
            }
        }

        distance.text = Mathf.Round(carcontrol_Script.distanceTravelled).ToString();
        distance.text += "m";
        playerpos.text = position.ToString();
        // Speed comes from the velocity's forward and sideways parts only, so vertical motion is
        // ignored, and is scaled by 5.75 for the dial.
        carSpeed = new Vector2(Vector3.Dot(player.rigidbody.velocity, player.transform.forward), Vector3.Dot(player.rigidbody.velocity, player.transform.right)).magnitude * 5.75f;
        // The needle turns clockwise from 150 degrees as speed rises; for example, 20 m/s gives a
        // speed of 115 and an angle of 35.
        needleSprite.transform.localRotation = Quaternion.Euler(0, 0, InitialAngle - carSpeed);
    }
    /// <summary>
    /// Tints the whole screen orange while nitro is on and grey when wrecked, and ends mission 5 as
    /// a game over.
    /// </summary>
    void OnGUI() {
        if (CarControl.nitroboost) {
            currentBlendColor = orangeColor;
            GUI.color = currentBlendColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blendTexture);
        }
        if (!CarControl.nitroboost && !playerScript.wreck) {
            GUI.color = Color.white;
        }
        // Drawn after the orange tint, so when both apply the grey layer goes on top.
        if (playerScript.wreck) {
            currentBlendColor = greyColor;
            GUI.color = currentBlendColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blendTexture);
        }

        // Runs on every OnGUI call while these stay true, so GameOver repeats; showOnce keeps its
        // ad to one showing.
        if (carcontrol_Script.currentHealth <= 99f && levelno == 5 && playerScript.lapFinished) {
            print("Game Over");
            GameOver();
        }
    }




    public void switchCameras() {
        shakerJS.ispause = true;
        camcontrol.Next();
    }

    public void ResetButton() {
        carmain_Script.Reset();
    }
    /// <summary>
    /// Freezes time, hides the gameplay HUD and map, shows the pause panel with stats, mutes audio
    /// and stops car controls.
    /// </summary>
    public void pause() {
        AdsManager.Instance.ShowUnityadd();
        // With timeScale at 0, Invoke timers and physics stop, but Update still runs so Escape can
        // resume.
        Time.timeScale = 0;
        isPause = true;
        camfollow.ispause = true;
        shakerJS.ispause = true;
        gamePlayPanel.SetActive(false);
        MapCamera.SetActive(false);
        pausePanel.SetActive(true);
        ShowGameStats();
        AudioListener.volume = 0;
        CarMain.stopControls = true;
    }
    /// <summary>
    /// Undoes pause, then sets music and car audio from the saved settings.
    /// </summary>
    public void resume() {
        Time.timeScale = 1;
        isPause = false;
        camfollow.ispause = false;
        CarMain.stopControls = false;
        MapCamera.SetActive(true);
        gamePlayPanel.SetActive(true);
        pausePanel.SetActive(false);
        shakerJS.ispause = false;
        gamestats.SetActive(false);
        // Music plays only for exactly "True" and stops only for exactly "False"; any other value
        // leaves it as it is.
        if (PlayerPrefs.GetString("MusicOn") == "True") {
            bgMusic.audio.Play();
            AudioListener.volume = 1f;
        }
        if (PlayerPrefs.GetString("MusicOn") == "False") {
            bgMusic.audio.Stop();
        }

        // Same normalising as in Start, so the next check sees either "True" or "False".
        if (PlayerPrefs.GetString("SoundOn") == "False") {
            PlayerPrefs.SetString("SoundOn", "False");
            PlayerPrefs.Save();
        }
        else {
            PlayerPrefs.SetString("SoundOn", "True");
            PlayerPrefs.Save();
            AudioListener.volume = 1;
        }

        if (PlayerPrefs.GetString("SoundOn") == "True") {
            carAudio.SetActive(true);
        }
        else {
            carAudio.SetActive(false);
        }
    }
    /// <summary>
    /// Writes levelno back because levelDialogue may already have moved Mission on after a clear;
    /// reloading then replays the same mission.
    /// </summary>
    public void Restart() {
        PlayerPrefs.SetInt("Mission", levelno);
        PlayerPrefs.Save();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void MainMenu() {
        Application.LoadLevel("Splash");
    }
    /// <summary>
    /// Reloads the same scene; Awake then reads the Mission value that levelDialogue moved on.
    /// </summary>
    public void LoadNextLevel() {
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Countdown steps: each one lights the next red lamp and schedules the next step.
    /// </summary>
    void onLights1() {
        redLights[0].SetActive(true);
        Invoke("onLights2", 0.5f);
    }
    void onLights2() {
        redLights[1].SetActive(true);
        Invoke("onLights3", 0.5f);
    }
    void onLights3() {
        redLights[2].SetActive(true);
        Invoke("onLights4", 0.15f);
    }
    /// <summary>
    /// Swaps all lamps to the green sprite and starts the race half a second later.
    /// </summary>
    void onLights4() {
        for (int i = 0; i < redLights.Length; i++) {
            redLights[i].GetComponent<Image>().sprite = greenLight;
        }
        Invoke("StartRace", 0.5f);
    }
    /// <summary>
    /// Frees the player and rivals to move, turns on their scripts, shows the HUD and raises the
    /// lights.
    /// </summary>
    void StartRace() {
        gamestart = true;
        if (PlayerPrefs.GetString("SoundOn") == "True") {
            carAudio.SetActive(true);
        }
        else {
            carAudio.SetActive(false);
        }
        gamePlayPanel.SetActive(true);
        MapCamera.SetActive(true);
        // Sets the player's constraints to the bitwise complement of FreezeAll.
        player.rigidbody.constraints = ~RigidbodyConstraints.FreezeAll;
        player.GetComponent<CarControl>().enabled = true;
        // AIScript and AIScript1 are read by the index of OpponentCars and OpponentCars2, so each
        // must be at least as long as its car array.
        for (int i = 0; i < OpponentCars.Length; i++) {
            AIScript[i].enabled = true;
            OpponentCars[i].rigidbody.constraints = RigidbodyConstraints.None;
        }
        for (int i = 0; i < OpponentCars2.Length; i++) {
            AIScript1[i].enabled = true;
            OpponentCars2[i].rigidbody.constraints = RigidbodyConstraints.None;
        }
        trafficLights.animation.Play("signallightsUp", PlayMode.StopAll);
        // The health bar only shows from mission 5 on.
        if (levelno >= 5) {
            healthBarfg.SetActive(true);
        }
        CancelInvoke("StartRace");
    }

    /// <summary>
    /// Clear screen: shows the cash effect at the player, pays out by final place, saves the total
    /// and stops controls.
    /// </summary>
    void CashEffect() {
        print(playerPosition);
        gamePlayPanel.SetActive(false);
        MapCamera.SetActive(false);
        cashEffect.transform.position = player.transform.position;
        cashEffect.SetActive(true);
        levelClearPanel.SetActive(true);

        // The reward is 2000 times (6 minus place): 1st gets 10000 and 5th gets 2000, while 6th
        // gets nothing.
        if (playerPosition == 5) {
            cash += 2000;
        }
        else if (playerPosition == 4) {
            cash += 4000;
        }
        else if (playerPosition == 3) {
            cash += 6000;
        }
        else if (playerPosition == 2) {
            cash += 8000;
        }
        else if (playerPosition == 1) {
            cash += 10000;
        }

        // Saving here keeps the running total that Start loads in the next race.
        PlayerPrefs.SetInt("cashEarned", cash);
        PlayerPrefs.Save();
        print(cash);
        ShowGameStats();
        levelCleared = true;
        CarMain.stopControls = true;
        AdsManager.Instance.ShowUnityadd();
    }
    /// <summary>
    /// Fail screen; it pays the same place-based cash as a clear, so only 6th place earns nothing.
    /// </summary>
    public void LevelFail() {
        print("m fail");
        if (playerPosition == 5) {
            cash += 2000;
        }
        else if (playerPosition == 4) {
            cash += 4000;
        }
        else if (playerPosition == 3) {
            cash += 6000;
        }
        else if (playerPosition == 2) {
            cash += 8000;
        }
        else if (playerPosition == 1) {
            cash += 10000;
        }
        PlayerPrefs.SetInt("cashEarned", cash);
        PlayerPrefs.Save();
        levelFailPanel.SetActive(true);
        gamePlayPanel.SetActive(false);
        MapCamera.SetActive(false);
        ShowGameStats();
        levelFailed = true;
        CarMain.stopControls = true;
    }
    /// <summary>
    /// Mission 5 loss: freezes time, mutes audio, shows the fail panel with the live place and
    /// stops controls.
    /// </summary>
    void GameOver() {

        Time.timeScale = 0;
        AudioListener.volume = 0;
        levelFailPanel.SetActive(true);
        gamePlayPanel.SetActive(false);
        MapCamera.SetActive(false);
        playerposText.transform.FindChild("pos").GetComponent<Text>().text = position.ToString();
        playerposText.SetActive(true);
        ShowGameStats();
        levelFailed = true;
        CarMain.stopControls = true;
        if (showOnce) {
            AdsManager.Instance.ShowInterstitial();
            showOnce = false;
        }
    }
    /// <summary>
    /// Copies the HUD texts, the current cash and the static nitro count into the stats panel that
    /// pause and every end screen use.
    /// </summary>
    void ShowGameStats() {
        gamestats.SetActive(true);
        playerposStat.text = playerpos.text;
        CashStat.text = "$" + cash.ToString();
        distanceStat.text = distance.text;
        NitroStat.text = frictionEffect.nitroCount.ToString();
    }



    /// <summary>
    /// Race-end entry point: fixes the final place, shows it, and checks it against the limit for
    /// the saved mission.
    /// </summary>
    public void levelDialogue() {


        // Guarded so repeated calls don't pay twice or move Mission on more than once.
        if (!once) {
            playerPosition = position;
            carAudio.SetActive(false);
            playerposText.transform.FindChild("pos").GetComponent<Text>().text = position.ToString();
            playerposText.SetActive(true);
            print(playerPosition);
            #region level1
            // The place limit tightens by mission, 5, 4, 3 and 2 for missions 1 to 4; a clear
            // moves Mission to the next number and marks that level cleared.
            if (PlayerPrefs.GetInt("Mission") == 1) {
                if (playerPosition <= 5) {
                    CashEffect();
                    PlayerPrefs.SetInt("Mission", 2);
                    PlayerPrefs.Save();
                    PlayerPrefs.SetString("Level1Clear", "True");
                    PlayerPrefs.Save();
                }
                else if (playerPosition > 5) {
                    LevelFail();
                }
            }
            #endregion
            #region level2
            else if (PlayerPrefs.GetInt("Mission") == 2) {
                if (playerPosition <= 4) {
                    CashEffect();
                    PlayerPrefs.SetInt("Mission", 3);
                    PlayerPrefs.Save();
                    PlayerPrefs.SetString("Level2Clear", "True");
                    PlayerPrefs.Save();
                }
                else if (playerPosition > 4) {
                    LevelFail();
                }
            }
            #endregion
            #region level3
            else if (PlayerPrefs.GetInt("Mission") == 3) {
                if (playerPosition <= 3) {
                    CashEffect();
                    PlayerPrefs.SetInt("Mission", 4);
                    PlayerPrefs.Save();
                    PlayerPrefs.SetString("Level3Clear", "True");
                    PlayerPrefs.Save();
                }
                else if (playerPosition > 3) {
                    LevelFail();
                }
            }
            #endregion
            #region level4
            else if (PlayerPrefs.GetInt("Mission") == 4) {
                if (playerPosition <= 2) {
                    CashEffect();
                    PlayerPrefs.SetInt("Mission", 5);
                    PlayerPrefs.Save();
                    PlayerPrefs.SetString("Level4Clear", "True");
                    PlayerPrefs.Save();
                }
                else if (playerPosition > 2) {
                    LevelFail();
                }
            }

            #endregion
            // Set even when Mission is outside 1 to 4, so for those missions later calls do
            // nothing.
            once = true;
        }
    }
}
