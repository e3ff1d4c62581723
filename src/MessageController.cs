/*
 * Shows a short message that fades out: Start makes the Text invisible, and each ShowMessage sets
 * the text, restores full opacity and fades to transparent over 1.2 seconds, ignoring time scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageController :
    MonoBehaviour
{
    // Use this for initialization
    void Start () {
        GetComponent<Text>().canvasRenderer.SetAlpha(0);
    }

    public void ShowMessage( string message ) {
        GetComponent<Text>().text = message;
        GetComponent<Text>().canvasRenderer.SetAlpha(1);
       
        GetComponent<Text>().CrossFadeAlpha(0, 1.2f, true);
    }
}
