/*
 * Shows the online division screen: PoeMenu loads the team in use, sets the division seal, slides
 * a strip of divisions to a position derived from the division and points, and reacts to a change
 * of division with a shake and particles. It also counts division achievements once each and
 * submits points to the leaderboard when signed in. TiraMenu slides the strip back off to x 3000
 * and hides the shared points and name displays that PoeMenu refreshed.
 */
using UnityEngine;
using Prime31;

public class MenuOnlineDivision : MonoBehaviour {

	
	public GameObject MenuDisivionBarra;
	public GameObject MenuDisivionDivisoes;
	public GameObject MenuDisivionSelo;
	public GameObject MenuDisivionValores;
	public GameObject MenuDisivionBack;
	public GameObject MenuDisivionPlay;
	public GameObject MenuDisivionTeamSelect;
	public GameObject MenuDisivionSeloCor;
	public GameObject MenuDisivionSeloNumero;
	public GameObject MenuDivisionEscudo;

	public UITexture fotoFacebook;

	/// <summary>
	/// Burst played only when the stored division differs upward from the current one.
	/// </summary>
	public ParticleEmitter particulas;
	
	/// <summary>
	/// Advances the tutorial value from 2 to 3 when this menu is reached; other values are left as
	/// they are.
	/// </summary>
	public void PoeMenu(){

	

		if (ES2.Load<int>("pinhockey.txt?tag=tutorial") == 2) {
			ES2.Save<int>(3, "pinhockey.txt?tag=tutorial");
		}
		
		MenuDisivionBarra.transform.localScale = new Vector3(0f, 1f, 1f);
		MenuDisivionTeamSelect.transform.localScale = Vector3.zero;
		MenuDisivionSelo.transform.localScale = Vector3.zero;
		MenuDisivionValores.transform.localScale = Vector3.zero;
		MenuDisivionBack.transform.localScale = Vector3.zero;
		MenuDisivionPlay.transform.localScale = Vector3.zero;
		

		// Parks the division strip off to the right so the MoveTo below always slides it in from
		// the same place.
		MenuDisivionDivisoes.transform.localPosition = new Vector3 (3000f, 0f, 1f);
		
		
		// The in-use index picks the team key, e.g. index 2 reads "pinhockey.txt?tag=time2", and
		// that name selects the "TIME-" shield sprite and becomes player one's team.
		string nomeTime = ES2.Load<string>("pinhockey.txt?tag=time" + ES2.Load<int>("pinhockey.txt?tag=timeEmUso").ToString());


		MenuDivisionEscudo.GetComponent<UISprite> ().spriteName = "TIME-" + nomeTime;

		OpcoesDeJogo.Instance.TIMEP1 = nomeTime;
		
		MenuDisivionSeloCor.GetComponent<CoresDivisions>().MudaCor();
		MenuDisivionSeloNumero.GetComponent<UILabel>().text = OpcoesDeJogo.Instance.divisao.ToString();

		AtualizaPontos.Instance.Atualiza();
		AtualizaNomeGC.Instance.Atualiza();

		iTween.ScaleTo(MenuDisivionBarra, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuDisivionTeamSelect, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuDisivionSelo, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.7f, "easeType", "easeOutBack"));


		// Target x is -(10 - divisao) - pontos × 4.78: division 7 with 500 points gives -3 - 2390
		// = -2393. Above 1000 points the offset is capped at 4780, which equals the value at
		// exactly 1000, so the position does not jump.
		if(OpcoesDeJogo.Instance.pontos <= 1000){
			iTween.MoveTo(MenuDisivionDivisoes, iTween.Hash("position", new Vector3(-(10 - OpcoesDeJogo.Instance.divisao) - (OpcoesDeJogo.Instance.pontos * 4.78f), 0f, 1f), "time", 1, "islocal", true));
		}else{
			iTween.MoveTo(MenuDisivionDivisoes, iTween.Hash("position", new Vector3(-(10 - OpcoesDeJogo.Instance.divisao) - 4780, 0f, 1f), "time", 1, "islocal", true));
		}

		// Fires only when the saved division is greater than the current one; saving the current
		// value makes the shake and particles play once per change.
		if(ES2.Load<int>("pinhockey.txt?tag=DivisaoAtual") > OpcoesDeJogo.Instance.divisao){
			iTween.ShakePosition(MenuDisivionSelo, iTween.Hash("x", 0.1f, "time", 0.5f));
			ES2.Save(OpcoesDeJogo.Instance.divisao, "pinhockey.txt?tag=DivisaoAtual");
			particulas.Emit ();
		}

		
		// Each division achievement is guarded by its own stored key, so it is counted once even
		// if the player is not signed in then; the count feeds MenuInicial's badge.
		if (!P31Prefs.hasKey ("hockey13") && OpcoesDeJogo.Instance.divisao == 7) {
			if(PlayGameServices.isSignedIn()){
				PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_DIVISION_7", true);
			}
			P31Prefs.setInt ("hockey13", 1);
			P31Prefs.setInt ("qtdAchievements", P31Prefs.getInt ("qtdAchievements") + 1);
		}
		if (!P31Prefs.hasKey ("hockey14") && OpcoesDeJogo.Instance.divisao == 3) {
			if(PlayGameServices.isSignedIn()){
				PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_DIVISION_3", true);
			}
			P31Prefs.setInt ("hockey14", 1);
			P31Prefs.setInt ("qtdAchievements", P31Prefs.getInt ("qtdAchievements") + 1);
		}
		if (!P31Prefs.hasKey ("hockey15") && OpcoesDeJogo.Instance.divisao == 1) {
			if(PlayGameServices.isSignedIn()){
				PlayGameServices.unlockAchievement ("ACHIEVEMENT_ID_DIVISION_1", true);
			}
			P31Prefs.setInt ("hockey15", 1);
			P31Prefs.setInt ("qtdAchievements", P31Prefs.getInt ("qtdAchievements") + 1);
		}

		
		iTween.ScaleTo(MenuDisivionValores, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuDisivionBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.7f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuDisivionPlay, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));

		// Submits current points only when signed in; otherwise nothing is sent.
		if (PlayGameServices.isSignedIn()){
			PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, string.Empty);
		}
	}

	/// <summary>
	/// Undoes PoeMenu: elements shrink over 0.2 to 0.5 seconds, the strip returns to x 3000 and the
	/// points and name displays are removed.
	/// </summary>
	public void TiraMenu(){
		
		iTween.ScaleTo(MenuDisivionBarra, iTween.Hash("scale", new Vector3(0f, 1f, 1f), "time", 0.5f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuDisivionTeamSelect, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.2f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuDisivionSelo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.MoveTo(MenuDisivionDivisoes, iTween.Hash("position", new Vector3(3000f, 0f, 1f), "time", 0.5f, "easeType", "easeInBack", "islocal", true));
		iTween.ScaleTo(MenuDisivionValores, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuDisivionBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.4f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuDisivionPlay, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.5f, "easeType", "easeInBack"));

		AtualizaPontos.Instance.Retira();
		AtualizaNomeGC.Instance.Retira();
	}
	
	


}
