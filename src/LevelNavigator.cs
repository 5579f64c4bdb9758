/*
 * Slides the level-select strip horizontally at moveStep units per second toward a target chosen
 * by Move. Move(-1) goes to x = 0, and any other value goes left by the distance between the
 * level23 and level8 buttons.
 */
using UnityEngine;

public class LevelNavigator : MonoBehaviour {
	public float moveStep;
	public Transform level23,level8;
	Vector2 to;
	void Awake(){
		to=transform.position;
	}



	public void Move(float dir){
		if(dir==-1)
			to=new Vector2(0f,transform.position.y);
		else
			to=new Vector2(-Mathf.Abs(level23.position.x-level8.position.x),transform.position.y);
	}

	void Update(){
		// MoveTowards never overshoots, so the strip stops exactly at the target.
		transform.position=Vector2.MoveTowards(transform.position,to,moveStep*Time.deltaTime);
	}
}
