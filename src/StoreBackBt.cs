/*
 * The back button of the store opened over a paused level. PauseDialogManager hands it the hidden
 * GUI root; going back closes the store and returns to the level as the pause dialog's resume does.
 */
using UnityEngine;

public class StoreBackBt : MonoBehaviour
{
    public static GameObject guiContent;

    public void BackToLevel()
    {
        Time.timeScale = 1;
        guiContent.SetActive(true);
        Destroy(transform.root.gameObject);
    }
}
