using UnityEngine;

/// <summary>
/// The main menu: the sound toggle is saved to the "sound" pref (1 on, 0 off, default on), plus the
/// levels panel, quit prompt and Escape navigation.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
    public GameObject soundOff;
    public GameObject soundOn;
    public AudioClip tick;
    public GameObject LevelsPanel;
	public GameObject MainMenuBtn;
    public GameObject QuitPanel;
    /// <summary>
    /// Static so it survives the load from a level. GameManager.Next sets it, and GameManager.Awake
    /// clears it.
    /// </summary>
    public static bool next=false; //if to open the levels panel directly on return to menu
	bool levels;
    bool quit;
	int i;

    public static bool showAdDelayBool; //banner boolean

    public void Exit() //quit button
    {
        AdsManager.Instance.Levelquit();
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
        quit = true;
        QuitPanel.SetActive(true);
        MainMenuBtn.SetActive(false);
    }

    void ShowAdDelay()
    {
        
       
    }

    // Use this for initialization
    void Start()
    {
        quit = false;
        levels = false;
        // Play hides the banner, so the banner only shows on the plain menu.
        if(next) //if to open the levels panel directly
        {
            Play();
        }
        else
        {
            AdsManager.Instance.showBanner();
        }
		i=0;
        // A level dialogue may have left timeScale at 0.
        Time.timeScale = 1;
        if(showAdDelayBool)
        ShowAdDelay();
        // Applies the saved pref to the icons and the global volume.
        if (PlayerPrefs.GetInt("sound", 1) == 0) //toggle music on/off
        {
            soundOff.SetActive(true);
            soundOn.SetActive(false);
            AudioListener.volume = 0;
        }
        else
        {
            soundOff.SetActive(false);
            soundOn.SetActive(true);
            AudioListener.volume = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape steps back: it closes the levels panel first, then the quit prompt, and otherwise
        // opens the quit prompt.
        if (Input.GetKeyDown(KeyCode.Escape)) //quit on mobile
        {
            GetComponent<AudioSource>().PlayOneShot(tick, 1F);
            if(levels)
			{
				
				LevelsBack();
			}
            else if (quit)
			{
                quit = false;
			  
                No();
			}
            else
            {
                
                Exit();
            }
        }
    }

    public void Play() //play button
    {
        AdsManager.Instance.hideBanner();
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
        levels = true;
		LevelsPanel.SetActive(true);
		MainMenuBtn.SetActive(false);
    }

    public void LevelsBack() //back button in levels panel
    {
        AdsManager.Instance.showBanner();
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
        levels = false;
        LevelsPanel.SetActive(false);
        MainMenuBtn.SetActive(true);
    }

    public void MoreBtnFun() //more apps button 
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void RateBtnFun()//rate this app button
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.trainingschool");
    }
    public void No()//no btn in app quit prompt
    {
        quit = false;
        MainMenuBtn.SetActive(true);
        QuitPanel.SetActive(false);
    }
    
    public void Yes()//yes btn to app quit prompt
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
        Application.Quit();

    }
    /// <summary>
    /// This is the button shown while sound is on, so pressing it turns sound off and saves 0.
    /// </summary>
    public void soundOnM() //sound on btn
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
        soundOff.SetActive(true);
        soundOn.SetActive(false);
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.Save();
        AudioListener.volume = 0;

    }
    /// <summary>
    /// This is the button shown while sound is off. It turns sound on and saves 1.
    /// </summary>
    public void soundOffM() //sound off btn
    {
        GetComponent<AudioSource>().PlayOneShot(tick, 1F);
        soundOff.SetActive(false);
        soundOn.SetActive(true);
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.Save();
        AudioListener.volume = 1;
    }

   
}
