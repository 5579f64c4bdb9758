/*
 * Animates the logo. Both parts start at downFromY with their horizontal positions exchanged, then
 * each eases back to the position it was placed at. The step is speed times the frame time.
 */
using UnityEngine;
using System.Collections;

public class LogoShift : MonoBehaviour {
	public float speed,downFromY;
	public Transform brainPart,shiftPart;
	Vector3 brainPartPos,shiftPartPos;
	void Awake(){
		// brainPartPos holds shiftPart's placed position and shiftPartPos holds brainPart's, so
		// each part returns to its own placed spot.
		brainPartPos=shiftPart.position;
		shiftPartPos=brainPart.position;
		brainPart.position=new Vector2(shiftPart.position.x,downFromY);
		shiftPart.position=new Vector2(shiftPartPos.x,downFromY);
	}
	void Start(){
		StartCoroutine("Animate");
	}

	IEnumerator Animate(){
		// The loop ends only when brainPart's x matches its target exactly.
		while(brainPart.position.x-shiftPartPos.x!=0){
			brainPart.position=Vector3.Lerp(brainPart.position,shiftPartPos,speed*Time.deltaTime);
			shiftPart.position=Vector3.Lerp(shiftPart.position,brainPartPos,speed*Time.deltaTime);
			yield return null;
		}
	}
}
