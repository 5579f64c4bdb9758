/*
 * Keeps a single instance that holds the button click clip, reached through getInstance; a second
 * copy destroys its own game object.
 */
using UnityEngine;

public class AudioEffects : MonoBehaviour
{
    private static AudioEffects instance;
    public AudioClip buttonClick;

    void Awake()
    {
        if (!instance){
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
    
    public static AudioEffects getInstance()
    {
        return instance;
    }
}
