/*
 * Level-select button for a main level. Levels up to GameManager.unlockedLevels are unlocked and
 * show their earned stars and medal. The level just after them gets the unlock icon, and also its
 * star requirement once the previous level has been completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : BasicLevelBt {

	public Sprite unlockedImage;

	Image image;
	private static Vector2 unlockBtLocalPos,centerStarLocalPos;

	public override void OnAwake ()
	{
		image=GetComponent<Image>();
		if(centerStarLocalPos==Vector2.zero)
			centerStarLocalPos=new Vector2(0,-30f);
		if(unlockBtLocalPos==Vector2.zero)
			unlockBtLocalPos=new Vector2(27f,22f);
	}

	void Start(){
		// For example, with unlockedLevels 4, levels 1–4 unlock, level 5 shows the unlock icon and
		// levels above 5 show nothing extra.
		if(levelIndex<=GameManager.getInstance().unlockedLevels)
			Unlock();
		else if(!isUnlocked && levelIndex-1==GameManager.getInstance().unlockedLevels){
			SetUnlockIcon(unlockBtLocalPos);
			// The key "Level{n}" is written by LevelCompleteManager when a level is first
			// finished.
			if(PlayerPrefs.HasKey("Level" + (levelIndex-1)))
				SetUnlockConditions(new Vector3(-8.8f,-29.94f,0f),new Vector3(32.6f,-33.3f,0f));
		}
	}

	public override void Unlock ()
	{
		// Stars and the medal are added on every call, outside the isUnlocked guard.
		InstantiateStars(centerStarLocalPos);
		InstantiateMedal();
		if(!isUnlocked){
			isUnlocked=true;
		 	image.sprite=unlockedImage;
		}
	}
}
