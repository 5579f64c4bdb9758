/*
 * Swaps this object's Image sprite to loadingImage when SetLoadingImage is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBt : MonoBehaviour {

    public Sprite loadingImage;
    private Image img;

    void Awake()
    {
        img = GetComponent<Image>();
    }

    public void SetLoadingImage()
    {
        img.sprite = loadingImage;
    }
}
