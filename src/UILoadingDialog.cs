/*
 * Loading overlay that Show reveals and Clear hides, with its text set through SetText. The close
 * button only hides the overlay. IsCloseable is read once in Awake to hide the button; later
 * changes go through SetCloseable.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadingDialog : MonoBehaviour
{
    public Text text;
    public GameObject background;
    public Button btnClose;

    public bool IsCloseable = false;

    void Awake()
    {
        btnClose.onClick.AddListener(() =>
        {
            CloseClicked();
        });

        if (!IsCloseable)
        {
            this.btnClose.gameObject.SetActive(false);
        }
    }

    public void Show()
    {
        background.SetActive(true);
    }

    public void Clear()
    {
        background.SetActive(false);
    }

    public void SetText(string text)
    {
        this.text.text = text;
    }

    public void SetCloseable(bool status)
    {
        this.btnClose.gameObject.SetActive(status);
    }

    public void CloseClicked()
    {
        Clear();
    }
}
