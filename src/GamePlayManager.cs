/*
 * Runs a level's pause, completion and failure flow, reading the current level from the saved
 * "Level" preference each time. Start shows that level's objects and Escape toggles the pause
 * dialogue. The completion and failure handlers set Time.timeScale to 0 and mute audio while a
 * dialogue is shown, and ResumeFunc undoes both.
 */
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;

public class GamePlayManager : MonoBehaviour {
    public int LevelToLoad;
	AudioSource aud;
	
	public GameObject PauseDialogue;
	public GameObject GameOverDialogue;
	public GameObject MissionCompDialogue;
    public GameObject MLCSDialogue;
    public GameObject Controls;
    public float timeLevel;
	public GameObject[] Levels;
	public GameObject[] PlayerPos;
	public float[] timers;
	float timerPercent;

	
	bool LevelComplete;
	bool gameOver;
	bool pauseB;

	// Use this for initialization
	void Start () {
        MainMenuManager.showAdDelayBool = true;
        Time.timeScale = 1;
		aud = GetComponent<AudioSource>();
		       
		        if (PlayerPrefs.GetInt("sound", 1) == 1)
        {
            AudioListener.volume = 1;
        }
		
		
		gameOver=false;
		pauseB=false;
		// The saved level number is 1-based, so level 1 selects index 0 of both arrays, which need
		// an entry for every level.
		Levels[PlayerPrefs.GetInt("Level", 1)-1].SetActive(true);
		PlayerPos[PlayerPrefs.GetInt("Level", 1)-1].SetActive(true);
	}

    void Update()
    {

        if (Input.GetKeyDown(KeyCode.Escape) && !gameOver && !LevelComplete) //escape mobile button
        {
            PauseFunc();
        }
    }

	void LevelCompleteM(){
		// The flag makes repeat calls do nothing, so the dialogue and the unlock below run once
		// per scene load.
		if (! LevelComplete) {
			LevelComplete = true;
            Controls.SetActive(false);
            if (PlayerPrefs.GetInt("sound", 1) == 1)
			{
				AudioListener.volume=0;
			}
			Time.timeScale=0;
			if(PlayerPrefs.GetInt("Level", 1) > 9)
			{
                MLCSDialogue.SetActive(true);
			}
			else{
				MissionCompDialogue.SetActive(true);
			}

			 

			// Unlocks the next level only when playing the highest one unlocked: with Level 3 and
			// LevelComp 3, LevelComp becomes 4, while replaying level 2 leaves it alone.
			if(PlayerPrefs.GetInt("Level", 1) == PlayerPrefs.GetInt("LevelComp", 1))
			{
					PlayerPrefs.SetInt("LevelComp", PlayerPrefs.GetInt("LevelComp", 1) + 1);
                PlayerPrefs.Save();
			}
		}

	}
	
	void LevelFailM()
	{
		if (PlayerPrefs.GetInt("sound", 1) == 1)
			{
				AudioListener.volume=0;
			}
		GameOverDialogue.SetActive(true);
		Time.timeScale=0;	
	}


	public void Next(){
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level", 1) + 1);
        PlayerPrefs.Save();
		Application.LoadLevel(2);
	}

	/// <summary>
	/// Acts as a toggle, so a second call while paused resumes play.
	/// </summary>
	public void PauseFunc(){
		if (! pauseB) {
			PauseDialogue.SetActive(true);
			Time.timeScale = 0;
			pauseB=true;
			if (PlayerPrefs.GetInt("sound", 1) == 1)
			{
				AudioListener.volume=0;
			}
		}
		else
		{
			ResumeFunc();
		}
	}

	void GameOverFunc(){
        GameOverDialogue.SetActive(true);
        Time.timeScale = 0;
    }

    public void RestartFunc(){
		Application.LoadLevel(Application.loadedLevel);
	}

    public void MainMenuFunc()    {
		
		Application.LoadLevel(1);
	}

	public void ResumeFunc(){
		Time.timeScale = 1;
		if (PlayerPrefs.GetInt("sound", 1) == 1)
		{
			AudioListener.volume=1;
		}

		PauseDialogue.SetActive(false);
		pauseB=false;
	}
}
