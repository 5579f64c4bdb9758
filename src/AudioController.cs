/*
 * Keeps one persistent controller for the sound on/off state, loaded from the "Sound" PlayerPrefs
 * key: a stored 0 means off, and any other value or a missing key leaves sound on. On and Off
 * enable or disable every AudioSource under this object, and the button click plays only while
 * sound is on.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public bool off;
    private AudioSource[] sources;
    public GameObject BtClickAudio;

    private AudioSource btClickAS;

    private static AudioController instance = null;

    void Awake()
    {
        if (!instance) {
            instance = this;
        } 
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad (this);

        if (PlayerPrefs.HasKey ("Sound"))
        {
            if (PlayerPrefs.GetInt ("Sound") == 0)
            {
                off = true;
            }
        }
        // Child AudioSources are collected once here, so sources added later are not switched by
        // On or Off.
        sources = GetComponentsInChildren<AudioSource> ();
        btClickAS = BtClickAudio.GetComponent<AudioSource> ();
    }

    void Start()
    {
        SetExternalAudioSources(!off);
    }
        
    public static AudioController getInstance()
    {
        return instance;
    }

    public void On()
    {
        off = false;
        SetExternalAudioSources(true);
    }

    public void Off()
    {
        off = true;
        SetExternalAudioSources(false);
    }

    public void PlayClick()
    {
        if(!off)
            btClickAS.Play ();
    }

    public void SetExternalAudioSources(bool flag)
    {
        foreach (AudioSource a in sources)
        {
            a.enabled = flag;
        }
    }
}
