/*
 * Sets its Text to the string for the chosen uiText key, once at Start from the current shared
 * dictionary and again whenever UILocalizator calls Translate after a language switch.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class TextTranslator : MonoBehaviour
{
    public Dictionary.UIText uiText;

    void Start()
    {
        Translate(UILocalizator.DICTIONARY);
    }

    public void Translate(Dictionary d)
    {
        GetComponent<Text>().text = d.GetString(uiText);
    }
}
