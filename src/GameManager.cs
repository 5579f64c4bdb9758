/*
 * Keeps one persistent manager for game-wide progress and scene navigation. Awake restores
 * unlocked levels, stars and medals from PlayerPrefs when those keys exist. Start sets the frame
 * rate and initializes the Soomla store with StoreAssets. The other methods load scenes by name,
 * loading dialogs additively on top of the current scene. LevelCompleted sends scene indices above
 * totalLevels to TimeTrialController and all others to the level completed dialog.
 */
using Soomla.Store;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance = null;
    public int totalLevels;
    public int targetFrameRate;

    [HideInInspector]
    public int starsCollected;

    [HideInInspector]
    public int medalsCollected;

    public int maxMedalsPossible;
    public int maxStarsPossible;
    [HideInInspector]
    public int unlockedLevels = 1;

    public int coinsFor3Stars;
    public int coinsForMedal; 
    public int coinsForTimeTrial;

    void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        DontDestroyOnLoad(this);

        if (PlayerPrefs.HasKey ("UnlockedLevels"))
        {
           	unlockedLevels = PlayerPrefs.GetInt ("UnlockedLevels");
        }        

        if (PlayerPrefs.HasKey ("GameStars"))
        {
            starsCollected = PlayerPrefs.GetInt ("GameStars");
        }

        if (PlayerPrefs.HasKey ("GameMedals"))
        {
            medalsCollected = PlayerPrefs.GetInt ("GameMedals");
        }
    }
    
    public static GameManager getInstance()
    {
        return instance;
    }

    void Start()
    {
        Application.targetFrameRate = targetFrameRate;
        SoomlaStore.Initialize(new StoreAssets());
    }

    public void Pause()
    {
        // Additive loading keeps the current level in place beneath the pause dialog.
        Application.LoadLevelAdditive("PauseDialog");
    }

    public void Restart()
    {
        // Reloads the current scene by index, which resets all of its objects.
        Application.LoadLevel(Application.loadedLevel);
    }
    
    public void LevelCompleted()
    {
        // For example, with totalLevels 20, scene 20 opens the completed dialog and scene 21 goes
        // to TimeTrialController.
        if (Application.loadedLevel > totalLevels){
            TimeTrialController.instance.RoundCompleted();
        }
        else
        {
            Application.LoadLevelAdditive("LevelCompletedDialog");
        }
    }
    
    public void LoadLevelSelectionScene()
    {
        Application.LoadLevel("LevelSelectionScene");
    }
    
    public void LoadTimeTrialLevelSelectionScene()
    {
        Application.LoadLevel("TTLevelSelectionScene");
    }
    
    public void LoadModeSelectionScene()
    {
        Application.LoadLevel("ModeSelectionScene");
    }

    public void LoadStoreScene()
    {
        Application.LoadLevel("StoreScene");
    }
    
    public void LoadStoreAdditive()
    {
        Application.LoadLevelAdditive("StoreAdditive");
    }

    public void LoadStarsViewDialog()
    {
        Application.LoadLevelAdditive("StarsViewDialog");
    }

    public void LoadHomeScene()
    {
        Application.LoadLevel("HomeScene");
    }

    public void LoadCreditsScene()
    {
        Application.LoadLevel("CreditsScene");
    }

    public void LoadNextLevel()
    {
        // The next level is taken to be the next scene index in the build order.
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
