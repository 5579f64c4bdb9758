/*
 * Shows the coins awarded on the level-complete screen as "+N", set once at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LCCoinsText : MonoBehaviour {
	Text text;
	void Awake(){
		text=GetComponent<Text>();
	}

	void Start(){
		text.text="+"+LevelCompleteManager.coins.ToString();
	}

	void Update(){

	}
}
