/*
 * Animates an upgrades menu in and out by scaling its bar, four button objects, four text objects,
 * a back object and a free-gold object with iTween. PoeMenu first collapses every element, then
 * tweens each one up to full size with the overshooting easeOutBack curve. TiraMenu tweens them
 * back down with the matching easeInBack curve. The two methods share only the assigned objects,
 * so all eleven fields must be set before either one is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuUpgrades: MonoBehaviour {

	/// <summary>
	/// Buttons and texts are paired by number, and each pair always uses the same tween time. Pairs
	/// 1 and 4 are slower than 2 and 3 on entry (0.9 s against 0.6 s) but faster on exit (0.3 s
	/// against 0.6 s).
	/// </summary>
	public GameObject MenuUpgradesBotao1;
	public GameObject MenuUpgradesBotao2;
	public GameObject MenuUpgradesBotao3;
	public GameObject MenuUpgradesBotao4;

	public GameObject MenuUpgradesTexto1;
	public GameObject MenuUpgradesTexto2;
	public GameObject MenuUpgradesTexto3;
	public GameObject MenuUpgradesTexto4;

	/// <summary>
	/// The bar is scaled only along x, so it grows and shrinks in width while keeping its height.
	/// </summary>
	public GameObject MenuUpgradesBarra;
	public GameObject MenuUpgradesBack;
	public GameObject MenuUpgradesFreeGold;

	 

	public void PoeMenu()
	{
		// Setting the start scales here makes the entry always begin from collapsed, even when the
		// menu is already showing.
		MenuUpgradesBarra.transform.localScale = new Vector3 (0f, 1f, 1f);

		MenuUpgradesBotao1.transform.localScale = Vector3.zero;
		MenuUpgradesBotao2.transform.localScale = Vector3.zero;
		MenuUpgradesBotao3.transform.localScale = Vector3.zero;
		MenuUpgradesBotao4.transform.localScale = Vector3.zero;

		MenuUpgradesTexto1.transform.localScale = Vector3.zero;
		MenuUpgradesTexto2.transform.localScale = Vector3.zero;
		MenuUpgradesTexto3.transform.localScale = Vector3.zero;
		MenuUpgradesTexto4.transform.localScale = Vector3.zero;

		MenuUpgradesBack.transform.localScale = Vector3.zero;
		MenuUpgradesFreeGold.transform.localScale = Vector3.zero;

		// Every entry tween targets a scale of one. Only the time differs: the bar takes 0.5 s,
		// the outer pairs, back and free gold take 0.9 s, and the inner pairs take 0.6 s.
		iTween.ScaleTo(MenuUpgradesBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));

		iTween.ScaleTo(MenuUpgradesBotao1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBotao2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBotao3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesBotao4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));

		iTween.ScaleTo(MenuUpgradesTexto1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesTexto2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesTexto3, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesTexto4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));

		iTween.ScaleTo(MenuUpgradesBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuUpgradesFreeGold, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
	}

	public void TiraMenu()
	{
		// Only x and y go to zero, with z left at 1. Nothing here deactivates the objects, so
		// after exit they stay active at zero scale.
		iTween.ScaleTo(MenuUpgradesBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));

		iTween.ScaleTo(MenuUpgradesBotao1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBotao2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBotao3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesBotao4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));

		iTween.ScaleTo(MenuUpgradesTexto1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesTexto2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesTexto3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesTexto4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));

		iTween.ScaleTo(MenuUpgradesBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuUpgradesFreeGold, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
	}

}
