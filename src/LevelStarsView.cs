/*
 * Shows the three shift limits for one, two and three stars, each as a text clone with a star
 * below it, spaced 0.48 apart. This object's own position is moved along as the cursor.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelStarsView : MonoBehaviour {
	public GameObject textCounterObject,star;
	Text text;
	Vector3 instantiatePosition;

	void Awake(){
		text=textCounterObject.GetComponent<Text>();
	}

	// Use this for initialization
	void Start () {
		instantiatePosition=transform.position;	
		// The template's text is set before each clone is made, so each clone carries the limit
		// for its own star.
		text.text=StarSystem.getInstance().oneStarMaxShifts.ToString();
		for(int i=1;i<=3;i++){
			if(i==2)
				text.text=StarSystem.getInstance().twoStartsMaxShifts.ToString();
			else if(i==3)
				text.text=StarSystem.getInstance().threeStartsMaxShifts.ToString();
			CorrectPosition(i);

			
			GameObject textObject= Instantiate(textCounterObject,instantiatePosition,Quaternion.identity) as GameObject;
			textObject.transform.SetParent(transform.parent);
			GameObject starObject=Instantiate(star,transform.position+Vector3.down*0.3f,Quaternion.identity) as GameObject;
			starObject.transform.SetParent(transform.parent);
			instantiatePosition+=Vector3.right*0.48f;
			// After the loop this object has moved 1.44 units to the right.
			transform.position+=Vector3.right*0.48f;
		}
	}

	void CorrectPosition(int star){
		int shifts=0;
		switch(star){
		case 1:shifts=StarSystem.getInstance().oneStarMaxShifts;break;
		case 2:shifts=StarSystem.getInstance().twoStartsMaxShifts;break;
		case 3:shifts=StarSystem.getInstance().threeStartsMaxShifts;break;
		default:break;
		}
		// Single-digit limits shift the text 0.12 right. For two digits, instantiatePosition keeps
		// its previous value and is only advanced by the loop.
		if(shifts<10)
			instantiatePosition=transform.position+Vector3.right*0.12f;
	}
}
