/*
 * Runs a two-player friend challenge over a real-time multiplayer room. When the room connects, it
 * sends this player's profile and a randomly picked stage, shows the opponent's profile when it
 * arrives, and counts down into a level. The handlers are subscribed in OnEnable and removed in
 * OnDisable, and each acts only while OpcoesDeJogo.Instance.CHALLENGE is set. perderPontos marks a
 * match in progress, so pausing the app during one records a loss. Receiving data starts
 * IniciaJogo, which starts the one-second CronometroInicio ticks. The server loads its own
 * levelName; the other side loads the stage it received.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Collections.Generic;

public class ProcuraVS : MonoBehaviour {
	public GameObject promptSkillsAdversario,promptEsperaInicio,promptBotoesVS;
	public UILabel tempoBuscaInicio,divisaoTextoOP;
	public GameObject SeloOP;
	public UISprite escudoTimeOP;
	public UILabel nomeGCP2;
	public UITexture fotoFaceOP;
	private int skillOP1,skillOP2,skillOP3,skillOP4;
	private int perderPontos,jaPerdeu,divisaoOP=10,desconectou;
	public AudioSource beep;
	public int tempoInicio=5;
	private int qualFase;
	private string levelName;
	public string fase,idConvite;

	void Start () {
		// Random.Range with ints excludes the upper bound, so the draw is 0 to 99999.
		// receivedRawData compares it with the opponent's draw to set SERVER.
		OpcoesDeJogo.Instance.SorteioServer=Random.Range(0,100000);
	}

	void OnEnable(){
		GPGMultiplayerManager.onRoomConnectedEvent+=onRoomConnectedEvent;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent+=onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent+=onDisconnectedFromRoomEvent;
	}
	void OnDisable(){
		// Clearing the flag here keeps a pause after this component is disabled from counting as a
		// lost match.
		perderPontos=0;
		CancelInvoke("CronometroInicio");
		GPGMultiplayerManager.onRoomConnectedEvent-=onRoomConnectedEvent;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent-=onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent-=onDisconnectedFromRoomEvent;
	}
	/// <summary>
	/// Only a friend challenge is this script's; the division search has its own handlers. The profile
	/// is sent in the order receivedRawData reads it.
	/// </summary>
	void onRoomConnectedEvent(GPGRoom room,GPGRoomUpdateStatus status){
		if(!OpcoesDeJogo.Instance.CHALLENGE)return;
		if(status!=GPGRoomUpdateStatus.Ok){
			matchmakerFailed(status.ToString());
			return;
		}
		// This runs before serialization so that levelName is already chosen when it is sent as
		// the last field.
		matchmakerFoundMatch(2);
		UnitySerializer ser=new UnitySerializer();
		ser.Serialize(OpcoesDeJogo.Instance.SorteioServer);
		ser.Serialize(OpcoesDeJogo.Instance.pontos);
		ser.Serialize(OpcoesDeJogo.Instance.TIMEP1);
		ser.Serialize(ES2.Load<int>(Funcoes.dataPath+"tag=skill1"));
		ser.Serialize(ES2.Load<int>(Funcoes.dataPath+"tag=skill2"));
		ser.Serialize(ES2.Load<int>(Funcoes.dataPath+"tag=skill3"));
		ser.Serialize(ES2.Load<int>(Funcoes.dataPath+"tag=skill4"));
		ser.Serialize(PlayerPrefs.GetString("nomeGC"));
		ser.Serialize(levelName);
		GPGMultiplayer.sendReliableRealtimeMessageToAll(ser.ByteArray);
	}
	void onDisconnectedFromRoomEvent(){
		if(OpcoesDeJogo.Instance.CHALLENGE)playerDisconnected("");
	}
	void matchmakerFailed(string error){
		perderPontos=0;
		CancelInvoke("CronometroInicio");
		ControlaMenus.Instance.menuNovo="PromptMenu";
		ControlaMenus.Instance.TrocaMenus();
	}
	void playerConnectionFailed(string error){
		perderPontos=0;
		CancelInvoke("CronometroInicio");
		ControlaMenus.Instance.menuNovo="PromptMenu";
		ControlaMenus.Instance.TrocaMenus();
	}
	void friendRequestControllerFinished(){
		perderPontos=0;
		GameObject.Find("TeamTexto").transform.localScale=new Vector3(1f,1f,1f);
		GameObject.Find("TeamPlayer1").GetComponent<Collider>().enabled=true;
	}
	
	public void matchmakerFoundMatch(int quantidadePlayers){
		// This arms OnApplicationPause, which from now on treats leaving the app as a lost match.
		perderPontos=1;
		iTween.MoveTo(GameObject.Find("Scroll View"),iTween.Hash("position",new Vector3(-2500,0,-200),"time",0.5f,"easeType","easeOutBack","islocal",true));
		foreach(Transform child in GameObject.Find("UIGrid").transform){
			Destroy(child.gameObject);
		}

		AnimaPrompts.Instance.qualPrompt="SelecionaTime";
		AnimaPrompts.Instance.TiraPrompt();
		iTween.ScaleTo(promptBotoesVS,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easeType","easeInBack"));
		OpcoesDeJogo.Instance.MULTIPLAYER=true;
		OpcoesDeJogo.Instance.CHALLENGE=true;
		OpcoesDeJogo.Instance.CPU=false;
		// The int overload returns 1, 2 or 3, so the switch always sets levelName.
		qualFase=Random.Range(1,4);
		switch(qualFase){
			case 1:
				levelName="Dia";
				break;
			case 2:
				levelName="Noite";
				break;
			case 3:
				levelName="Chuva";
				break;
		}
	}
	void playerDisconnected(string playerId){
		StopCoroutine("IniciaJogo");
		CancelInvoke("CronometroInicio");
		// Restoring 5 makes any later countdown start from the full count.
		tempoInicio=5;
		AnimaPrompts.Instance.qualPrompt="OponenteDesconectou";
		AnimaPrompts.Instance.PoePrompt();
	}
	/// <summary>
	/// Fields must be read in the order the sender wrote them: draw, points, team, four skills,
	/// name, stage.
	/// </summary>
	void receivedRawData(string playerId,byte[] data){
		UnitySerializer ser = new UnitySerializer(data);
		int sorteioAdversario=ser.DeserializeInt();
		// The higher draw becomes server.
		if(sorteioAdversario<OpcoesDeJogo.Instance.SorteioServer){
			OpcoesDeJogo.Instance.SERVER=true;
		}else{
			OpcoesDeJogo.Instance.SERVER=false;
		}
		int pontosAdversario=ser.DeserializeInt();
		// The division is integer division before Floor. For example, 250 points gives 250/100 = 2
		// and division 8. Zero or negative points keep the previous divisaoOP, which starts at 10.
		if (pontosAdversario>0){
			divisaoOP=(int)(10-Mathf.Floor(pontosAdversario/100));
		}
		SeloOP.GetComponent<CoresDivisions>().MudaCorOP(divisaoOP);
		divisaoTextoOP.text=divisaoOP.ToString();

			string adversario=ser.DeserializeString();
			OpcoesDeJogo.Instance.TIMECPU=adversario;
		escudoTimeOP.spriteName="TIME-"+adversario;
			skillOP1=ser.DeserializeInt();
			OpcoesDeJogo.Instance.skillOP1=skillOP1;
			skillOP2=ser.DeserializeInt();
			OpcoesDeJogo.Instance.skillOP2=skillOP2;
			skillOP3=ser.DeserializeInt();
			OpcoesDeJogo.Instance.skillOP3=skillOP3;
			skillOP4=ser.DeserializeInt();
			OpcoesDeJogo.Instance.skillOP4=skillOP4;
			VerificaSkillsOP();
			string nomeGC=ser.DeserializeString();
			OpcoesDeJogo.Instance.nomeGCOP=nomeGC;
			nomeGCP2.text=nomeGC;
			fase=ser.DeserializeString();
			// Any stage name other than the three known ones falls back to the stage this side
			// drew.
			if(fase!="Dia" && fase!="Noite" && fase!="Chuva"){
				fase=levelName;
			}

			StartCoroutine("IniciaJogo");
	}
	
	void onRealTimeMessageReceivedEvent(string senderParticipantId,byte[] data){
		if(OpcoesDeJogo.Instance.CHALLENGE)receivedRawData(senderParticipantId,data);
	}

	IEnumerator IniciaJogo(){
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(promptSkillsAdversario,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easeType","easeOutBack"));
		iTween.ScaleTo(promptEsperaInicio,iTween.Hash("scale",new Vector3(1,1,1),"time",0.9f,"easeType","easeOutBack"));
		// The first tick comes one second after this call, which is 1.5 s after the data arrived.
		// With tempoInicio at 5, the level loads on the fifth tick.
		InvokeRepeating("CronometroInicio",1.0f,1.0f);
	}
	public void CronometroInicio(){
		beep.Play();
		tempoInicio--;
		tempoBuscaInicio.text=tempoInicio.ToString();
		// When 2 seconds remain, the music fades to silence over one second, so it is quiet before
		// the level loads.
		if (tempoInicio==2){
			iTween.AudioTo(GameObject.Find("Musica"),iTween.Hash("volume",0,"time",1));
		}
		if(tempoInicio<=0){
			CancelInvoke("CronometroInicio");
			Destroy(ControlaMenus.Instance);
			Destroy(AnimaPrompts.Instance);
			System.GC.Collect();
			// Both sides end up on the server's stage only if the received fase matches the
			// server's levelName. The server uses its own draw and the client uses what it was
			// sent.
			if (OpcoesDeJogo.Instance.SERVER==true){
				Application.LoadLevel(levelName);
			}else{
				Application.LoadLevel(fase);
			}
		}
	}

	void VerificaSkillsOP(){
		PintaBarrasSkill(1,skillOP1);
		PintaBarrasSkill(2,skillOP2);
		PintaBarrasSkill(3,skillOP3);
		PintaBarrasSkill(4,skillOP4);
	}
	/// <summary>
	/// Colors bars named S{linha}B{i}P2 yellow for i from 1 to quantidade and stops at the first
	/// missing bar. For example, linha 2 with quantidade 3 colors S2B1P2, S2B2P2 and S2B3P2. A
	/// quantidade of zero or less colors nothing.
	/// </summary>
	private void PintaBarrasSkill(int linha,int quantidade){
		for (int i=1;i<=quantidade;i++){
			GameObject barra=GameObject.Find("S"+linha+"B"+i+"P2");
			if (barra==null){
				break;
			}
			UISprite sprite=barra.GetComponent<UISprite>();
			if (sprite!=null){
				sprite.color=new Color(1,1,0,1);
			}
		}
	}
	void OnApplicationPause(bool paused) {
        // The paused argument is not checked, so the first pause or resume event during a match
        // triggers this. jaPerdeu ensures the loss is counted only once, since nothing shown here
        // clears it.
        if (perderPontos==1 && jaPerdeu==0){
			StopCoroutine("IniciaJogo");
			CancelInvoke("CronometroInicio");
			tempoInicio=5;
			Loading.Instance.ReduzLoading();
			jaPerdeu=1;
			P31Prefs.setInt("partidasPerdidasMP",P31Prefs.getInt("partidasPerdidasMP")+1);

			Application.LoadLevel("Menu");
		}
    }

}
