using UnityEngine;

public class AndroidBackButton : MonoBehaviour {
	public string sceneToLoad;
	public bool loadAdditive;
	void Update () {
		// GetKeyUp is true only on the frame the key is released, so a held Back loads the scene once.
		if(Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)) {
			if(!loadAdditive)
				Application.LoadLevel(sceneToLoad);
			else
				Application.LoadLevelAdditive(sceneToLoad);
		}
	}
}
