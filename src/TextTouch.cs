/*
 * Sets this Text on start to a touch prompt in the system language, with lowercase touch as the
 * fallback; French and Italian share one string.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public class TextTouch : MonoBehaviour
{

	Text text;
	void Awake()
	{
		text = GetComponent<Text>();
	}
	void Start()
	{
		switch (Application.systemLanguage) {
		case SystemLanguage.Russian:
			text.text = "Нажми";
			break;
		case SystemLanguage.German:
			text.text = "Klicken";
			break;
		case SystemLanguage.Chinese:
			text.text = "点击";
			break;
		case SystemLanguage.French:
			text.text = "clic";
			break;
		case SystemLanguage.Italian:
			text.text = "clic";
			break;
		case SystemLanguage.Japanese:
			text.text = "クリックする";
			break;
		case SystemLanguage.Korean:
			text.text = "클릭하다";
			break;
		default:
			text.text = "touch";
			break;
		}

	}
}
