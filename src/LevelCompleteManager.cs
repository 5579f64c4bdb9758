/*
 * Scores a finished level and runs the level-complete panel. Awake computes stars and the medal,
 * then coins, then marks the level as completed. Coins must come after stars because they read
 * newResult, hasMedal, hadMedal and oldResult. The completion key must be written last because
 * CalculateCoins treats its absence as a first clear. Start slides the panel in and may raise
 * GameManager.unlockedLevels. The static newResult, hasMedal and coins are read by the LC* display
 * scripts.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteManager : MonoBehaviour {
	private int oldResult=-1;
	public static int newResult=0;
	private bool hadMedal;
	public static bool hasMedal;
	public static int coins;
	Vector3 from;
	private static LevelCompleteManager instance;
	// Use this for initialization
	void Awake () {
		if(instance==null)
			instance=this;
		else if(instance!=this)
			Destroy(this.gameObject);
		// The calculations run even when this instance has just been scheduled for destruction,
		// because Destroy takes effect later.
		CalculateStars();
		CalculateCoins();
		if(!PlayerPrefs.HasKey("Level" + Application.loadedLevel))
			PlayerPrefs.SetInt("Level"+Application.loadedLevel,1);
	}
	
	void Start () {
		from=new Vector2(0f,-5.4f);
		transform.position=from;
		StartCoroutine("Animate");
		// Raises unlockedLevels only when the next level's requirements are met and the highest
		// unlocked level has been completed, then saves it.
		if(CheckForLevel(GameManager.getInstance().unlockedLevels+1) && PlayerPrefs.HasKey("Level" + GameManager.getInstance().unlockedLevels)){
			GameManager.getInstance().unlockedLevels++;
			PlayerPrefs.SetInt("UnlockedLevels",GameManager.getInstance().unlockedLevels);
		}
	}

	IEnumerator Animate(){
		// Stops once the panel is within 0.02 units of the origin, because 0.02 squared is 0.0004.
		while((transform.position-Vector3.zero).sqrMagnitude>0.0004f){
			transform.position= Vector2.Lerp(transform.position,Vector2.zero,10f*Time.deltaTime);
			yield return null;
		}
	}

	void CalculateStars(){
		newResult=0;
		hasMedal=false;
		string levelStarKey="Level" + Application.loadedLevel + "Stars";
		string levelMedalKey="Level" + Application.loadedLevel + "Medal";
		if(PlayerPrefs.HasKey(levelMedalKey))
			hadMedal=true;
		if(PlayerPrefs.HasKey(levelStarKey))
			oldResult=PlayerPrefs.GetInt(levelStarKey);
		// Thresholds are checked from loosest to strictest, so the last one passed wins. With
		// limits 20, 15 and 10 and 12 shifts used, the result is 2.
		if(StarSystem.getInstance().oneStarMaxShifts>=ShiftCounter.getInstance().currentShifts)
			newResult=1;
		if(StarSystem.getInstance().twoStartsMaxShifts>=ShiftCounter.getInstance().currentShifts)
			newResult=2;
		if(StarSystem.getInstance().threeStartsMaxShifts>=ShiftCounter.getInstance().currentShifts)
			newResult=3;
		if(StarSystem.getInstance().useMedal && StarSystem.getInstance().medalMaxShifts>=ShiftCounter.getInstance().currentShifts){
			// The medal counter is incremented only the first time the medal is earned for this
			// level.
			if(!hadMedal){
				PlayerPrefs.SetInt(levelMedalKey,1);
				GameManager.getInstance().medalsCollected++;
			}
			hasMedal=true;
		}
		// Only a better result replaces the stored one. Going from 1 to 3 stars subtracts 1 and
		// adds 3, a net gain of 2.
		if(oldResult<newResult && oldResult>-1){
			GameManager.getInstance().starsCollected-=oldResult;
			GameManager.getInstance().starsCollected+=newResult;
			PlayerPrefs.SetInt(levelStarKey,newResult);
		}else if(oldResult==-1){
			GameManager.getInstance().starsCollected+=newResult;
			PlayerPrefs.SetInt(levelStarKey,newResult);
		}
		PlayerPrefs.SetInt("GameStars",GameManager.getInstance().starsCollected);
		PlayerPrefs.SetInt("GameMedals",GameManager.getInstance().medalsCollected);
	}

	void CalculateCoins(){
		coins=0;
		// A first clear pays coins only for 3 stars, and pays the medal reward instead of the
		// 3-star reward when the medal was earned.
		if(!PlayerPrefs.HasKey("Level" + Application.loadedLevel) && newResult==3){
			if(hasMedal){
				Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreAssets.COIN_CURRENCY.ItemId,GameManager.getInstance().coinsForMedal);
				coins=GameManager.getInstance().coinsForMedal;
			}
			else{
				Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreAssets.COIN_CURRENCY.ItemId,GameManager.getInstance().coinsFor3Stars);
				coins=GameManager.getInstance().coinsFor3Stars;
			}
		}else if(PlayerPrefs.HasKey("Level" + Application.loadedLevel) && newResult==3){
			if(!hasMedal && oldResult<3){
				Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreAssets.COIN_CURRENCY.ItemId,GameManager.getInstance().coinsFor3Stars);
				coins=GameManager.getInstance().coinsFor3Stars;
			}
			else if(hasMedal && !hadMedal && oldResult==3){
				// The 3-star reward was already paid on an earlier clear, so only the difference
				// is given. For example, 25 for the medal and 10 for 3 stars gives 15.
				int coinsForNewMedal=GameManager.getInstance().coinsForMedal-GameManager.getInstance().coinsFor3Stars;
				Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreAssets.COIN_CURRENCY.ItemId,coinsForNewMedal);
				coins=coinsForNewMedal;
			}
			else if(hasMedal && oldResult<3){
				Soomla.Store.StoreInventory.GiveItem(Soomla.Store.StoreAssets.COIN_CURRENCY.ItemId,GameManager.getInstance().coinsForMedal);
				coins=GameManager.getInstance().coinsForMedal;
			}
		}
	}

	public void LoadLevelSelectionScene(){
		GameManager.getInstance().LoadLevelSelectionScene();
	}
	
	public void LoadNextLevel(){
		// The next level is the next scene by build index. When it is missing or its requirements
		// are not met, the player returns to level selection.
		if(CheckForLevel(Application.loadedLevel+1))
			GameManager.getInstance().LoadNextLevel();
		else
			GameManager.getInstance().LoadLevelSelectionScene();
	}

	public bool CheckForLevel(int level){
		// The unlock arrays must have an entry at index level for every level up to totalLevels.
		if(level>GameManager.getInstance().totalLevels)
			return false;
		if(LevelManager.getInstance().starsToLevelUnlock[level]>GameManager.getInstance().starsCollected)
			return false;
		if(LevelManager.getInstance().medalsToLevelUnlock[level]>GameManager.getInstance().medalsCollected)
			return false;
		return true;
	}
}
