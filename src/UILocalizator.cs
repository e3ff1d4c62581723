/*
 * Holds the one shared string table for the chosen language. DICTIONARY builds it on first use
 * from the code saved in PlayerPrefs, defaulting to ENG; OnSwitchLangClicked replaces it, saves
 * the new code and pushes the new strings to every TextTranslator found in the scene.
 */
using UnityEngine;

public class UILocalizator : MonoBehaviour
{
    private static Dictionary INSTANCE;

    public static Dictionary DICTIONARY
    {
        get
        {
            if (INSTANCE == null)
            {
                string lang = LoadLang();
                CreateInstance(lang);
            }

            return INSTANCE;
        }
    }

    void Start()
    {
        TranslateUI();
    }

    public void OnSwitchLangClicked(string lang)
    {
        CreateInstance(lang);
        SaveLang(lang);
        TranslateUI();
    }

    public static void CreateInstance(string lang)
    {
        // Codes other than the six listed leave INSTANCE as it was, so on first use with such a
        // code DICTIONARY returns null.
        switch (lang)
        {
            case "ENG":
                INSTANCE = new ENG();
                break;
            case "BRA":
                INSTANCE = new BRA();
                break;
            case "RUS":
                INSTANCE = new RUS();
                break;
            case "GER":
                INSTANCE = new GER();
                break;
            case "IND":
                INSTANCE = new IND();
                break;
            case "ESP":
                INSTANCE = new ESP();
                break;
        }
    }

    private void TranslateUI()
    {
        // FindObjectsOfType returns only active objects, so inactive texts are not updated here.
        TextTranslator[] translators = FindObjectsOfType<TextTranslator>();
        for (int i = 0; i < translators.Length; i++)
        {
            translators[i].Translate(DICTIONARY);
        }
    }

    private void SaveLang(string lang)
    {
        // LoadLang reads this same key back, falling back to ENG when it is absent.
        PlayerPrefs.SetString("setting_lang", lang);
        PlayerPrefs.Save();
    }

    private static string LoadLang()
    {
        return PlayerPrefs.GetString("setting_lang", "ENG");
    }
}
