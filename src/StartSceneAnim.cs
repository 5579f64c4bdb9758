/*
 * Slides this object from the from position toward the to position, moving it a speed times
 * deltaTime fraction of the remaining distance each frame.
 */
using System.Collections;
using UnityEngine;

public class StartSceneAnim : MonoBehaviour {

    public static bool canAnimate = true;

    public Vector3 from;
    public Vector3 to;
    private Transform objectToAnimate;
    public float speed;
    
	void Awake ()
    {
        objectToAnimate = transform;
        // A zero target means the placed position is used, so the slide can never end at the world
        // origin.
        if (to == Vector3.zero)
        {
            to = objectToAnimate.position;
        }
        objectToAnimate.position = from;
	}
	
	void Start ()
    {
        StartCoroutine("BeginLerp");	    
	}

    IEnumerator BeginLerp()
    {
        // Unity's Vector3 inequality ignores tiny differences, so the loop stops once the object
        // is very close to the target.
        while (objectToAnimate.position != to)
        {
            objectToAnimate.position = Vector3.Lerp(objectToAnimate.position, to, speed * Time.deltaTime);
            yield return null;
        }
    }

}
