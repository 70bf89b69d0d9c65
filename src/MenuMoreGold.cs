/*
 * Animates the coin menu in and out: PoeMenu collapses the bar, four buttons, their labels, the
 * back button and an optional free-gold item to zero scale and tweens them to full size with 0.5
 * to 0.9 second durations, and TiraMenu tweens them back out. The free-gold object is checked
 * before each use so the menu works with or without it assigned.
 */
using UnityEngine;

public class MenuMoreGold : MonoBehaviour {

	public GameObject MenuMoreGoldBotao1;
	public GameObject MenuMoreGoldBotao2;
	public GameObject MenuMoreGoldBotao3;
	public GameObject MenuMoreGoldBotao4;
	
	public GameObject MenuMoreGoldTexto1;
	public GameObject MenuMoreGoldTexto2;
	public GameObject MenuMoreGoldTexto3;
	public GameObject MenuMoreGoldTexto4;

	public GameObject MenuMoreGoldBarra;
	public GameObject MenuMoreGoldBack;
	
	/// <summary>
	/// Optional; Unity's bool conversion of a GameObject is false when it is unassigned or
	/// destroyed, so every use is skipped then.
	/// </summary>
	public GameObject MenuMoreGoldFreeGold;
	
	/// <summary>
	/// The starting scales are set before the tweens because iTween.ScaleTo animates from the
	/// current scale; the bar starts at x 0 and opens only horizontally.
	/// </summary>
	public void PoeMenu(){		
		
		MenuMoreGoldBarra.transform.localScale = new Vector3(0f, 1f, 1f);
		MenuMoreGoldBotao1.transform.localScale = Vector3.zero;
		MenuMoreGoldBotao2.transform.localScale = Vector3.zero;
		MenuMoreGoldBotao3.transform.localScale = Vector3.zero;
		MenuMoreGoldBotao4.transform.localScale = Vector3.zero;
		MenuMoreGoldTexto1.transform.localScale = Vector3.zero;
		MenuMoreGoldTexto2.transform.localScale = Vector3.zero;
		MenuMoreGoldTexto3.transform.localScale = Vector3.zero;
		MenuMoreGoldTexto4.transform.localScale = Vector3.zero;
		MenuMoreGoldBack.transform.localScale = Vector3.zero;

		
		if(MenuMoreGoldFreeGold) MenuMoreGoldFreeGold.transform.localScale = Vector3.zero;
		
		iTween.ScaleTo(MenuMoreGoldBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
		// The 0.9 and 0.6 second durations alternate so the two outer buttons land after the two
		// inner ones.
		iTween.ScaleTo(MenuMoreGoldBotao1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldBotao2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldBotao3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldBotao4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldTexto1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldTexto2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldTexto3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldTexto4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuMoreGoldBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));


		
		if(MenuMoreGoldFreeGold) iTween.ScaleTo(MenuMoreGoldFreeGold, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		
	}
	
	/// <summary>
	/// Shrinks x and y to 0 while keeping z at 1, with outer elements going in 0.3 seconds and
	/// inner ones in 0.6.
	/// </summary>
	public void TiraMenu(){
		
		iTween.ScaleTo(MenuMoreGoldBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBotao1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBotao2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBotao3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBotao4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldTexto1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldTexto2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldTexto3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldTexto4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuMoreGoldBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		

		
		if(MenuMoreGoldFreeGold) iTween.ScaleTo(MenuMoreGoldFreeGold, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		
	}
	
}
