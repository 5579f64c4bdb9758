/*
 * Shows one award figure in a UI Text, chosen by the inspector type: medals or stars as collected
 * over possible from the game manager, saved teleports from player prefs, or the store coin
 * balance. Only the coin view changes after start, by polling the store each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class AwardView : MonoBehaviour {
	public enum AwardType {MEDAL, STAR, COINS, TELEPORT};
	public AwardType type;
	/// <summary>
	/// The balance this view last showed; Awake reads it from the store.
	/// </summary>
	int coinsCur;
	Text text;
	
	void Awake () {
		text = GetComponent<Text>();
		coinsCur = StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY.ItemId);
	}

	void Start()
	{

		// The coin balance is written first and the switch overwrites it for the other types, so
		// COINS falls to default and keeps it.
		text.text = coinsCur.ToString();
		switch (type) {
		case AwardType.MEDAL:
			text.text = GameManager.getInstance().medalsCollected+" / "+GameManager.getInstance().maxMedalsPossible;
			break;
		case AwardType.STAR:
			// Above 99 stars, the collected count has three digits and the font drops to 14.
			if(GameManager.getInstance().starsCollected > 99) {
				text.fontSize = 14;
			}
			text.text = GameManager.getInstance().starsCollected+" / "+GameManager.getInstance().maxStarsPossible;
			break;
		case AwardType.TELEPORT:
			text.text = PlayerPrefs.GetInt("PlayerTeleport").ToString();
			break;
		default:
			break;
		}

	}
	
	void Update () {
		if(type == AwardType.COINS) {
			int coinsUpd = StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY.ItemId);
			if(coinsCur != coinsUpd) {
				text.text = coinsUpd.ToString();
				coinsCur = coinsUpd;
			}
		}

	}
}
