/*
 * Toggles the animator's lavaActivated bool on each Animate call, using the parameter ID held by
 * the HashIDs component on the GameController object.
 */
using UnityEngine;

public class Spike : MonoBehaviour {

    public bool activated;
    
    private HashIDs hash;
    private Animator anim;

	void Awake () {
        anim = GetComponent<Animator>();
        hash = GameObject.FindGameObjectWithTag("GameController").GetComponent<HashIDs>();
	}


    public void Animate()
    {
        anim.SetBool(hash.lavaActivated, !anim.GetBool(hash.lavaActivated));
    }
}
