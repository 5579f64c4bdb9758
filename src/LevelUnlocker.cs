using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class LevelUnlocker : MonoBehaviour
{
	public GameObject priceGM;
	Text priceText;
	[HideInInspector]
	public int levelIndex;

	static LevelUnlocker instance = null;
	
	void Awake()
	{
		if (!instance) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}

		priceText = priceGM.GetComponent<Text>();
		// The unlock dialog starts hidden; Awake has already stored the instance so getInstance
		// still finds it.
		gameObject.SetActive(false);
	}

	public static LevelUnlocker getInstance() {
		return instance;
	}

	public void UpdatePriceText()
	{
		// levelIndex must be a valid index into coinsToLevelUnlock or this throws.
		priceText.text = LevelManager.getInstance().coinsToLevelUnlock[levelIndex].ToString();

	}

	public void AttemptUnlock()
	{
		// Unlocks when the coin balance is at least the price; otherwise the store scene opens.
		if(LevelManager.getInstance().coinsToLevelUnlock[levelIndex] <= StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY.ItemId)) {
			Unlock();
		} else {
			GameManager.getInstance().LoadStoreScene();
		}
	}

	void Unlock()
	{
		// Coins are taken before the level is saved as open: an extra level (above totalLevels) under
		// its own key, the next regular level by raising the unlock count. Then the current scene is
		// reloaded to show the new state.
		StoreInventory.TakeItem(StoreAssets.COIN_CURRENCY.ItemId, LevelManager.getInstance().coinsToLevelUnlock[levelIndex]);
		if(levelIndex>GameManager.getInstance().totalLevels){
			PlayerPrefs.SetInt("Level" + levelIndex + "Unlocked",1);
		}else{
			GameManager.getInstance().unlockedLevels++;
			PlayerPrefs.SetInt("UnlockedLevels", GameManager.getInstance().unlockedLevels);
		}
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void CancelUnlock()
	{
		gameObject.SetActive(false);
	}
}
