/*
 * Sets this Text on start to the teleport word in the device's system language, with the English
 * word for languages not listed. Catalan and German share the English text, Italian and Portuguese
 * share one string, and all three Chinese variants get the same string.
 */
using UnityEngine;

using UnityEngine.UI;

public class TextTeleport : MonoBehaviour {
	private Text text;
	void Awake()
	{
		text = GetComponent<Text>();
	}
	void Start()
	{
		switch (Application.systemLanguage) {
		case SystemLanguage.Russian:
			text.text = "Телепорт";
			break;
		case SystemLanguage.Catalan:
			text.text = "Teleport";
			break;
		case SystemLanguage.German:
			text.text = "Teleport";
			break;
		case SystemLanguage.Chinese:
			text.text = "瞬移";
			break; 
		case SystemLanguage.ChineseSimplified:
			text.text = "瞬移";
			break;
		case SystemLanguage.ChineseTraditional:
			text.text = "瞬移";
			break;
		case SystemLanguage.Italian:
			text.text = "Teleporto";
			break;
		case SystemLanguage.Japanese:
			text.text = "テレポート";
			break;
		case SystemLanguage.Korean:
			text.text = "텔레포트";
			break;
		case SystemLanguage.Belarusian:
			text.text = "Тэлепорт";
			break;
		case SystemLanguage.Spanish:
			text.text = "Teleportación";
			break;
		case SystemLanguage.Polish:
			text.text = "Teleportacja";
			break;
		case SystemLanguage.Portuguese:
			text.text = "Teleporto";
			break;
		default:
			text.text = "Teleport";
			break;
		}
		
	}
}
