/*
 * Pauses and resumes a match by freezing time and audio, disabling the ball's Jogo and the
 * camera's CamMove, and scaling HUD elements in and out with iTween. Pausa and Resume flip the
 * pausado flag, which Update reads to toggle on Escape. Quit restores time, fades to black and
 * loads the Menu scene once the fade ends, and it resets the cup when player 1 was trailing.
 */
using UnityEngine;
using Prime31;

public class PauseNGUI : MonoBehaviour {
	
	
	/// <summary>
	/// HUD objects are hidden on pause and restored on resume, or hidden for good on quit;
	/// frasePerdeu is shown only while player 1 trails.
	/// </summary>
	public GameObject promptPause, NGUIchute, NGUIbarra, NGUItraco, NGUIfora, NGUIgol, NGUIplacarFundo, NGUIpause, fade, frasePerdeu;
	public Jogo jogo;
	/// <summary>
	/// True between Pausa and Resume; Update uses it to choose which one to call.
	/// </summary>
	public bool pausado;

	public void Pausa () {
		
		promptPause.transform.localPosition = new Vector3(0,164,1);
		promptPause.transform.localScale = Vector3.zero;
		// ignoretimescale keeps this tween running after timeScale is set to 0 below.
		iTween.ScaleTo (promptPause, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack","ignoretimescale",true));

		GameObject.Find("Bola").GetComponent<Jogo>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<CamMove>().enabled = false;
		
		iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack","ignoretimescale",true));
		iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack","ignoretimescale",true));
		iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack","ignoretimescale",true));
		iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack","ignoretimescale",true));
		iTween.ScaleTo(NGUIgol.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack","ignoretimescale",true));
		iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack","ignoretimescale",true));
		
		
		// Stops time-based updates until Resume or Quit sets the scale back to 1.
		Time.timeScale = 0;
		AudioListener.pause = true;
		
		// Example: golsP1 1 and golsP2 2 shows frasePerdeu, while a draw hides it.
		if (jogo.golsP1<jogo.golsP2)
		{
			frasePerdeu.transform.localScale = new Vector3 (1,1,1);
		}
		else
		{
			frasePerdeu.transform.localScale = Vector3.zero;
		}
		
		pausado = true;
		
	}

	public void Resume () {
	
		// Time restarts first, so the tweens below can run even though they do not ignore time
		// scale.
		Time.timeScale = 1;
		AudioListener.pause = false;
		
		iTween.ScaleTo (promptPause, iTween.Hash("scale", new Vector3(0,0,0), "time", 0.5f, "easeType", "easeInBack","ignoretimescale",true));
		GameObject.Find("Bola").GetComponent<Jogo>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<CamMove>().enabled = true;
		
		iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
				
		// The shot controls come back only when jogador is 1.
		if (GameObject.Find("Bola").GetComponent<Jogo>().jogador == 1)
		{
			iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
			iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1,1,1), "time", 0.5f, "easeType", "easeOutBack"));
		}
		
		pausado = false;
	}

	public void Quit () {
		
		// Time must run again so the two-second camera fade can finish and call TiraFadePerdeu.
		AudioListener.pause = false;
		Time.timeScale = 1;
		
		TweenColor.Begin(fade,1,new Color (0, 0, 0, 1));
		iTween.CameraFadeAdd();
		iTween.CameraFadeDepth(999999);
		iTween.CameraFadeTo(iTween.Hash("amount",1,"time",2,"oncomplete","TiraFadePerdeu","oncompletetarget",this.gameObject));
		
		iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
		// Quitting while behind clears the stored cup, resets round to 1 and counts one more lost
		// match.
		if (jogo.golsP1 < jogo.golsP2)
		{
			//salva a copa zerada
			ES2.Save("NENHUMA","pinhockey.txt?tag=CopaAtual");
			OpcoesDeJogo.Instance.round = 1;
			
			//ANALYTICS
			Prime31.P31Prefs.setInt("partidasPerdidas",Prime31.P31Prefs.getInt("partidasPerdidas")+1);
		}
	}
	
	/// <summary>
	/// Called by the camera fade's oncomplete; it flags ads for the menu and then loads it.
	/// </summary>
	void TiraFadePerdeu()
	{
		OpcoesDeJogo.Instance.MostraAds = true;
		Application.LoadLevel("Menu");
	}

	void Update () {
		
		// Escape toggles pause in a CPU match, but not once acabou is 1.
		if(Input.GetKeyUp(KeyCode.Escape) && jogo.acabou != 1 && OpcoesDeJogo.Instance.CPU) {
			if (pausado){
				Resume();
			}
			else{
				Pausa ();
			}
		}
		
	}
	
	/// <summary>
	/// Pausa is called only when the app regains focus (pauseStatus false), and only if a CPU match
	/// has not ended; an online match goes back to the menu instead.
	/// </summary>
	void OnApplicationPause (bool pauseStatus) {
	
		if (pauseStatus){
		
		}else{

			// Only CPU matches that are still running get paused on return; otherwise the game
			// keeps going.
			if (jogo.acabou != 1 && OpcoesDeJogo.Instance.CPU){
		
			Pausa();
			}
		}
				
	}
	
}
