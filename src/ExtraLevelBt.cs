/*
 * Level-select button for an extra level. The level opens when the player's stars and medals meet
 * its requirements, or when PlayerPrefs records it as bought. Otherwise the button shows the
 * unlock icon and the star requirement.
 */
using UnityEngine;

public class ExtraLevelBt : BasicLevelBt {
	
	/// <summary>
	/// Static, so all extra-level buttons share these positions. The first Awake fills each one
	/// still at zero, and later Awakes leave them as they are.
	/// </summary>
	private static Vector2 unlockBtLocalPos,centerStarLocalPos,unlockStarLocalPos,conditionsTextLocalPos;

	public override void OnAwake ()
	{
		if(unlockBtLocalPos==Vector2.zero)
			unlockBtLocalPos=new Vector2(27.9f,22.7f);
		if(centerStarLocalPos==Vector2.zero)
			centerStarLocalPos=new Vector2(0f,-30.1f);
		if(unlockStarLocalPos==Vector2.zero)
			unlockStarLocalPos=new Vector2(-12.9f,-30.7f);
		if(conditionsTextLocalPos==Vector2.zero)
			conditionsTextLocalPos=new Vector2(29.6f,-33.9f);
	}

	/// <summary>
	/// An extra level opens once the player's total stars and medals both reach that level's
	/// requirement, or once it has been bought with coins.
	/// </summary>
	void Start(){
		if(CheckForExtraLevel() || PlayerPrefs.HasKey("Level" + levelIndex + "Unlocked"))
			Unlock();
		else{
			SetUnlockIcon(unlockBtLocalPos);
			SetUnlockConditions(unlockStarLocalPos,conditionsTextLocalPos);
		}
	}

	/// <summary>
	/// Both totals must reach the level's requirement. For example, 30 stars against 25 needed but
	/// 2 medals against 3 needed returns false.
	/// </summary>
	bool CheckForExtraLevel(){
		int stars=GameManager.getInstance().starsCollected;
		int medals=GameManager.getInstance().medalsCollected;
		int levelStars=LevelManager.getInstance().starsToLevelUnlock[levelIndex];
		int levelMedals=LevelManager.getInstance().medalsToLevelUnlock[levelIndex];
		if(stars<levelStars)
			return false;
		else if(medals<levelMedals)
			return false;
		else
			return true;
	}

	public override void Unlock ()
	{
		// The guard keeps a second call from adding another set of stars and another medal.
		if(!isUnlocked){
			isUnlocked=true;
			InstantiateStars(centerStarLocalPos);
			InstantiateMedal();
		}
	}
}
