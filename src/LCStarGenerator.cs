/*
 * Lays out three result stars on the level-complete screen, filled ones first, then empty ones,
 * according to LevelCompleteManager.newResult. Each star grows toward a fixed scale through its
 * own coroutine. The stars are placed by moving the assigned position Transform by offset after
 * each one.
 */
using UnityEngine;
using System.Collections;

public class LCStarGenerator : MonoBehaviour {
	public Transform position;
	public Vector3 offset;
	public GameObject fillStar,emptyStar;
	GameObject star;
	void Start(){
		// Values outside 0–3 create no stars.
		switch(LevelCompleteManager.newResult){
		case 0: GenerateStars(0);break;
		case 1: GenerateStars(1);break;
		case 2: GenerateStars(2);break;
		case 3: GenerateStars(3);break;
		}
	}

	void GenerateStars(int amount){
		switch(amount){
		case 0:
			for(int i=0;i<3;i++){
				star= Instantiate(emptyStar,position.position,Quaternion.identity) as GameObject;
				star.transform.SetParent(transform);
				StartCoroutine("LerpScale",star);
				// This moves the referenced Transform itself, so after layout it no longer sits
				// where it started.
				position.position+=offset;
			}
			break;
		case 1:
			star= Instantiate(fillStar,position.position,Quaternion.identity) as GameObject;
			star.transform.SetParent(transform);
			position.position+=offset;
			StartCoroutine("LerpScale",star);
			for(int i=0;i<2;i++){
				star= Instantiate(emptyStar,position.position,Quaternion.identity) as GameObject;
				star.transform.SetParent(transform);
				StartCoroutine("LerpScale",star);
				position.position+=offset;
			}
			break;
		case 2:
			for(int i=0;i<2;i++){
				star= Instantiate(fillStar,position.position,Quaternion.identity) as GameObject;
				star.transform.SetParent(transform);
				StartCoroutine("LerpScale",star);
				position.position+=offset;
			}
			// The last star does not advance position, unlike the other cases.
			star= Instantiate(emptyStar,position.position,Quaternion.identity) as GameObject;
			star.transform.SetParent(transform);
			StartCoroutine("LerpScale",star);
			break;
		case 3:
			for(int i=0;i<3;i++){
				star= Instantiate(fillStar,position.position,Quaternion.identity) as GameObject;
				star.transform.SetParent(transform);
				StartCoroutine("LerpScale",star);
				position.position+=offset;
			}
			break;
		}
	}

	/// <summary>
	/// The coroutine name is passed as a string, so the star reaches this method as the single
	/// argument of StartCoroutine.
	/// </summary>
	IEnumerator LerpScale(GameObject star){
		// Every star eases toward this fixed scale, whatever scale its prefab has.
		Vector3 to=new Vector3(0.33f,0.6f,0f);
		yield return new WaitForSeconds(20*Time.deltaTime);
		while(star.transform.localScale!=to){
			star.transform.localScale=Vector3.Lerp(star.transform.localScale,to,0.1f);
			yield return null;
		}
	}
}
