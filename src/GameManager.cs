using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using Opsive.ThirdPersonController.Wrappers;

/// <summary>
/// Runs one level scene: it picks the level from the saved "Level" pref, counts down the timer,
/// checks that level's goal and opens the complete, fail or pause dialogue. Other scripts set the
/// static fields, and this class reads them each frame.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject BloodSplatterImg;
    /// <summary>
    /// Static so other scripts can lower it. Statics keep their value across scene loads, so Awake
    /// resets it to 100.
    /// </summary>
    public static float PlayerHealth = 100f;
    public static float PlayerHealthHurdles = 100f;
    public Image healthFg;
    public Text gameOverTxt;

    public GameObject fpsPlayer;

    public Text target;
    public Text TimerTxt;
    public int LevelToLoad;
    AudioSource aud;

    public static bool timeOver;

    public static bool levelCleared;


    public GameObject PauseDialogue;
    public GameObject GameOverDialogue;
    public GameObject MissionCompDialogue;
    public GameObject MLCSDialogue;
    public GameObject Controls;
    public float timeLevel;
    public GameObject[] Levels;
    public GameObject[] PlayerPos;
    public float[] timers;//timers


    float timerPercent;

	                                          

    public GameObject instructionsPanels; //instructions panels for 1-9 levels
	

	bool LevelComplete;
	bool gameOver;
	bool pauseB;
    bool startGame;

    int levelNo;//level number


    /// <summary>
    /// Set by the on-screen buttons. Crouch toggles on each press; of the others, only action is
    /// cleared here, on release.
    /// </summary>
    public static bool roll, jump, action, actionFalse, crouch; //buttions boolean


    
    public void rollBtnFunction()//roll buttion down
    {
        roll = true;
    }
    public void jumpBtnFunction() //jump button
    {
        jump = true;
    }
    public void actionBtnFunction() // action button down
    {
        action = true;
    }
    public void actionBtnFunctionUp() // action button up
    {
        action = false; //action false action false to remove solid reload state
        actionFalse = false;
    }
    public void  crouchBtnFunction() // crouch button
    {
        crouch = !crouch;
    }

    public GameObject SwimInfo; //hint text  ui at swimming

    void swimInfoOver() //hint text over
    {
        SwimInfo.SetActive(false);
    }

    void Awake() //awake method
    {
        MainMenuManager.next = false;

        // "Level" is 1-based. Every lookup below uses levelNo - 1, so it must stay between 1 and
        // the number of timers, Levels and instruction panel children.
        levelNo =  PlayerPrefs.GetInt("Level", 1); // 1 first level

        startGame = false;

        AdsManager.Instance.hideBanner(); //banner add  
          coins = 0;//coins/rupies at nineth level
    
       // The children of instructionsPanels must be in level order.
       instructionsPanels.transform.GetChild(levelNo-1).gameObject.SetActive(true); //instruction panel of that level on


       // Only level 1 keeps fpsPlayer active.
       if (levelNo != 1) //if level is not first then player is not the fpc type but a trird person character
             fpsPlayer.SetActive(false);

        // timers holds seconds per level in level order. For example, timers[2] = 90 gives level 3
        // a 01:30 countdown.
        timeLevel = timers[levelNo - 1];

    
        Levels[levelNo - 1].SetActive(true); // level set active according the level number

        if (levelNo == 10) // swimming level active the hint text on
        {
            SwimInfo.SetActive(true);
            // Invoke runs on scaled time, so the 4 s wait stops while timeScale is 0.
            Invoke("swimInfoOver", 4f);
        }

                //....all variables initialization
       timeOver = false;
      // These statics would carry over from the last level or a restart, so they must be reset
      // before play.
      targetHitted = 0;
      golianKhatm = false;
	  
	  levelCleared=false;
	  
      PlayerHealthHurdles = 100f;
	  PlayerHealth = 100f;
      



        MainMenuManager.showAdDelayBool = true;
        // Time.timeScale is global and stays 0 after a dialogue in the previous scene.
        Time.timeScale = 1;

		
		aud = GetComponent<AudioSource>();
		       
		        // This only unmutes. With sound off, the volume stays as the menu set it.
		        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            AudioListener.volume = 1;
        }
		
		
		gameOver=false;
		pauseB=false;
        bloodSplatter = false;
    }

    public void Ok()//ok button of instruction pannal
    {
        // The 1.1 s delay lets the "out" animation play before the panel hides and the timer
        // starts.
        Invoke("setFalse", 1.1f); 
        instructionsPanels.transform.GetChild(levelNo - 1).transform.GetChild(0).GetComponent<Animator>().Play("out"); //out animation of  instruction panal
    }

    void setFalse() //to close instruction panel
    {
        startGame = true;
        instructionsPanels.transform.GetChild(levelNo - 1).gameObject.SetActive(false);
    }

    void Update() //update
    {
        if (Input.GetKeyDown(KeyCode.J)) // jump button on in editor to test
        {
            jumpBtnFunction();
        }

        if (Input.GetKeyDown(KeyCode.A)) //Action button on in editor to test
        {
            actionBtnFunction();
        }
        else if (Input.GetKeyUp(KeyCode.A))
        {
            actionBtnFunctionUp();
        }

        if (bloodSplatter) //blood splatter  in damage state
        {
            // Changing the state only on a change avoids a SetActive call every frame.
            if (!BloodSplatterImg.activeSelf)
                BloodSplatterImg.SetActive(true);
        }
        else if (BloodSplatterImg.activeSelf)
            BloodSplatterImg.SetActive(false);


        // Health runs 0–100, so 35 health fills the bar to 0.35.
        healthFg.fillAmount = PlayerHealth / 100;


                 //for level 1 if not killed enough targets or time over
        if (levelNo == 1)
        {
            // Each outcome sets its flag at once and opens its dialogue after 0.5 s. The flag
            // stops the same Invoke being queued again on the next frames.
            if (golianKhatm && !gameOver) // if not enough targets killed but ammo ended
            {
                gameOverTxt.text = "OUT OF AMMO";
                Invoke("LevelFailM", 0.50f);
                gameOver = true;
            }
            // The level 1 goal is exactly 10 hits.
            if (targetHitted == 10 && !LevelComplete) //if 10 targets killed
            {
                Invoke("LevelCompleteM", 0.50f);
                LevelComplete = true;
            }
        }


       else  if (levelNo == 10) // if swimming level  level complete for ther time collect ten rupies
        {
            // The level 10 goal is 10 coins, and the timer still runs.
            if (coins == 10 && !LevelComplete)
            {
                Invoke("LevelCompleteM", 0.50f);
                LevelComplete = true;
            }
        }
        else if (levelCleared && !LevelComplete) //hitted cup tapped sticked attacheted reaching etentitties (creep avoiding )
        {
			// On every other level, completion waits for some other script to set levelCleared.
			Invoke("LevelCompleteM",0.50f);
			LevelComplete=true;
        }
		// This check runs on every level, apart from the goal checks.
		if(!gameOver && PlayerHealth<=0)//damaged more than 100% health
		{
            gameOverTxt.text = "INJURED";
            gameOver=true;
			Invoke("GameOverFunc",1.5f);
		}

		if(Input.GetKeyDown(KeyCode.Escape)&&!gameOver&&!LevelComplete)//escape button for mobiles
		{
			PauseFunc();
		}

        target.text = targetHitted + " / 10"; //ui text

        if (!LevelComplete && startGame) //timer decrease
        {
            // The countdown stops once LevelComplete is set, including by a time out.
            timeLevel -= Time.deltaTime;

            // For example, timeLevel 125.7 gives minutes 2 and seconds 5, shown as "02:05".
            int minutes = Mathf.FloorToInt(timeLevel / 60f);

            int seconds = Mathf.FloorToInt(timeLevel - minutes * 60);
            if (timeLevel <= 0) //time over
            {
                timeOver = true;
                // Setting LevelComplete stops a goal check from also opening the complete
                // dialogue. The return keeps a negative time off the label.
                LevelComplete = true;
                gameOverTxt.text = "TIME OVER";
                Invoke("LevelFailM", 0.50f);
                return;
            }
            string niceTime = string.Format("{0:00}:{1:00}", minutes, seconds); //timer text formating

            TimerTxt.text = niceTime;

        }
    }

    void LevelCompleteM() // level complete dialogue
    {
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            // This only mutes when the sound pref is on. With it off, the volume is already 0.
            AudioListener.volume = 0;
        }
        // timeScale 0 freezes play and pending scaled Invokes until resume or a scene load.
        Time.timeScale = 0;
        // Level 10 is the last level and gets its own dialogue.
        if (levelNo > 9) //for level 10 diferent dialogue
        {
            MLCSDialogue.SetActive(true);
        }
        else
        {
            MissionCompDialogue.SetActive(true);
        }



                    //level unlocking


        if(levelNo==  PlayerPrefs.GetInt("LevelComp", 1)) //level ypu are on that level is unlocking for next
        {
            // Unlocks only when the highest unlocked level is finished. Finishing level 3 with
            // LevelComp 3 stores 4; replaying level 2 changes nothing.
            PlayerPrefs.SetInt("LevelComp", PlayerPrefs.GetInt("LevelComp", 1) + 1);
            PlayerPrefs.Save();
        }

        AdsManager.Instance.Levelcomplete();
        AdsManager.Instance.showBanner();
    }

    void LevelFailM() //level failed dialogue
	{
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            AudioListener.volume = 0;
        }
        GameOverDialogue.SetActive(true);
        Time.timeScale = 0;

        AdsManager.Instance.levelfailed();
        AdsManager.Instance.showBanner();
    }


    public void Next()//load next level
    {
        // Moves on to the next level, then loads scene 0. next makes the menu open the levels
        // panel directly.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level", 1) + 1);
        PlayerPrefs.Save();
        
        Application.LoadLevel(0);
        MainMenuManager.next = true;
       
    }

    public void PauseFunc() // pause button in game
    {
        // Calling this while paused resumes instead.
        if (!pauseB)
        {
            PauseDialogue.SetActive(true);
            Time.timeScale = 0;
            pauseB = true;
            if (PlayerPrefs.GetInt("sound", 1) == 1)
            {
                AudioListener.volume = 0;
            }
            AdsManager.Instance.Levelpaused();
            AdsManager.Instance.showBanner();
        }
        else
		{
			ResumeFunc();
		}
	}

	void GameOverFunc()//on dammage fails level
	{
        // Unlike LevelFailM, this does not mute.
        GameOverDialogue.SetActive(true);
        Time.timeScale = 0;
        AdsManager.Instance.levelfailed();
        AdsManager.Instance.showBanner();
    }

    public void RestartFunc() //restarts level
	{
		// Reloading runs Awake again, which resets the statics.
		Application.LoadLevel(Application.loadedLevel);
	}

    public void MainMenuFunc() //on main menu button in dialogue 
    {
		Application.LoadLevel(0);
	}

	public void ResumeFunc() //resume button and or on cross sign
	{
        AdsManager.Instance.hideBanner();
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            AudioListener.volume = 1;
        }

		PauseDialogue.SetActive(false);
		pauseB=false;
	}



    public static bool golianKhatm; //golian khatm mean ammo over
    public static int coins;  //rupies
    public static int targetHitted; // targets hitted


    public static bool bloodSplatter; //bloodsplatter on damage
}
