/*
 * Drives the level selection screen. Each enable refreshes the top bar, the purchase buttons, the
 * lock state of every level button, which story page is visible and the difficulty labels. Map and
 * difficulty choices are written to PlayerPrefsManager. LoadLevel then stores the chosen level for
 * the current map and loads that map's scene asynchronously behind a loading radial.
 * Rewarded-video coins try three ad sources in turn; an AdMob reward comes back as a flag on
 * AdsManager that Update polls. Purchase callbacks store a flag value of 3 and refresh the
 * affected buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelSelect : MonoBehaviour
{
    public GameData gameData;
    // The level selecting screen itself
    private GameObject levelSelectionScreen;
    /// <summary>
    /// Receives this screen as its return target in CharacterSelection.
    /// </summary>
    public GearSelection gearSelection;
    // For Setting Up The Mode At once
    public GameObject modeSelection;    // Page1
    // For Opening The first story
    public GameObject storyOne; // Page2
    // For Opeing The second story
    public GameObject storyTwo; // Page3
    // For Adding all levels of first Story
    [Header("Levels Info")]
    [Space(1)]
    public GameObject[] levelsOfStoryOne;
    // For Adding all levels of Second Story
    public GameObject[] levelsOfStoryTwo;
    // Current Level
    private int levelCounter;
    // Selected Sprite For Level
    public Sprite selectedImg;
    // Deafult Sprite for level
    public Sprite defaultImg;
    [Header("Top Bar")]
    public TopBarScript topBar;
    [Header("Game Difficulty")]
    public GameObject gameDifficultyScreen;
    /// <summary>
    /// These match stored difficulty values 0 to 3 in this order.
    /// </summary>
    public Toggle easyToggle,mediumToggle,HardToggle,ImpossibleToggle;
    /// <summary>
    /// Both labels always receive the same text.
    /// </summary>
    public Text difficultyText_One,difficultyText_Two;
    [Header("Audio")]
    public AudioSource buttonAudioSource;
    public GameObject tutorial;
    [Header("Loading")]
    [Space(2)]
    // loading
    private AsyncOperation ao;
    public GameObject Loading;
    public Image loadingRadial;
    public Text loadingText;
    [Header("In App Menu")]
    [Space(2)]
    public InfoDialoge infoDialoge;
    public GameObject noAdsPanel;
    public GameObject unockAllPanel;
    public GameObject[] noAdButton;
    /// <summary>
    /// Every button in each array is shown or hidden together by CheckForIAPButton.
    /// </summary>
    public GameObject[] unlockAllButton;
    public PurchasingPanel purchaingDia;

    [Header("Scenes Names")]
    [Space(1)]
    public string storySceneName_One = "StoryOne_Levels";
    /// <summary>
    /// Scene loaded by LoadLevel for map 2; the field above serves map 1.
    /// </summary>
    public string storySceneName_Two = "StoryTwo_Levels";
    /// <summary>
    /// CheckLocks runs before InitScreens, so a story page is already up to date when it is shown.
    /// </summary>
    private void OnEnable()
    {
        topBar.Initialization();
        CheckForIAPButton();
        CheckLocks();
        InitScreens();
        InitDifficulty();
        
    }
    private void Start()
    {
        // Start runs after the first OnEnable, so levelSelectionScreen is only set from then on;
        // CharacterSelection depends on it.
        levelSelectionScreen = gameObject;
    }

    void InitScreens()
    {
        // Map 1 or 2 shows its story page. Any other value, such as before a map was ever chosen,
        // shows the mode page instead. The story branches leave modeSelection's state as it was.
        if (PlayerPrefsManager.GetMap() == 1)
        {
            storyOne.SetActive(true);
            storyTwo.SetActive(false);

        }
        else if (PlayerPrefsManager.GetMap() == 2)
        {
            storyOne.SetActive(false);
            storyTwo.SetActive(true);
        }
        else
        {
            modeSelection.SetActive(true);
            storyOne.SetActive(false);
            storyTwo.SetActive(false);
        }
    }
    /// <summary>
    /// Ticks the toggle matching the stored difficulty; a value outside 0 to 3 leaves every toggle
    /// unchanged.
    /// </summary>
    void InitGameDifficulty()
    {
        if (PlayerPrefsManager.GetGameDifficulty()==0)
        {
            easyToggle.isOn = true;
        }
        else if (PlayerPrefsManager.GetGameDifficulty() == 1)
        {
            mediumToggle.isOn = true;
        }
        else if (PlayerPrefsManager.GetGameDifficulty() == 2)
        {
            HardToggle.isOn = true;
        }
        else if (PlayerPrefsManager.GetGameDifficulty() == 3)
        {
            ImpossibleToggle.isOn = true;
        }
    }

    void InitModePage()
    {
        modeSelection.SetActive(true);
        storyOne.SetActive(false);
        storyTwo.SetActive(false);
    }

    void Update()
    {
        // The flag is cleared before rewarding, so a single AdMob reward pays out only once.
        if (AdsManager.instance != null && AdsManager.instance.levelSelectionReward == true)
        {
            AdsManager.instance.levelSelectionReward = false;
            GoogleRewardPlayer();
        }
    }

    // For setting map 
    public void SetMap(int value)
    {
        buttonAudioSource.Play();
        // The value is stored first and then read back to choose the page, so an unknown value
        // leaves both pages as they were.
        PlayerPrefsManager.SetMap(value);
        if (PlayerPrefsManager.GetMap() == 1)
        {
            storyOne.SetActive(true);
            storyTwo.SetActive(false);
        }
        else if (PlayerPrefsManager.GetMap() == 2)
        {
            storyOne.SetActive(false);
            storyTwo.SetActive(true);
        }
        // Closes the difficulty screen whichever map was chosen.
        gameDifficultyScreen.SetActive(false);
    }
    // For Setting Game Difficulty
    public void SetGameDifficulty(int id)
    {
        buttonAudioSource.Play();
        // Any id is stored, but only the four known ids change the labels.
        PlayerPrefsManager.SetGameDifficulty(id);
        if (id == (int)Difficulty.Easy)
        {
            difficultyText_One.text = "Easy Mode";
            difficultyText_Two.text = "Easy Mode";
        }
        else if(id == (int)Difficulty.Medium)
        {
            difficultyText_One.text = "Medium Mode";
            difficultyText_Two.text = "Medium Mode";
        }
        else if(id == (int)Difficulty.Hard)
        {
            difficultyText_One.text = "Hard Mode";
            difficultyText_Two.text = "Hard Mode";
        }
        else if(id == (int)Difficulty.Impossible)
        {
            difficultyText_One.text = "Impossible Mode";
            difficultyText_Two.text = "Impossible Mode";
        }
        // The toggles are locked during the coroutine's 0.3 second delay and unlocked again at its
        // end, so a second pick cannot start another run meanwhile.
        GameToggle(false);
        StartCoroutine(GameDifficulty());
    }

    void InitDifficulty()
    {
        int id = PlayerPrefsManager.GetGameDifficulty();
        if (id == (int)Difficulty.Easy)
        {
            difficultyText_One.text = "Easy Mode";
            difficultyText_Two.text = "Easy Mode";
        }
        else if(id == (int)Difficulty.Medium)
        {
            difficultyText_One.text = "Medium Mode";
            difficultyText_Two.text = "Medium Mode";
        }
        else if(id == (int)Difficulty.Hard)
        {
            difficultyText_One.text = "Hard Mode";
            difficultyText_Two.text = "Hard Mode";
        }
        else if(id == (int)Difficulty.Impossible)
        {
            difficultyText_One.text = "Impossible Mode";
            difficultyText_Two.text = "Impossible Mode";
        }
    }

    IEnumerator GameDifficulty()
    {
        // After the delay the screen returns to the page of the stored map.
        yield return new WaitForSeconds(0.3f);
        if (PlayerPrefsManager.GetMap() == 1)
        {
            storyOne.SetActive(true);
            storyTwo.SetActive(false);
        }
        else if (PlayerPrefsManager.GetMap() == 2)
        {
            storyOne.SetActive(false);
            storyTwo.SetActive(true);
        }
        gameDifficultyScreen.SetActive(false);
        GameToggle(true);
    }
    
    void GameToggle(bool value)
    {
        easyToggle.interactable = value;
        mediumToggle.interactable = value;
        HardToggle.interactable = value;
        ImpossibleToggle.interactable = value;
    }
    public void CheckLocks()
    {
        // The unlocked count is capped at the number of buttons. For example, a stored 12 with 10
        // buttons becomes 10.
        int checkStory_One = PlayerPrefsManager.GetLevelsOfStory_One();
        if (checkStory_One > levelsOfStoryOne.Length)
            checkStory_One = levelsOfStoryOne.Length;
        for (int i = 0; i < levelsOfStoryOne.Length; i++)
        {
            // Level i is open when the count exceeds i. A count of 3 opens indices 0, 1 and 2 and
            // locks the rest.
            if (checkStory_One > i)
            {
                // On open levels the first child is hidden, the button is clickable and its Image
                // is drawn; locked levels get the reverse.
                levelsOfStoryOne[i].transform.GetChild(0).gameObject.SetActive(false);
                levelsOfStoryOne[i].GetComponent<Button>().interactable = true;
                levelsOfStoryOne[i].GetComponent<Image>().enabled = true;
            }
            else
            {
                levelsOfStoryOne[i].transform.GetChild(0).gameObject.SetActive(true);
                levelsOfStoryOne[i].GetComponent<Button>().interactable = false;
                levelsOfStoryOne[i].GetComponent<Image>().enabled = false;
            }
        }
        // Story two follows the same rules with its own count and buttons.
        int checkStory_Two = PlayerPrefsManager.GetLevelsOfStory_Two();
        if (checkStory_Two > levelsOfStoryTwo.Length)
            checkStory_Two = levelsOfStoryTwo.Length;
        for (int i = 0; i < levelsOfStoryTwo.Length; i++)
        {
            if (checkStory_Two > i)
            {
                levelsOfStoryTwo[i].transform.GetChild(0).gameObject.SetActive(false);
                levelsOfStoryTwo[i].GetComponent<Button>().interactable = true;
                levelsOfStoryTwo[i].GetComponent<Image>().enabled = true;
            }
            else
            {
                levelsOfStoryTwo[i].transform.GetChild(0).gameObject.SetActive(true);
                levelsOfStoryTwo[i].GetComponent<Button>().interactable = false;
                levelsOfStoryTwo[i].GetComponent<Image>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Tries a Facebook rewarded video, then a ready Unity ad, then a loaded AdMob video. If none
    /// is available it shows a no-video message. The Facebook and AdMob calls receive 6.
    /// </summary>
    public void GetFreeCoins()
    {
        buttonAudioSource.Play();
        if (AdsManager.instance.IsFacebookRewardedVideoAvailable())
        {
            AdsManager.instance.ShowFacebookRewardedVideo(6);
        }
        else if (Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForLevelSelection();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(6);
        }
        else
        {
             NoLevelSelectReward();
        }        
    }
    /// <summary>
    /// Passes this screen to the gear screen so its back button can reactivate it, then swaps the
    /// two screens.
    /// </summary>
    public void CharacterSelection()
    {
        gearSelection.TakeMyReference(levelSelectionScreen);
        levelSelectionScreen.SetActive(false);
        gearSelection.gameObject.SetActive(true);
    }
    /// <summary>
    /// Pays the same as the AdMob path below: it calls SetCash(50), shows the message and refreshes
    /// the top bar.
    /// </summary>
    public void YesLevelSelectReward()
    {
        PlayerPrefsManager.SetCash(50);
        infoDialoge.ShowInformation("You received coins 50 cash");
        topBar.Initialization();
    }
    void GoogleRewardPlayer()
    {
        PlayerPrefsManager.SetCash(50);
        infoDialoge.ShowInformation("You received coins 50 cash");
        topBar.Initialization();
    }
    public void NoLevelSelectReward()
    {
        infoDialoge.ShowInformation("No video found! Try again later.");
    }
    public void YesNoAdsPurchased()
    {
        PlayerPrefsManager.SetAdsPurchased(3);
        CheckForIAPButton();
        // The no-ads panel is registered so dismissing the message also closes it.
        infoDialoge.ShowInformation("Congratulation! You removed ads", noAdsPanel);
    }
    public void InappFailedButton()
    {
        CheckForIAPButton();
        infoDialoge.ShowInformation("Sorry! In App failed", noAdsPanel);
    }
    /// <summary>
    /// The flag is stored first so that CheckForIAPButton, run after the unlock, hides the
    /// unlock-all buttons.
    /// </summary>
    public void LevelPurchased()
    {
        PlayerPrefsManager.SetUnlockAllLevels(3);
        UnLockAllLevels();
        CheckForIAPButton();
    }
    public void InappFailedButtonUnlockPanal()
    {
        CheckForIAPButton();
        // Registers the unlock-all panel to close when the failure message is dismissed.
        infoDialoge.ShowInformation("Sorry! In App failed", unockAllPanel);
    }
    public void PurchaseLevelsBtn()
    {
        purchaingDia.InitProduct("Store", "Are you want to unlock all the levels in 2.99$ ?", PurchingProduct.WhatProduct.Levels);
    }
    /// <summary>
    /// When GetHaveIAP is not 3, both button groups stay hidden whatever else was bought. Otherwise
    /// each group shows until its own flag reaches 3.
    /// </summary>
    void CheckForIAPButton()
    {
        if (PlayerPrefsManager.GetHaveIAP() == 3)
        {
            if (PlayerPrefsManager.GetAdsPurchased() == 3)
            {
                foreach (GameObject g in noAdButton)
                {
                    g.SetActive(false);                   
                }

            }
            else
            {
                foreach (GameObject g in noAdButton)
                {
                    g.SetActive(true);
                }
            }
            if (PlayerPrefsManager.GetUnlockAllLevels() == 3)
            {
                foreach (GameObject g in unlockAllButton)
                {
                    g.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject g in unlockAllButton)
                {
                    g.SetActive(true);
                }
            }
        }
        else
        {
            foreach (GameObject g in noAdButton)
            {
                g.SetActive(false);
            }

            foreach (GameObject g in unlockAllButton)
            {
                g.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Setting each count to its array length makes CheckLocks open every button.
    /// </summary>
    public void UnLockAllLevels()
    {
        PlayerPrefsManager.SetLevelsOfStory_One(levelsOfStoryOne.Length);
        PlayerPrefsManager.SetLevelsOfStory_Two(levelsOfStoryTwo.Length);
        CheckLocks();
    }
    /// <summary>
    /// A map other than 1 or 2 stores nothing and loads no scene.
    /// </summary>
    public void LoadLevel(int id)
    {
        buttonAudioSource.Play();
        if (PlayerPrefsManager.GetMap() == 1)
        {
            levelCounter = id;
            PlayerPrefsManager.SetCurrentLevelOfStoryOne(levelCounter);
            StartCoroutine(LoadTheLevel(storySceneName_One));
        }
        else if (PlayerPrefsManager.GetMap() == 2)
        {
            levelCounter = id;
            PlayerPrefsManager.SetCurrentLevelOfStoryTwo(levelCounter);
            StartCoroutine(LoadTheLevel(storySceneName_Two));
        }
    }
    /// <summary>
    /// Overload taking a build index; it updates the radial and text the same way as the scene-name
    /// version.
    /// </summary>
    IEnumerator LoadTheLevel(int buildIndex)
    {
        ao = SceneManager.LoadSceneAsync(buildIndex);
        loadingRadial.fillAmount = 0f;
        loadingText.text = string.Empty;
        Loading.SetActive(true);
        while (!ao.isDone)
        {            
            loadingRadial.fillAmount = ao.progress;
            // Progress 0.45, for instance, shows "45%", and the cast truncates 0.459 to 45.
            loadingText.text = ((int)(ao.progress * 100)) + "%";
            // Unity reports at most 0.9 until scene activation is allowed, so this step fills the
            // bar to 100% and permits activation.
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1f;
                loadingText.text = (100) + "%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Loading by scene name, used by LoadLevel; it runs until the operation reports done.
    /// </summary>
    IEnumerator LoadTheLevel(string sceneName)
    {
        ao = SceneManager.LoadSceneAsync(sceneName);
        Loading.SetActive(true);
        loadingRadial.fillAmount = 0f;
        loadingText.text = string.Empty;
        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + "%";
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1f;
                loadingText.text = (100) + "%";
                ao.allowSceneActivation = true;
            }
            // Waits one frame between progress updates.
            yield return null;
        }
    }
}
