/*
 * Shows a player statistics panel. PoeMenu tweens the panel in and fills the labels from ES2 and
 * P31Prefs storage. When the player is signed in to Google Play Games, it also stores the local
 * player id and requests the points leaderboard. loadScoresSucceededEvent is subscribed to
 * GPGManager's event there and unsubscribed in TiraMenu, so those two calls should alternate. The
 * handler finds the entry whose playerId matches the stored id and shows its rank with an ordinal
 * suffix.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class MenuStats : MonoBehaviour
{
	
	public GameObject MenuStatsTitulo;
	public GameObject MenuStatsBarra;
	public GameObject MenuStatsTextos;
	public GameObject MenuStatsSeloDivision;
	public GameObject MenuStatsBack;
	
	public GameObject MenuStatsSeloCor;
	public GameObject MenuStatsSeloNumero;
	
	public UILabel WorldRanking;
	public UILabel TotalPoints;
	public UILabel HigherDivision;
	public UILabel MPVictories;
	public UILabel MPDefeats;
	public UILabel Victories;
	public UILabel Defeats;
	public UILabel GoalsScored;
	public UILabel GoalsConceded;
	
	/// <summary>
	/// Set only when the player is signed in. The handler compares each leaderboard entry against
	/// it.
	/// </summary>
	private string idGPGS;
	
	public void PoeMenu()
	{		
		if(PlayGameServices.isSignedIn())
		{
			GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
			idGPGS = playerInfo.playerId;
			
			PlayGameServices.loadScoresForLeaderboard("LEADERBOARD_POINTS_ID", GPGLeaderboardTimeScope.AllTime, false, false);
		}	
		else
		{
			WorldRanking.text = "-";	
		}
		
		// Subscribed on every call, signed in or not. Two PoeMenu calls without a TiraMenu between
		// them would add the handler twice.
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;	
		
		MenuStatsBarra.transform.localScale = new Vector3(0,1,1);
		MenuStatsTitulo.transform.localScale = Vector3.zero;
		MenuStatsTextos.transform.localScale = Vector3.zero;
		MenuStatsSeloDivision.transform.localScale = Vector3.zero;
		MenuStatsBack.transform.localScale = Vector3.zero;	
		
		MenuStatsSeloCor.GetComponent<CoresDivisions>().MudaCor();
		
		// The badge number comes from OpcoesDeJogo.Instance.divisao, not from storage like the
		// labels below.
		MenuStatsSeloNumero.GetComponent<UILabel>().text = OpcoesDeJogo.Instance.divisao.ToString();
		
		//Organiza em escala
		iTween.ScaleTo (MenuStatsBarra,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
		iTween.ScaleTo (MenuStatsTitulo,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));			
		iTween.ScaleTo (MenuStatsTextos,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuStatsSeloDivision,iTween.Hash("scale",new Vector3(1,1,1),"time",0.7f,"easeType","easeOutBack"));	
		iTween.ScaleTo (MenuStatsBack,iTween.Hash("scale",new Vector3(1,1,1),"time",0.7f,"easeType","easeOutBack"));	
		
		// Points are read from the encrypted tag, while DivisaoAtual below is read unencrypted
		// from the same file.
		TotalPoints.text = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos").ToString();
		
		HigherDivision.text = ES2.Load<int>("pinhockey.txt?tag=DivisaoAtual").ToString();
		
		MPVictories.text = P31Prefs.getInt("partidasGanhasMP").ToString();
		
		MPDefeats.text = P31Prefs.getInt("partidasPerdidasMP").ToString();
		
		Victories.text = P31Prefs.getInt("partidasGanhas").ToString();
		
		Defeats.text = P31Prefs.getInt("partidasPerdidas").ToString();
		
		GoalsScored.text = P31Prefs.getInt("golsFavor").ToString();
		
		GoalsConceded.text = P31Prefs.getInt("golsContra").ToString();
	}
	
	public void TiraMenu()
	{	
		// Removed first, so scores that arrive after closing no longer write to WorldRanking.
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
		
		iTween.ScaleTo (MenuStatsBarra,iTween.Hash("scale",new Vector3(0,1,1),"time",0.3f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuStatsTitulo,iTween.Hash("scale",new Vector3(0,0,1),"time",0.2f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuStatsTextos,iTween.Hash("scale",new Vector3(0,0,1),"time",0.3f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuStatsSeloDivision,iTween.Hash("scale",new Vector3(0,0,1),"time",0.4f,"easeType","easeInBack"));
		iTween.ScaleTo (MenuStatsBack,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easeType","easeInBack"));
	}
	
	
	private void loadScoresSucceededEvent( List<GPGScore> scores )
	{
		// Every entry is scanned. If none matches the stored id, WorldRanking keeps its previous
		// text.
		foreach( var score in scores )
		{
			if(score.playerId == idGPGS)
			{	
				// Ranks ending in 1, 2 and 3 get st, nd and rd, but 11 to 13 get th like every
				// other rank, for example 4 becomes "4th" and 22 "22nd".
				if(score.rank % 10 == 1 && score.rank % 100 != 11)
				{
					WorldRanking.text = score.rank+"st";
				}
				else if(score.rank % 10 == 2 && score.rank % 100 != 12)
				{	
					WorldRanking.text = score.rank+"nd";
				}
				else if(score.rank % 10 == 3 && score.rank % 100 != 13)
				{	
					WorldRanking.text = score.rank+"rd";
				}
				else
				{
					WorldRanking.text = score.rank+"th";	
				}
			}
		}
	}
}
