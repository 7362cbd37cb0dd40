/*
 * Shows a Chinese, Japanese or standard logo sprite, chosen from I2 Localization's current
 * language name. The choice is made on enable and whenever the localization event fires. OnEnable
 * subscribes and OnDisable unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;

public class LocalizeLogo : MonoBehaviour
{
    public Image logo;

    public Sprite StandardLogo;
    public Sprite ChineseLogo;
    public Sprite JapaneseLogo;

    public void UpdateLogo()
    {
        Debug.Log(LocalizationManager.CurrentLanguage ?? "");
        // Only exact language names match; any other name, including an empty one, falls through
        // to StandardLogo.
        if (LocalizationManager.CurrentLanguage == "Chinese (Simplified)" ||
            LocalizationManager.CurrentLanguage == "Chinese (Traditional)")
        {
            logo.sprite = ChineseLogo;
        }
        else if (LocalizationManager.CurrentLanguage == "Japanese")
        {
            logo.sprite = JapaneseLogo;
        }
        else
        {
            logo.sprite = StandardLogo;
        }
    }
    
    public void OnEnable()
    {
        LocalizationManager.OnLocalizeEvent += UpdateLogo;
        UpdateLogo();
    }

    public void OnDisable()
    {
        LocalizationManager.OnLocalizeEvent -= UpdateLogo;
    }
}
