/*
 * Message panel: Show fills the optional message and reveals the background object, and the close
 * button hides it again and calls onCloseClicked if one is assigned. Start hides the panel, so a
 * Show that runs before this object's Start is undone by it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialog : MonoBehaviour {
    public Text message;
    public Button btnClose;
    public GameObject background;

    public delegate void OnCloseClicked();
    public OnCloseClicked onCloseClicked;

    void Awake()
    {
        btnClose.onClick.AddListener( () =>
        {
            CloseClicked();
        });
    }

    void Start()
    {
        background.SetActive( false );
    }

    public void Show(string message)
    {
        this.message.text = message;
        background.SetActive( true );
    }

    public void Show()
    {
        background.SetActive( true );
    }

    public void CloseClicked()
    {
        background.SetActive(false);

        if( onCloseClicked != null ) {
            onCloseClicked();
        }
    }
}
