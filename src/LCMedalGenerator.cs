/*
 * Pops in the medal on the level-complete screen. The medal is shrunk to a quarter in Awake and
 * grows back to its original scale only if the medal was earned this run.
 */
using UnityEngine;
using System.Collections;

public class LCMedalGenerator : MonoBehaviour {
	public GameObject medalGM;
	Vector2 to;
	
	void Awake(){
		to=medalGM.transform.localScale;
		medalGM.transform.localScale/=4;
	}
	
	void Start(){
		if(LevelCompleteManager.hasMedal)
			StartCoroutine("LerpScale");
	}
	
	IEnumerator LerpScale(){		
		medalGM.SetActive(true);
		yield return new WaitForSeconds(20*Time.deltaTime);
		// The loop ends through Unity's approximate Vector2 equality; the cast ignores z.
		while((Vector2)medalGM.transform.localScale!=to){
			medalGM.transform.localScale=Vector2.Lerp(medalGM.transform.localScale,to,0.1f);
			yield return null;
		}
	}
}
