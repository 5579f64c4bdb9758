/*
 * Pause dialog that slides in from below, freezes game time once it arrives, and offers resume,
 * restart, level-select and store actions. The main GUI object is hidden while the dialog is up,
 * and every action destroys the dialog.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseDialogManager : MonoBehaviour
{
    private GameObject guiContent;
    private Vector3 from;

    void Awake()
    {
        guiContent = GameObject.Find("GUI");
    }

	void Start ()
    {
        InputPlayer.SetInput(0);
        from = new Vector2(0, -0.95f);
        transform.position = from;
        StartCoroutine("Animate");
        guiContent.SetActive(false);
	}
	
    IEnumerator Animate()
    {
        // 0.0004 is a squared distance, so the slide stops within 0.02 units of the origin and
        // then snaps there.
        while ((transform.position - Vector3.zero).sqrMagnitude > 0.0004f)
        {
            transform.position = Vector2.Lerp(transform.position, Vector2.zero, 10 * Time.deltaTime);
            yield return null;
        }
        transform.position = Vector2.zero;
        // Time is frozen only after the slide, because the step above scales by Time.deltaTime,
        // which is zero while timeScale is 0.
        Time.timeScale = 0;
    }
    public void onResume()
    {
        Time.timeScale = 1;
        guiContent.SetActive(true);
        Destroy(gameObject);
    }
    public void loadStore()
    {
        GameManager.getInstance().LoadStoreAdditive();
        // The hidden GUI object goes to StoreBackBt, and timeScale stays at 0 here.
        StoreBackBt.guiContent = guiContent;
        Destroy(gameObject);
    }
    public void onRestart()
    {
        GameManager.getInstance().Restart();
        // The restart is requested first, then time and GUI are restored and the dialog removed.
        onResume();
    }

    public void onLevelSelect()
    {
        GameManager.getInstance().LoadLevelSelectionScene();
        onResume();
    }
}
