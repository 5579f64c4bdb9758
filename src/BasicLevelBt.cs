/*
 * Base behaviour for level-select buttons. Awake runs the subclass's OnAwake, fills any unset
 * prefab fields from ResourcesLoader, and wires a click to LoadIt. Each subclass's Start then
 * either calls its Unlock or shows the unlock icon and unlock conditions. Earned stars and medals
 * are read from PlayerPrefs keys "Level{n}Stars" and "Level{n}Medal". A locked button can only
 * open the unlock dialog after SetUnlockIcon has set canBeUnlocked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class BasicLevelBt : MonoBehaviour {
	public int levelIndex;
	public bool isUnlocked;
	[HideInInspector]
	public bool canBeUnlocked=false;
	private GameObject fillStar,emptyStar,medal,unlockIcon,conditionsText;
	private static GameObject unlockDialog;
	private EventTrigger trigger;

	void Awake(){
		// Runs before the prefab lookups, so a subclass can prepare its own fields first.
		OnAwake();
		if(!fillStar)
			fillStar=ResourcesLoader.fillStar;
		if(!medal)
			medal=ResourcesLoader.medal;
		if(!emptyStar)
			emptyStar=ResourcesLoader.emptyStar;
		if(!unlockIcon)
			unlockIcon=ResourcesLoader.unlockIcon;
		if(!conditionsText)
			conditionsText=ResourcesLoader.conditionsText;

		// The trigger is added at runtime, so the button prefab needs no click handler of its own;
		// each click calls LoadIt.
		trigger=gameObject.AddComponent<EventTrigger>();
		EventTrigger.Entry entry=new EventTrigger.Entry();
		entry.eventID=EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => { LoadIt(); } );								
		trigger.triggers.Add(entry);
	}

	public abstract void OnAwake ();

	public abstract void Unlock();

	public void InstantiateMedal(){
		if(PlayerPrefs.HasKey("Level" + levelIndex + "Medal")){
			// The medal is placed in world space, offset 0.25 right and 0.1 up from the button,
			// and then parented so it moves with the button.
			GameObject medalObject= Instantiate(medal,new Vector2(transform.position.x+0.25f,transform.position.y+0.1f),Quaternion.identity) as GameObject;
			medalObject.transform.parent=transform;
		}				
	}

	public void InstantiateStars(Vector2 centerStarLocalPos){
		int stars;
		// With no stored result, the level was never completed and no stars are drawn.
		if(PlayerPrefs.HasKey("Level" + levelIndex + "Stars")==true){
			stars=PlayerPrefs.GetInt("Level" + levelIndex + "Stars");
		}else{
			return;
		}
		// Side stars sit 20 units left and right of the centre star and 8.2 units higher, in the
		// button's local space.
		Vector2 leftPos=new Vector2(centerStarLocalPos.x-20f,centerStarLocalPos.y+8.2f);
		Vector2 rightPos=new Vector2(centerStarLocalPos.x+20f,centerStarLocalPos.y+8.2f);
		
		// Stars fill left first, then centre, then right: 1 fills left only, 2 fills left and
		// centre, 3 fills all. Any value outside 0–3 draws nothing.
		switch(stars){
		case 0:
			GameObject centerStar=Instantiate(emptyStar,Vector2.zero,Quaternion.identity) as GameObject;
			centerStar.transform.SetParent(transform);
			centerStar.transform.localPosition=centerStarLocalPos;
			
			GameObject leftStar=Instantiate(emptyStar,Vector2.zero,Quaternion.identity) as GameObject;
			leftStar.transform.SetParent(transform);
			leftStar.transform.localPosition=leftPos;
			
			GameObject rightStar=Instantiate(emptyStar,Vector2.zero,Quaternion.identity) as GameObject;
			rightStar.transform.SetParent(transform);
			rightStar.transform.localPosition=rightPos;
			break;
		case 1:
			centerStar=Instantiate(emptyStar,Vector2.zero,Quaternion.identity) as GameObject;
			centerStar.transform.SetParent(transform);
			centerStar.transform.localPosition=centerStarLocalPos;
			
			leftStar=Instantiate(fillStar,Vector2.zero,Quaternion.identity) as GameObject;
			leftStar.transform.SetParent(transform);
			leftStar.transform.localPosition=leftPos;
			
			rightStar=Instantiate(emptyStar,Vector2.zero,Quaternion.identity) as GameObject;
			rightStar.transform.SetParent(transform);
			rightStar.transform.localPosition=rightPos;
			break;
		case 2:
			centerStar=Instantiate(fillStar,Vector2.zero,Quaternion.identity) as GameObject;
			centerStar.transform.SetParent(transform);
			centerStar.transform.localPosition=centerStarLocalPos;
			
			leftStar=Instantiate(fillStar,Vector2.zero,Quaternion.identity) as GameObject;
			leftStar.transform.SetParent(transform);
			leftStar.transform.localPosition=leftPos;
			
			rightStar=Instantiate(emptyStar,Vector2.zero,Quaternion.identity) as GameObject;
			rightStar.transform.SetParent(transform);
			rightStar.transform.localPosition=rightPos;
			break;
		case 3:
			centerStar=Instantiate(fillStar,Vector2.zero,Quaternion.identity) as GameObject;
			centerStar.transform.SetParent(transform);
			centerStar.transform.localPosition=centerStarLocalPos;
			
			leftStar=Instantiate(fillStar,Vector2.zero,Quaternion.identity) as GameObject;
			leftStar.transform.SetParent(transform);
			leftStar.transform.localPosition=leftPos;
			
			rightStar=Instantiate(fillStar,Vector2.zero,Quaternion.identity) as GameObject;
			rightStar.transform.SetParent(transform);
			rightStar.transform.localPosition=rightPos;
			break;
		}
	}

	public void SetUnlockConditions(Vector2 starLocalPos,Vector2 conditionsTextLocalPos){
		// The star icon is built from fillStar's sprite instead of being a clone, then shrunk by
		// 1/1.29 and put on the "GUI" sorting layer.
		GameObject starIcon = new GameObject();	
		starIcon.AddComponent<SpriteRenderer>().sprite=fillStar.GetComponent<SpriteRenderer>().sprite;
		starIcon.GetComponent<SpriteRenderer>().sortingLayerName="GUI";
		starIcon.transform.localScale=fillStar.transform.localScale/1.29f;
		starIcon.transform.SetParent(transform);
		starIcon.transform.localPosition=starLocalPos;

		// The field is overwritten with the new instance, so from here on it points at the text
		// shown on this button, not at the prefab.
		conditionsText=Instantiate(conditionsText, Vector2.zero, Quaternion.identity) as GameObject;
		conditionsText.transform.SetParent(transform);
		conditionsText.transform.localPosition=conditionsTextLocalPos;
		conditionsText.transform.localScale=Vector3.one/1.03f;
		// Shows how many total stars this level needs, read from LevelManager by levelIndex.
		conditionsText.GetComponent<UnityEngine.UI.Text>().text=LevelManager.getInstance().starsToLevelUnlock[levelIndex].ToString();
	}

	public void SetUnlockIcon(Vector2 localPosition){
		canBeUnlocked=true;
		GameObject unlock=Instantiate(unlockIcon, Vector2.zero, Quaternion.identity) as GameObject;
		unlock.transform.SetParent(transform);
		unlock.transform.localPosition=localPosition;
	}

	public void LoadIt(){
		if(isUnlocked){
			Application.LoadLevel(levelIndex);
		}else if(canBeUnlocked){
			// The dialog's level index and price text are set before it is shown, so it opens
			// showing this level's data.
			LevelUnlocker.getInstance().levelIndex=levelIndex;
			LevelUnlocker.getInstance().UpdatePriceText();
			LevelUnlocker.getInstance().gameObject.SetActive(true);
		}
	}
}
