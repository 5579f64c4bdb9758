/*
 * Builds the credits line from the product name in capitals, the version field and the company
 * name. It then appends a rights notice in the system language. Any language not listed gets the
 * English notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsText : MonoBehaviour {
	Text text;
	public string appVersion;
	void Awake(){
		text=GetComponent<Text>();
		text.text= Application.productName.ToUpper() +" VER. "+ appVersion+"\n © "+Application.companyName+" 2015. ";
		PrepareText();
	}

	void PrepareText(){
		switch(Application.systemLanguage){
		case SystemLanguage.English:text.text+="ALL RIGHTS RESERVED.";break;
		case SystemLanguage.Russian:text.text+="ВСЕ ПРАВА ЗАЩИЩЕНЫ.";break;
		case SystemLanguage.German:text.text+="ALLE RECHTE VORBEHALTEN.";break;
		case SystemLanguage.Spanish:text.text+="TODOS LOS DERECHOS RESERVADOS.";break;
		case SystemLanguage.Portuguese:text.text+="TODOS OS DIREITOS RESERVADOS.";break;
		case SystemLanguage.Chinese:text.text+="版权所有.";break;
		case SystemLanguage.ChineseSimplified:text.text+="版权所有.";break;
		case SystemLanguage.ChineseTraditional:text.text+="保留所有權利.";break;
		case SystemLanguage.Korean:text.text+="저작권 표시.";break;
		case SystemLanguage.French:text.text+="TOUS DROITS RÉSÉRVÉS.";break;
		case SystemLanguage.Italian:text.text+="TUTTI I DIRITTI RISERVATI.";break;
		default:text.text+="ALL RIGHTS RESERVED.";break;
		}
	}

	/// <summary>
	/// Hands the URL to Application.OpenURL, which opens it with the platform's default handler.
	/// </summary>
	public void OpenUrl(string url){
		Application.OpenURL(url);
	}
}
