/*
 * Animates the settings menu in and out and shows the current sound state. PoeMenu zeroes every
 * element's scale and sets the second text from the Som preference through Localization keys. It
 * then tweens all elements to full scale, and TiraMenu tweens them back to zero.
 */
using UnityEngine;

public class MenuConfig : MonoBehaviour
{
    public GameObject MenuConfigBotao1;
    public GameObject MenuConfigBotao2;
    public GameObject MenuConfigBotao3;
    public GameObject MenuConfigTexto1;
    public GameObject MenuConfigTexto2;
    public GameObject MenuConfigTexto3;
    public GameObject MenuConfigBarra;
    public GameObject MenuConfigBack;

    public void PoeMenu()
    {
        // The bar starts at zero width and the other elements at zero scale, so the tweens below
        // grow them from nothing.
        MenuConfigBarra.transform.localScale = new Vector3(0f, 1F, 1F);
        MenuConfigBotao1.transform.localScale = Vector3.zero;
        MenuConfigBotao2.transform.localScale = Vector3.zero;
        MenuConfigBotao3.transform.localScale = Vector3.zero;
        MenuConfigTexto1.transform.localScale = Vector3.zero;
        MenuConfigTexto2.transform.localScale = Vector3.zero;
        MenuConfigTexto3.transform.localScale = Vector3.zero;
        MenuConfigBack.transform.localScale = Vector3.zero;
        // PlayerPrefs.GetInt returns 0 for a missing key, so an unset preference or any value
        // other than 1 shows the sounds-off text.
        if (PlayerPrefs.GetInt("Som") == 1)
        {
            MenuConfigTexto2.GetComponent<UILabel>().text = Localization.Get("SoundsOn");
        }
        else
        {
            MenuConfigTexto2.GetComponent<UILabel>().text = Localization.Get("SoundsOff");
        }

        // The bar takes 0.5 s, the second button and text 0.6 s, and everything else 0.9 s, so the
        // middle row settles first.
        iTween.ScaleTo(MenuConfigBarra, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.5f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuConfigBotao1, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuConfigBotao2, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.6f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuConfigBotao3, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuConfigTexto1, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuConfigTexto2, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.6f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuConfigTexto3, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuConfigBack, iTween.Hash("scale", new Vector3(1F, 1F, 1F), "time", 0.9f, "easeType", "easeOutBack"));
    }

    public void TiraMenu()
    {
        // On exit the middle row takes 0.6 s and the other elements 0.3 s; the bar again loses
        // only its width.
        iTween.ScaleTo(MenuConfigBarra, iTween.Hash("scale", new Vector3(0f, 1F, 1F), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuConfigBotao1, iTween.Hash("scale", new Vector3(0F, 0F, 1F), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuConfigBotao2, iTween.Hash("scale", new Vector3(0F, 0F, 1F), "time", 0.6f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuConfigBotao3, iTween.Hash("scale", new Vector3(0F, 0F, 1F), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuConfigTexto1, iTween.Hash("scale", new Vector3(0F, 0F, 1F), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuConfigTexto2, iTween.Hash("scale", new Vector3(0F, 0F, 1F), "time", 0.6f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuConfigTexto3, iTween.Hash("scale", new Vector3(0F, 0F, 1F), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuConfigBack, iTween.Hash("scale", new Vector3(0F, 0F, 1F), "time", 0.3f, "easeType", "easeInBack"));
    }
}
