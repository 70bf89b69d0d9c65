/*
 * Animates a free-gold menu in and out: three buttons with captions, a bar, a title and Back, all
 * scaled by iTween. PoeMenu zeroes every piece, starts the grow tweens and then asks the Heyzap
 * SDK to fetch an incentivized ad, so one can load while the menu appears. TiraMenu shrinks the
 * same pieces with the opposite timing and touches no ad state.
 */
using UnityEngine;
public class MenuFreeGold : MonoBehaviour {
    public GameObject MenuFreeGoldBotao1;
    public GameObject MenuFreeGoldBotao3;
	public GameObject MenuFreeGoldBotao4;

    public GameObject MenuFreeGoldTexto1;
    public GameObject MenuFreeGoldTexto3;
    public GameObject MenuFreeGoldTexto4;

    public GameObject MenuFreeGoldBarra;
    public GameObject MenuFreeGoldBack;
    public GameObject MenuFreeTitulo;
    public void PoeMenu()
    {
        // The bar gets zero width but full height, so it unrolls horizontally; everything else
        // starts from a point.
        MenuFreeGoldBarra.transform.localScale = new Vector3(0f, 1f, 1f);
        MenuFreeGoldBotao1.transform.localScale = Vector3.zero;
        MenuFreeGoldBotao3.transform.localScale = Vector3.zero;
		MenuFreeGoldBotao4.transform.localScale = Vector3.zero;

        MenuFreeGoldTexto1.transform.localScale = Vector3.zero;
        MenuFreeGoldTexto3.transform.localScale = Vector3.zero;
        MenuFreeGoldTexto4.transform.localScale = Vector3.zero;

        MenuFreeGoldBack.transform.localScale = Vector3.zero;
         MenuFreeTitulo.transform.localScale = Vector3.zero;

       
        iTween.ScaleTo(MenuFreeGoldBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
        // Durations stagger arrival: the bar takes 0.5 s, button and caption 3 take 0.6 s, and the
        // rest take 0.9 s.
        iTween.ScaleTo(MenuFreeGoldBotao1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuFreeGoldBotao3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuFreeGoldBotao4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuFreeGoldTexto1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuFreeGoldTexto3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuFreeGoldTexto4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuFreeGoldBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuFreeTitulo, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
   
		// Called on every opening, after all the grow tweens have been queued; it only fetches and
		// does not show an ad.
		Heyzap.HZIncentivizedAd.Fetch();
	}

    public void TiraMenu()
    {
        // Closing inverts the opening times: pieces that grew in 0.9 s shrink in 0.3 s, those at
        // 0.6 s keep 0.6 s, and the bar stays at 0.5 s. The x and y scales go to 0 while z stays
        // 1.
        iTween.ScaleTo(MenuFreeGoldBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuFreeGoldBotao1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuFreeGoldBotao3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuFreeGoldBotao4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuFreeGoldTexto1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuFreeGoldTexto3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuFreeGoldTexto4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuFreeGoldBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuFreeTitulo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
  
    }
}
