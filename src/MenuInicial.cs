/*
 * Runs the main menu screen. Start first checks Android read-storage permission; without it only
 * the "Permissao" prompt is raised, otherwise the points and coin displays are refreshed and three
 * buttons and their labels are laid out in a row. PoeMenu resets the game-mode flags for CPU play,
 * collapses every element to zero scale and tweens most of them back with staggered durations,
 * while TiraMenu shrinks them away again. Both tutorial steps, a delayed coin grant and an
 * interstitial ad run as coroutines. The achievements badge reads the "qtdAchievements" count that
 * MenuOnlineDivision increments.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using Prime31;
using Heyzap;
using DeadMosquito.AndroidGoodies;

public class MenuInicial : MonoBehaviour {
	
	public GameObject MenuInicialBotao1;
	public GameObject MenuInicialBotao2;
	public GameObject MenuInicialBotao3;
	public GameObject MenuInicialBotao4;

	public GameObject MenuInicialTexto1;
	public GameObject MenuInicialTexto2;
	public GameObject MenuInicialTexto3;
	public GameObject MenuInicialTexto4;

	public GameObject MenuInicialBotaoConfig;
	public GameObject MenuInicialBotaoStats;
	public GameObject MenuInicialBotaoAchievements;
	public GameObject MenuInicialBotaoLeaderboard;

	public GameObject MenuInicialBarra;
	public GameObject MenuInicialLogo;

	public GameObject MenuInicialNotificacoes;
	public UILabel MenuInicialTextoNotif;

	/// <summary>
	/// Hand sprite used as the tutorial pointer; PoeMenu zeroes its scale and only TiraMenu tweens
	/// it, so it stays hidden on this menu after PoeMenu.
	/// </summary>
	public UISprite MaoTutorial;
	public UISprite CadeadoOD;


	/// <summary>
	/// Assigned to the leaderboard button's sprite in Start before its sprite name is set, so the
	/// name is looked up in this atlas.
	/// </summary>
	public UIAtlas atlas;	

	/// <summary>
	/// Runs before Start, so the first coin refresh in Start happens with sound off.
	/// </summary>
	void Awake(){


		AtualizaMoedas.Instance.comSom = false;
	}

	void Start () {

		// Every other Start step is skipped until this permission is granted; comSom then stays
		// false.
		bool PermissionGrantedRead = AGPermissions.IsPermissionGranted("android.permission.READ_EXTERNAL_STORAGE");
		
		if (!PermissionGrantedRead) {
			AnimaPrompts.Instance.qualPrompt = "Permissao";
			AnimaPrompts.Instance.PoePrompt ();


		}else{
			
			// These refreshes run while comSom is still false from Awake; sound is enabled only
			// afterwards, for later updates.
			AtualizaPontos.Instance.Atualiza();
			AtualizaMoedas.Instance.Atualiza();
			AtualizaPontos.Instance.Retira();
			AtualizaMoedas.Instance.comSom = true;
			
			// Zero scale hides the padlock sprite without disabling its object.
			CadeadoOD.transform.localScale = Vector3.zero;
			
			MenuInicialBotaoAchievements.GetComponent<UISprite> ().spriteName = "ACHIEVEMENTS";
			
			
			MenuInicialBotaoLeaderboard.GetComponent<UISprite> ().atlas = atlas;
			MenuInicialBotaoLeaderboard.GetComponent<UISprite> ().spriteName = "LEADERBOARD";
			
			
			// x positions of -350, 0 and 350 put Botao2, Botao1 and Botao4 left, centre and right,
			// with each label 165 units below its button; the hand starts under the left button,
			// the first one the tutorial unlocks.
			MaoTutorial.transform.localPosition = new Vector3 (-350f, -305f, 1f);
			MenuInicialBotao2.transform.localPosition = new Vector3 (-350f, -115f, 0f);
			MenuInicialBotao1.transform.localPosition = new Vector3 (0f, -115f, 0f);
			MenuInicialBotao4.transform.localPosition = new Vector3 (350f, -115f, 0f);
			
			MenuInicialTexto2.transform.localPosition = new Vector3 (-350f, -280f, 0f);
			MenuInicialTexto1.transform.localPosition = new Vector3 (0f, -280f, 0f);
			MenuInicialTexto4.transform.localPosition = new Vector3 (350f, -280f, 0f);

		}
	}

	/// <summary>
	/// The initial scales must be set before the tweens start, because iTween.ScaleTo animates from
	/// the current scale; without them elements already visible would not grow in.
	/// </summary>
	public void PoeMenu(){
	
		OpcoesDeJogo.Instance.CHALLENGE = false;
		OpcoesDeJogo.Instance.MULTIPLAYER = false;
		OpcoesDeJogo.Instance.SERVER = false;
		OpcoesDeJogo.Instance.CPU = true;

		AtualizaNomeGC.Instance.Retira();


		// The bar keeps y and z at 1, so it opens only horizontally from x 0 to 1.
		MenuInicialBarra.transform.localScale = new Vector3(0f, 1f, 1f);
		MenuInicialBotao1.transform.localScale = Vector3.zero;
		MenuInicialBotao2.transform.localScale = Vector3.zero;
		MenuInicialBotao3.transform.localScale = Vector3.zero;
		MenuInicialBotao4.transform.localScale = Vector3.zero;
		MenuInicialTexto1.transform.localScale = Vector3.zero;
		MenuInicialTexto2.transform.localScale = Vector3.zero;
		MenuInicialTexto3.transform.localScale = Vector3.zero;
		MenuInicialTexto4.transform.localScale = Vector3.zero;
		MenuInicialBotaoConfig.transform.localScale = Vector3.zero;
		MenuInicialBotaoStats.transform.localScale = Vector3.zero;
		MenuInicialBotaoAchievements.transform.localScale = Vector3.zero;
		MenuInicialBotaoLeaderboard.transform.localScale = Vector3.zero;
		MenuInicialLogo.transform.localScale = Vector3.zero;
		MaoTutorial.transform.localScale = Vector3.zero;


		// With a count of 0 the badge is hidden; otherwise the label shows the stored count, e.g.
		// 2 shows "2".
		if(P31Prefs.getInt("qtdAchievements") == 0){
		
				
			MenuInicialNotificacoes.transform.localScale = Vector3.zero;

			}else{

			MenuInicialTextoNotif.text = P31Prefs.getInt("qtdAchievements").ToString();
		}

		// Durations from 0.5 to 0.9 seconds make the elements finish one after another; Botao3 and
		// Texto3 get no tween here, so they stay at zero scale.
		iTween.ScaleTo(MenuInicialBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotao1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotao2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotao4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotaoConfig, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotaoStats, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.7f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotaoLeaderboard, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.8f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialBotaoAchievements, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialLogo, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialTexto1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialTexto2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuInicialTexto4, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));

		// The flag is cleared right after starting the coroutine, so each time it is set the ad
		// check runs once. The coroutine is started by name, so it must match the method name
		// MostraAds.
		if (OpcoesDeJogo.Instance.MostraAds) {
			StartCoroutine ("MostraAds");
			OpcoesDeJogo.Instance.MostraAds = false;
		}

		// A stored tutorial value of 0 starts the tutorial, and every button collider is disabled
		// so only the buttons the tutorial re-enables can be pressed.
		if (ES2.Load<int>("pinhockey.txt?tag=tutorial") == 0) {
			StartCoroutine ("Tutorial");

			MenuInicialBotao1.GetComponent<Collider> ().enabled = false;
			MenuInicialBotao2.GetComponent<Collider> ().enabled = false;
			MenuInicialBotao3.GetComponent<Collider> ().enabled = false;
			MenuInicialBotao4.GetComponent<Collider> ().enabled = false;
			MenuInicialBotaoConfig.GetComponent<Collider> ().enabled = false;
			MenuInicialBotaoStats.GetComponent<Collider> ().enabled = false;
			MenuInicialBotaoAchievements.GetComponent<Collider> ().enabled = false;
			MenuInicialBotaoLeaderboard.GetComponent<Collider> ().enabled = false;


		}

	}

	/// <summary>
	/// Shrinks x and y to 0 but keeps z at 1, with 0.3 to 0.6 second timings; the bar again
	/// collapses only along x.
	/// </summary>
	public void TiraMenu(){

		iTween.ScaleTo(MenuInicialBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotao1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotao2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotao3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotao4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialTexto1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialTexto2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialTexto3, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialTexto4, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotaoConfig, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotaoStats, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotaoAchievements, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialBotaoLeaderboard, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuInicialLogo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MaoTutorial.gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.5f, "easeType", "easeInBack"));

	}


	/// <summary>
	/// Pops the badge back to full scale and writes the current stored count, so it can be called
	/// after a new achievement is counted.
	/// </summary>
	public void AtualizaAchievements(){

		iTween.ScaleTo(MenuInicialNotificacoes, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "easeType", "easeOutBack"));
		MenuInicialTextoNotif.text = P31Prefs.getInt("qtdAchievements").ToString();

	}
	
	/// <summary>
	/// Waits 2 seconds, then adds 50 to the encrypted coin total and keeps the in-memory value in
	/// step, e.g. a saved 120 becomes 170 in both before the display refresh.
	/// </summary>
	IEnumerator DaMoedas(){
		
		yield return new WaitForSeconds(2f);
		
		int moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
		ES2.Save<int>(moedas + 50, "pinhockey.txt?encrypt=true&tag=moedas");				
		OpcoesDeJogo.Instance.moedas = moedas + 50; 
		AtualizaMoedas.Instance.Atualiza();	

	}

	/// <summary>
	/// First tutorial step: shows the "Tutorial1" text and hand, then after 1 second enables only
	/// Botao2's collider before raising the prompt.
	/// </summary>
	IEnumerator Tutorial(){
	
		GameObject.Find ("FraseTutorial").GetComponent<UILabel> ().text = Localization.Get ("Tutorial1");
		GameObject.Find ("MaoTutorial0").transform.localScale = new Vector3(1f, 1f, 1f);


		yield return new WaitForSeconds(1f);

		MenuInicialBotao2.GetComponent<Collider> ().enabled = true;

		AnimaPrompts.Instance.tutorial = true;
		AnimaPrompts.Instance.qualPrompt = "Tutorial";
		AnimaPrompts.Instance.PoePrompt();
	}

	/// <summary>
	/// Second tutorial step: hides the first hand, shows "Tutorial5" and after 1 second unlocks
	/// Botao1.
	/// </summary>
	IEnumerator Tutorial2(){
		
		GameObject.Find ("FraseTutorial").GetComponent<UILabel> ().text = Localization.Get ("Tutorial5");
		GameObject.Find ("MaoTutorial0").transform.localScale = new Vector3(0f, 0f, 0f);

		MaoTutorial.transform.localPosition = new Vector3 (-350f, -305f, 0f);

		yield return new WaitForSeconds(1f);
		
		MenuInicialBotao1.GetComponent<Collider> ().enabled = true;

		AnimaPrompts.Instance.tutorial = true;
		AnimaPrompts.Instance.qualPrompt = "Tutorial";
		AnimaPrompts.Instance.PoePrompt();

	}
	/// <summary>
	/// Waits 1 second, then shows an interstitial only when no "compra" entry exists, the stored
	/// Ads value is above 2 and an ad is available.
	/// </summary>
	IEnumerator MostraAds(){
		
		
		// Mutes all audio while the ad or its sound plays, and restores volume on hide, audio end
		// or failed fetch only when PlayerPrefs "Som" is 1, so sound stays off for players who
		// turned it off.
		HZInterstitialAd.AdDisplayListener listener = delegate(string adState, string adTag) {
			if (adState.Equals("show")){
				AudioListener.volume = 0f;
			}
			if (adState.Equals("hide") && PlayerPrefs.GetInt("Som") == 1){
				AudioListener.volume = 1f;
			}
			if (adState.Equals("audio_starting")) {
				AudioListener.volume = 0f;
			}
			if (adState.Equals("audio_finished") && PlayerPrefs.GetInt("Som") == 1){
				AudioListener.volume = 1f;
			}
			if(adState.Equals("fetched_failed") && PlayerPrefs.GetInt("Som") == 1){
				AudioListener.volume = 1f;
			}
		};
		

		
		yield return new WaitForSeconds(1f);

		if(!ES2.Exists("pinhockey.txt?tag=compra") && ES2.Load<int>("pinhockey.txt?tag=Ads") > 2 && HZInterstitialAd.IsAvailable()){
			HZInterstitialAd.Show();		
			HZInterstitialAd.SetDisplayListener (listener);
		}
		
	}




	
}
