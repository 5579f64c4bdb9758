using UnityEngine;

public class AndroidBackButton : MonoBehaviour {
	public string sceneToLoad;
	public bool loadAdditive;
	void Update () {
		// GetKey is true every frame the key is held, so a held Back may load the scene more than
		// once.
		if(Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape)) {
			if(!loadAdditive)
				Application.LoadLevel(sceneToLoad);
			else
				Application.LoadLevelAdditive(sceneToLoad);
		}
	}
}
