/*
 * Pops in the coin reward on the level-complete screen. Awake shrinks the coin object to a quarter
 * of its scale, and the reward text and grow animation start only when LevelCompleteManager
 * awarded coins.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LCCoinsGenerator : MonoBehaviour {
	public GameObject coinsGM,textGM;
	Vector2 to;
	void Awake(){
		to=coinsGM.transform.localScale;
		coinsGM.transform.localScale/=4;
	}

	void Start(){
		if(LevelCompleteManager.coins!=0){
			SetText(LevelCompleteManager.coins);
			StartCoroutine("LerpScale");
		}
	}

	void SetText(int coins){
		textGM.GetComponent<Text>().text="+"+coins.ToString();
	}

	IEnumerator LerpScale(){		
		coinsGM.SetActive(true);
		// The wait lasts twenty times the current frame's duration, so it depends on the frame
		// rate.
		yield return new WaitForSeconds(20*Time.deltaTime);
		// Unity's vector equality is approximate, so easing 10% of the remaining gap each frame
		// eventually ends the loop.
		while((Vector2)coinsGM.transform.localScale!=to){
			coinsGM.transform.localScale=Vector2.Lerp(coinsGM.transform.localScale,to,0.1f);
			yield return null;
		}
	}
}
