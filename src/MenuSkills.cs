/*
 * Animates a four-skill upgrade menu in and out with iTween and shows each skill's saved level and
 * its next price. PoeMenu collapses every element to zero scale and tweens it back in with
 * staggered durations. It then reads the four levels from ES2 storage into the contagemSkill
 * fields and calls VerificaSkills, which reads those fields and so has to run after the load.
 * VerificaSkills lights one sprite per level and writes a price that grows by a factor of 2.2 per
 * level into each skill's CompraSkill component and its label. TiraMenu tweens the same elements
 * back to zero.
 */
using UnityEngine;

public class MenuSkills : MonoBehaviour
{
	/// <summary>
	/// Bars open and close by scaling on x only, so they stretch sideways while the other elements
	/// grow from and shrink to a point.
	/// </summary>
	public GameObject MenuSkillBarra1;
	public GameObject MenuSkillBarra2;
	public GameObject MenuSkillBarra3;
	public GameObject MenuSkillBarra4;
	
	public GameObject MenuSkill1;
	public GameObject MenuSkill2;
	public GameObject MenuSkill3;
	public GameObject MenuSkill4;
	
	public GameObject MenuSkillBarrinhas1;
	public GameObject MenuSkillBarrinhas2;
	public GameObject MenuSkillBarrinhas3;
	public GameObject MenuSkillBarrinhas4;
	
	public GameObject MenuSkillCompra1;
	public GameObject MenuSkillCompra2;
	public GameObject MenuSkillCompra3;
	public GameObject MenuSkillCompra4;	
	
	public GameObject MenuSkillTitulo;
	public GameObject MenuSkillBack;
	
	public GameObject botaoSkill1;
	public GameObject botaoSkill2;
	public GameObject botaoSkill3; 
	public GameObject botaoSkill4;
	
	public UILabel botaoValor1;
	public UILabel botaoValor2;
	public UILabel botaoValor3; 
	public UILabel botaoValor4;
	
	/// <summary>
	/// Saved level per skill, reloaded from storage on every PoeMenu call before VerificaSkills
	/// reads it.
	/// </summary>
	private int contagemSkill1;
	private int contagemSkill2;
	private int contagemSkill3;
	private int contagemSkill4;
	
	
	public void PoeMenu()
	{
		// Scales are reset before tweening, so each opening starts from the same collapsed state
		// whatever TiraMenu left behind, which ends at z = 1 rather than zero.
		MenuSkillBarra1.transform.localScale = new Vector3(0,1,1);
		MenuSkillBarra2.transform.localScale = new Vector3(0,1,1);
		MenuSkillBarra3.transform.localScale = new Vector3(0,1,1);
		MenuSkillBarra4.transform.localScale = new Vector3(0,1,1);
		
		MenuSkill1.transform.localScale = Vector3.zero;
		MenuSkill2.transform.localScale = Vector3.zero;
		MenuSkill3.transform.localScale = Vector3.zero;
		MenuSkill4.transform.localScale = Vector3.zero;
		
		MenuSkillBarrinhas1.transform.localScale = Vector3.zero;
		MenuSkillBarrinhas2.transform.localScale = Vector3.zero;
		MenuSkillBarrinhas3.transform.localScale = Vector3.zero;
		MenuSkillBarrinhas4.transform.localScale = Vector3.zero;
		
		MenuSkillCompra1.transform.localScale = Vector3.zero;
		MenuSkillCompra2.transform.localScale = Vector3.zero;
		MenuSkillCompra3.transform.localScale = Vector3.zero;
		MenuSkillCompra4.transform.localScale = Vector3.zero;
		
		MenuSkillTitulo.transform.localScale = Vector3.zero;
		MenuSkillBack.transform.localScale = Vector3.zero;
		
		//Organiza em escala
		iTween.ScaleTo (MenuSkillBarra1,iTween.Hash("scale",new Vector3(1,1,1),"time",0.2f,"easeType","easeOutBack"));
		iTween.ScaleTo (MenuSkillBarra2,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuSkillBarra3,iTween.Hash("scale",new Vector3(1,1,1),"time",0.4f,"easeType","easeOutBack"));
		iTween.ScaleTo (MenuSkillBarra4,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
		
		// Durations rise by 0.1 s per row, so the rows settle one after another from row 1 to row
		// 4. easeOutBack overshoots slightly before resting at full size.
		iTween.ScaleTo (MenuSkill1,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuSkill2,iTween.Hash("scale",new Vector3(1,1,1),"time",0.4f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuSkill3,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuSkill4,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easeType","easeOutBack"));	
		
		iTween.ScaleTo (MenuSkillBarrinhas1,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuSkillBarrinhas2,iTween.Hash("scale",new Vector3(1,1,1),"time",0.4f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuSkillBarrinhas3,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuSkillBarrinhas4,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easeType","easeOutBack"));		
		
		
		// Each level is read under its own tag in the same file on every call, so levels saved
		// since the last opening show up.
		contagemSkill1 = ES2.Load<int>("pinhockey.txt?tag=skill1");
		contagemSkill2 = ES2.Load<int>("pinhockey.txt?tag=skill2");
		contagemSkill3 = ES2.Load<int>("pinhockey.txt?tag=skill3");
		contagemSkill4 = ES2.Load<int>("pinhockey.txt?tag=skill4");
		
		// A level of exactly 5 leaves the purchase element at the zero scale set above, which
		// hides it. Any other value, including one above 5, tweens it in.
		if(contagemSkill1 != 5)
		{
			iTween.ScaleTo (MenuSkillCompra1,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));	
		}	
		
		if(contagemSkill2 != 5)
		{
			iTween.ScaleTo (MenuSkillCompra2,iTween.Hash("scale",new Vector3(1,1,1),"time",0.4f,"easeType","easeOutBack"));	
		}
		
		if(contagemSkill3 != 5)
		{
			iTween.ScaleTo (MenuSkillCompra3,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));	
		}		
		
		if(contagemSkill4 != 5)
		{
			iTween.ScaleTo (MenuSkillCompra4,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easeType","easeOutBack"));	
		}			
		
		// Title and back button get the longest duration, 0.9 s, so they finish after all the
		// rows.
		iTween.ScaleTo (MenuSkillTitulo,iTween.Hash("scale",new Vector3(1,1,1),"time",0.9f,"easeType","easeOutBack"));
		iTween.ScaleTo (MenuSkillBack,iTween.Hash("scale",new Vector3(1,1,1),"time",0.9f,"easeType","easeOutBack"));
		
		VerificaSkills();
	
	}
	
	public void TiraMenu()
	{
		// Closing reverses the stagger. Row 4 gets the shortest time, so the rows vanish from row
		// 4 back to row 1, and easeInBack pulls slightly outward before shrinking.
		iTween.ScaleTo (MenuSkillBarra1,iTween.Hash("scale",new Vector3(0,1,1),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillBarra2,iTween.Hash("scale",new Vector3(0,1,1),"time",0.4f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillBarra3,iTween.Hash("scale",new Vector3(0,1,1),"time",0.3f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillBarra4,iTween.Hash("scale",new Vector3(0,1,1),"time",0.2f,"easeType","easeInBack"));
		
		iTween.ScaleTo (MenuSkill1,iTween.Hash("scale",new Vector3(0,0,1),"time",0.6f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkill2,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkill3,iTween.Hash("scale",new Vector3(0,0,1),"time",0.4f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkill4,iTween.Hash("scale",new Vector3(0,0,1),"time",0.3f,"easeType","easeInBack"));
		
		iTween.ScaleTo (MenuSkillBarrinhas1,iTween.Hash("scale",new Vector3(0,0,1),"time",0.6f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillBarrinhas2,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillBarrinhas3,iTween.Hash("scale",new Vector3(0,0,1),"time",0.4f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillBarrinhas4,iTween.Hash("scale",new Vector3(0,0,1),"time",0.3f,"easeType","easeInBack"));
		
		// Every purchase element is tweened to zero, whether or not PoeMenu showed it.
		iTween.ScaleTo (MenuSkillCompra1,iTween.Hash("scale",new Vector3(0,0,1),"time",0.6f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillCompra2,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillCompra3,iTween.Hash("scale",new Vector3(0,0,1),"time",0.4f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillCompra4,iTween.Hash("scale",new Vector3(0,0,1),"time",0.3f,"easeType","easeInBack"));
		
		iTween.ScaleTo (MenuSkillTitulo,iTween.Hash("scale",new Vector3(0,0,1),"time",0.3f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuSkillBack,iTween.Hash("scale",new Vector3(0,0,1),"time",0.3f,"easeType","easeInBack"));
	}
	
	
	private void VerificaSkills()
	{
		// Colours the sprites S1B1 through S1B{level} yellow, one per level. GameObject.Find only
		// returns active objects, so each of those names must exist and be active in the scene
		// when this runs. Level 0 changes no sprite, and sprites above the level are left as they
		// are.
		for(int i = 1; i <= contagemSkill1; i++)
		{
			GameObject barrinhaVerifica = GameObject.Find("S1B"+i);
			
			barrinhaVerifica.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}
		
		for(int i = 1; i <= contagemSkill2; i++)
		{
			GameObject barrinhaVerifica = GameObject.Find("S2B"+i);	
			barrinhaVerifica.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}
		
		for(int i = 1; i <= contagemSkill3; i++)
		{
			GameObject barrinhaVerifica = GameObject.Find("S3B"+i);	
			barrinhaVerifica.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}	
		
		for(int i = 1; i <= contagemSkill4; i++)
		{
			GameObject barrinhaVerifica = GameObject.Find("S4B"+i);	
			barrinhaVerifica.GetComponent<UISprite>().color = new Color(1,1,0,1);
		}		
		
		// The price starts from a base for each skill and is multiplied by 2.2 and floored once
		// per level. With base 60, level 1 gives 132 and level 2 gives floor(132 × 2.2) = 290. At
		// level 0 this block is skipped, and the button keeps whatever valorInicial and label text
		// it already had.
		if(contagemSkill1 > 0)
		{
			int valorSkill1 = 60;
			for(int i = 1; i <= contagemSkill1; i++)
			{
				valorSkill1 = (int)Mathf.Floor(valorSkill1 * 2.2f);
			}
			// The same value goes to the CompraSkill component and to the label, so the stored
			// price matches the one on screen.
			botaoSkill1.GetComponent<CompraSkill>().valorInicial = valorSkill1;
			botaoValor1.text = valorSkill1.ToString();
		}
		

		
		if(contagemSkill2 > 0)
		{
			// Bases differ per skill: 70, 80 and 50 for skills 2 to 4. At level 1, for example,
			// skill 4 costs floor(50 × 2.2) = 110.
			int valorSkill2 = 70;
			for(int i = 1; i <= contagemSkill2; i++)
			{
				valorSkill2 = (int)Mathf.Floor(valorSkill2 * 2.2f);
			}
			botaoSkill2.GetComponent<CompraSkill>().valorInicial = valorSkill2;
			botaoValor2.text = valorSkill2.ToString();
		}
		
		if(contagemSkill3 > 0)
		{
			int valorSkill3 = 80;
			for(int i = 1; i <= contagemSkill3; i++)
			{
				valorSkill3 = (int)Mathf.Floor(valorSkill3 * 2.2f);
			}
			botaoSkill3.GetComponent<CompraSkill>().valorInicial = valorSkill3;
			botaoValor3.text = valorSkill3.ToString();
		}
		
		if(contagemSkill4 > 0)
		{
			int valorSkill4 = 50;
			for(int i = 1; i <= contagemSkill4; i++)
			{
				valorSkill4 = (int)Mathf.Floor(valorSkill4 * 2.2f);
			}
			botaoSkill4.GetComponent<CompraSkill>().valorInicial = valorSkill4;
			botaoValor4.text = valorSkill4.ToString();
		}
	}
}
