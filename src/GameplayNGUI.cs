/*
 * Runs the end-of-match screens: it pays coins for a won round or a title, clears the saved cup
 * and round after a loss or a title, and sells extra time or a continue for coins. Every coin
 * change reloads the encrypted "moedas" value from the ES2 file, adds or subtracts, saves it back,
 * copies it into OpcoesDeJogo and refreshes AtualizaMoedas with sound. Scene changes hang on
 * iTween fade callbacks: the oncomplete names one of the private TiraFade methods on this object,
 * which sets MostraAds and loads the next scene. When coins run short, Extratime and Continue open
 * the no-money prompt instead.
 */
using UnityEngine;
using System.Collections;

public class GameplayNGUI : MonoBehaviour
{
	public GameObject promptPerdeu;
	public GameObject promptGanhou;
	public GameObject fade;
	public Jogo jogoScript;
	public CamMove camScript;
	public UISprite NGUItraco;
	public UISprite NGUIbarra;
	public UIButton NGUIchute;
	public UISprite NGUIplacarFundo;
	public UISprite NGUIpause;
	public GameObject minhasMoedas;
	public GameObject animaBarra;
	public UISprite tacaWin;
	public UISprite tacaLose;
	
	//----Interface
	public GameObject lentePrompt;
	public GameObject fundoPrompt;
	public GameObject promptSemDinheiro;
	/// <summary>
	/// Scratch copy of the balance; each method that uses it reloads it from storage first, so a
	/// stale value is never carried between calls.
	/// </summary>
	private int moedas;
	public int precoExtratime;
	public int precoContinue;
	private GameObject promptFinal;
	/// <summary>
	/// Set when the no-money prompt opens; Update needs it, together with jogoScript.acabou == 1,
	/// before Escape will shrink promptFinal, which is only assigned in that same step.
	/// </summary>
	private bool ligouPrompt = false;
	
	void Start()
	{//Pega as copas nas telas do FIM pra colocar a copa certa
		if(tacaWin != null)
		{
			// The sprite name is the cup string with a prefix; for example, qualCopa "BRASIL"
			// gives "COPABRASIL". Only tacaWin is null-checked, so tacaLose must be assigned
			// whenever tacaWin is.
			tacaWin.spriteName = "COPA" + OpcoesDeJogo.Instance.qualCopa;
			tacaLose.spriteName = "COPA" + OpcoesDeJogo.Instance.qualCopa;
		}
	}
	
	public void QuitPerdeu()
	{
		TweenColor.Begin(fade, 1, new Color(0,0,0,1));
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		
		// The cup and round are reset both in the save file and in the live OpcoesDeJogo, so the
		// next scene sees no cup and round 1 without reloading.
		ES2.Save("NENHUMA", "pinhockey.txt?tag=CopaAtual");
		ES2.Save(1, "pinhockey.txt?tag=Round");
		OpcoesDeJogo.Instance.qualCopa = "NENHUMA";
		OpcoesDeJogo.Instance.round = 1;
		
		// After the 2-second fade, iTween calls TiraFadePerdeu on this gameObject by name, so
		// renaming that method stops the scene change.
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 2, "oncomplete", "TiraFadePerdeu", "oncompletetarget", gameObject));
		iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0, "time", 2));
	}
	
	private void TiraFadePerdeu()
	{
		OpcoesDeJogo.Instance.MostraAds = true;
		Application.LoadLevel("Menu");
	}
	
	public void NextGanhou()
	{
		int plus = 0;
		// Round reward per cup. Any other value, such as "NENHUMA", leaves plus at 0 and the
		// balance is saved unchanged. Example: 120 coins in "EUROPA" saves 170.
		switch (OpcoesDeJogo.Instance.qualCopa)
		{
		case "BRASIL" :
			plus = 30;
			break;
		case "EUROPA" :
			plus = 50;
			break;
		case "MUNDO" :
			plus = 70;
			break;
		}
		
		moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
		
		ES2.Save(moedas + plus, "pinhockey.txt?encrypt=true&tag=moedas");
		OpcoesDeJogo.Instance.moedas = moedas + plus;
		AtualizaMoedas.Instance.comSom = true;
		AtualizaMoedas.Instance.Atualiza();
		
		TweenColor.Begin(fade, 1, new Color(0,0,0,1));
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		// A 3-second delay plus a 1-second fade keeps the scene up about 4 seconds, so the coin
		// counter update can be seen before "Copa" loads.
		iTween.CameraFadeTo(iTween.Hash("alpha", 1, "time", 1, "delay", 3, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));
		iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0, "time", 2, "delay", 2));
	}
	
	private void TiraFadeGanhou()
	{
		OpcoesDeJogo.Instance.MostraAds = true;
		Application.LoadLevel("Copa");
	}
	
	public void NextCampeao() 
	{
		int plus = 0;
		// The title bonus is larger than the round reward: 100, 300 or 500. The cup is cleared
		// only after this switch has read it.
		switch (OpcoesDeJogo.Instance.qualCopa)
		{
		case "BRASIL" :
			plus = 100;
			break;
		case "EUROPA" :
			plus = 300;
			break;
		case "MUNDO" :
			plus = 500;
			break;
		}
		
		moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
		
		ES2.Save(moedas + plus, "pinhockey.txt?encrypt=true&tag=moedas");
		OpcoesDeJogo.Instance.moedas = moedas + plus;
		AtualizaMoedas.Instance.comSom = true;
		AtualizaMoedas.Instance.Atualiza();
		
		ES2.Save("NENHUMA", "pinhockey.txt?tag=CopaAtual");
		ES2.Save(1, "pinhockey.txt?tag=Round");
		OpcoesDeJogo.Instance.qualCopa = "NENHUMA";
		OpcoesDeJogo.Instance.round = 1;
		
		// FadeIn waits 1.2 s and then tweens fade to black. Separately, the FadeTo below starts
		// after 3 s and calls TiraFadeCampeao when done.
		StartCoroutine("FadeIn");
		
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		iTween.FadeTo(fade, iTween.Hash("alpha", 1, "time", 1, "delay", 3, "oncomplete", "TiraFadeCampeao", "oncompletetarget", gameObject));
		iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0, "time", 2));
	}
	
	private void TiraFadeCampeao()
	{
		OpcoesDeJogo.Instance.MostraAds = true;
		Application.LoadLevel("Menu");
	}
	
	void Update()
	{
		// Escape only closes the prompt after the match has ended and the no-money prompt has been
		// opened at least once.
		if (Input.GetKeyUp(KeyCode.Escape) && jogoScript.acabou == 1 && ligouPrompt)
		{
			iTween.ScaleTo(promptFinal, iTween.Hash("scale", new Vector3(0,0,1), "time", 0.3f, "easeType", "easeInBack"));
			
			iTween.ScaleTo(lentePrompt, iTween.Hash("scale", new Vector3(0,0,1), "time", 0.2f));
			iTween.ScaleTo(fundoPrompt, iTween.Hash("scale", new Vector3(0,0,1), "time", 0.3f, "easeType", "easeInBack"));				
		}
	}
	
	public void Extratime()
	{
		moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
		
		//Checa se tem dinheiro
		if (precoExtratime > moedas)
		{
			promptFinal = promptSemDinheiro;
			// Scale is zeroed first so the ScaleTo below grows the prompt from nothing every time
			// it opens.
			promptFinal.transform.localScale = Vector3.zero;
			promptFinal.transform.localPosition = new Vector3(0,0,-405);
			
			iTween.ScaleTo(lentePrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.2f));
			iTween.ScaleTo(fundoPrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));				
			iTween.ScaleTo(promptFinal, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.9f, "easeType", "easeOutBack"));
			
			ligouPrompt = true;
		}
		else
		{
			// Paid path. Example: 200 coins with precoExtratime 50 saves 150.
			ES2.Save(moedas - precoExtratime, "pinhockey.txt?encrypt=true&tag=moedas");
			OpcoesDeJogo.Instance.moedas = moedas - precoExtratime;
			AtualizaMoedas.Instance.comSom = true;
			AtualizaMoedas.Instance.Atualiza();
			
			iTween.CameraFadeAdd();
			iTween.CameraFadeDepth(999999);
			iTween.CameraFadeTo(iTween.Hash("amount",0,"time",0.5f));
			iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(0,1,1), "time", 0.5f, "islocal", true));
			iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
			iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack"));
			iTween.ScaleTo(minhasMoedas.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.3f, "easeType", "easeInBack"));
			
			// The partidasPerdidas counter in P31Prefs is lowered by one.
			Prime31.P31Prefs.setInt("partidasPerdidas", Prime31.P31Prefs.getInt("partidasPerdidas") - 1);
						
			// The camera follows the same player index as the game. Only player 1 gets the kick,
			// bar and trace controls scaled back in.
			if (jogoScript.jogador == 2)
			{
				jogoScript.travaCPU = 0;
				camScript.jogador = 2;
			}
			
			if (jogoScript.jogador == 1)
			{
				jogoScript.travaCPU = 1;
				camScript.jogador = 1;
				iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
				iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
				iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
			}
			
			iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
			iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeInBack"));
			// Restart for 30 seconds; the label text must match t. Setting acabou to 0 also
			// disables the Escape handling in Update. travaCPU ends at 0 here whichever player
			// branch ran above.
			jogoScript.t = 30;
			jogoScript.NGUItempoJogo.text = "00:30";
			jogoScript.travaCPU = 0;
			jogoScript.acabou = 0;
			jogoScript.travado = 0;
			jogoScript.iniciado = 1;
			jogoScript.goldenGoal = 0;
			camScript.ligado = 1;
			
			iTween.ScaleTo(promptPerdeu, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.7f, "easeType", "easeInBack"));
		}
	}
	
	public void Continue()
	{
		moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
		
		//Checa se tem dinheiro
		if (precoContinue > moedas)
		{
			promptFinal = promptSemDinheiro;
			promptFinal.transform.localScale = Vector3.zero;
			promptFinal.transform.localPosition = new Vector3(0,0,-405);
			
			iTween.ScaleTo(lentePrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.2f));
			iTween.ScaleTo(fundoPrompt, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));				
			iTween.ScaleTo(promptFinal, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.9f, "easeType", "easeOutBack"));
			
			ligouPrompt = true;
		}
		else
		{
			ES2.Save(moedas - precoContinue, "pinhockey.txt?encrypt=true&tag=moedas");
			OpcoesDeJogo.Instance.moedas = moedas - precoContinue;
			AtualizaMoedas.Instance.comSom = true;
			AtualizaMoedas.Instance.Atualiza();
			
			StartCoroutine("FadeIn");
			
			iTween.CameraFadeAdd();
			iTween.CameraFadeDepth(999999);
			// Continue reuses TiraFadeGanhou, so a paid continue loads the "Copa" scene.
			iTween.FadeTo(fade, iTween.Hash("alpha", 1, "time", 1, "delay", 3, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));
			
			iTween.ScaleTo(minhasMoedas.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.3f, "easeType", "easeInBack"));
		}
	}
	
	IEnumerator EntraExtras()
	{
		// Slides promptPerdeu off to local x -2200; ignoretimescale lets it move even while the
		// game's time scale is 0.
		iTween.MoveTo(promptPerdeu, iTween.Hash("position", new Vector3(-2200,0,1), "time", 0.7f, "easeType", "easeInBack", "islocal", true, "ignoretimescale", true));
		yield return new WaitForSeconds(0.5f);
	}
	
	IEnumerator FadeIn()
	{
		yield return new WaitForSeconds(1.2f);
		TweenColor.Begin(fade, 1, new Color(0,0,0,1));
	}
}
