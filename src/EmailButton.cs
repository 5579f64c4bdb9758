/*
 * Opens the platform's mail handler with a mailto URL addressed to emailToContact.
 */
using UnityEngine;

public class EmailButton : MonoBehaviour {

    public string emailToContact = "contact@studio.example";

    public void SendEmail()
    {
        Application.OpenURL("mailto:" + emailToContact);
    }
}
