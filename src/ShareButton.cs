/*
 * Builds a localized share message when the object wakes and sends it through an Android send
 * intent when shareText is called. PreparePost picks a title, description and language code from
 * the device's system language. shareText sends a plain-text ACTION_SEND intent, with the title as
 * subject and the description as body, from the current Unity activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareButton : MonoBehaviour
{
    const string myWebsiteLink = "http://developer.example";
    const string playStoreLink = "https://play.google.com/store/apps/details?id=com.example.Brainshift";

    string postTitle;
    string postDescription;

    string TWEET_LANGUAGE;

    void PreparePost()
    {
        // The title and description chosen here are what shareText later puts in the intent's
        // subject and text.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                postTitle = "I'm playing Brainshift right now!";
                TWEET_LANGUAGE = "en";
                postDescription = "There's a very cool puzzle game available on Android - " + playStoreLink;
                break;
            case SystemLanguage.Russian:
                postTitle = "Играю в Brainshift!";
                postDescription = "Интересная головоломка для Android - " + playStoreLink;
                TWEET_LANGUAGE = "ru";
                break;
            case SystemLanguage.German:
                postTitle = "Momentan spiele ich Brainshift!";
                postDescription = "Da ist ein sehr cooles Spiel verfügbar auf Android OS - " + playStoreLink;
                TWEET_LANGUAGE = "de";
                break;
            case SystemLanguage.French:
                postTitle = "Maintenant je suis en train de jouer à Brainshift!";
                postDescription = "Là, il y a un jeu-puzzle génial disponible pour le Android.";
                TWEET_LANGUAGE = "fr";
                break;
            case SystemLanguage.Italian:
                postTitle = string.Empty;
                postDescription = string.Empty;
                TWEET_LANGUAGE = "it";
                break;
            case SystemLanguage.Spanish:
                postTitle = string.Empty;
                postDescription = string.Empty;
                TWEET_LANGUAGE = "es";
                break;
            case SystemLanguage.Chinese:
                postTitle = string.Empty;
                postDescription = string.Empty;
                TWEET_LANGUAGE = "zh-tw";
                break;
            case SystemLanguage.Korean:
                postTitle = string.Empty;
                postDescription = string.Empty;
                TWEET_LANGUAGE = "ko";
                break;
            // Any language without its own case falls back to the English title, text and "en"
            // code.
            default:
                postTitle = "I'm playing Brainshift right now!";
                TWEET_LANGUAGE = "en";
                postDescription = "There's a very cool puzzle game available on Android - " + playStoreLink;
                break;
        }
    }

    /// <summary>
    /// The message is fixed at wake, so a language change while running is not picked up.
    /// </summary>
    void Awake()
    {
        PreparePost();
    }

    public void shareText()
    {
        // The static class supplies the ACTION_SEND, EXTRA_SUBJECT and EXTRA_TEXT constants, and
        // the object is the intent being built.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        // Intent setters return the intent, hence Call<AndroidJavaObject>. The returned reference
        // is discarded.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), postTitle);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), postDescription);

        // The activity comes from UnityPlayer's static currentActivity, so this path runs only in
        // an Android player.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
