/*
 * Runs online matchmaking for a wagered match. It opens a Play Games room and counts down a
 * 60-second search. On connection it debits the bet, picks a stage and sends this player's profile
 * to the opponent. The received profile fills the opponent panel and decides which side is server
 * by comparing random draws. It then starts a 5-second countdown that loads the stage scene.
 * Handlers are added in IniciaBuscaIOS and removed by Desabilita or OnDisable, and the timers and
 * the perderPontos and jaPerdeu flags are shared by all handlers; pausing the app after connecting
 * records a loss, and playerDisconnected records a win.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class ProcuraOD : MonoBehaviour {
	
	
	public GameObject promptBusca,promptSkillsAdversario,promptEsperaInicio,promptRetry;
	public UILabel tempoBusca,tempoBuscaInicio,divisaoTextoOP;
	public GameObject SeloOP;
	public UISprite escudoTimeOP;
	public UILabel nomeGCP2;
	public UITexture fotoFaceOP;
	/// <summary>
	/// Opponent skill levels read from its message; VerificaSkillsOP colors that many bars for each
	/// one.
	/// </summary>
	int skillOP1, skillOP2, skillOP3, skillOP4;
	/// <summary>
	/// Seconds left in the search; Cronometro counts it down and NotFound runs when it reaches
	/// zero.
	/// </summary>
	public int tempo = 60;
	/// <summary>
	/// Seconds in the pre-match countdown; every reset sets it to 5.
	/// </summary>
	public int tempoInicio = 6;
	/// <summary>
	/// perderPontos becomes 1 once a room connects, so pausing the app from then on costs the
	/// match; jaPerdeu makes the loss or disconnect handling run only once.
	/// </summary>
	int perderPontos, pontos, moedas, jaPerdeu, desconectou;
	/// <summary>
	/// Opponent division shown on its badge; it stays at its previous value, 10 at first, when the
	/// received points are 0 or less.
	/// </summary>
	int divisaoOP = 10;
	
	public AudioSource beep;
	
	/// <summary>
	/// qualFase is the random stage pick and levelName its scene name; fase holds the scene name
	/// received from the opponent.
	/// </summary>
	int qualFase;
	string levelName;
	public string fase;
	public string idConvite;

	void Start()
	{
		
		// Random draw from 0 to 99999 that is sent to the opponent; the side with the larger draw
		// becomes server.
		OpcoesDeJogo.Instance.SorteioServer = Random.Range(0,100000);
		}


	public void IniciaBuscaIOS()
	{
		perderPontos = 0;
		jaPerdeu = 0;
		OpcoesDeJogo.Instance.CHALLENGE = false;
		tempo = 60;
		tempoInicio = 5;
		tempoBusca.text = tempo.ToString();
		tempoBuscaInicio.text = tempoInicio.ToString();
		
		// Each += adds another handler, so Desabilita must run before this method is called again.
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onRoomConnectedEvent += onRoomConnectedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent += onDisconnectedFromRoomEvent;
		GPGMultiplayer.createRoomProgrammatically(1, 1, 0, 1);
		InvokeRepeating("Cronometro", 1f,  1f);			
	
	}
	
/// <summary>
/// Performs the same cleanup as Desabilita, so a disabled object leaves no handler on the static
/// room events and no timer running.
/// </summary>
void OnDisable()
	{
		perderPontos = 0;
		CancelInvoke("Cronometro");	
		CancelInvoke("CronometroInicio");
		tempo = 60;
		tempoInicio = 5;
		
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onRoomConnectedEvent -= onRoomConnectedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent -= onDisconnectedFromRoomEvent;
		
	}

		
	public void Desabilita()
	{	
		perderPontos = 0;
		CancelInvoke("Cronometro");	
		CancelInvoke("CronometroInicio");
		tempo = 60;
		tempoInicio = 5;
		
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
		GPGMultiplayerManager.onRoomConnectedEvent -= onRoomConnectedEvent;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent -= onDisconnectedFromRoomEvent;
		
	}
	
	/// <summary>
	/// Aborts the search on a connection error, restoring timer values and switching to PromptMenu.
	/// </summary>
	void playerConnectionFailedEvent( string error )
	{
		perderPontos = 0;
		CancelInvoke("CronometroInicio");
		CancelInvoke("Cronometro");
		tempo = 60;
		tempoInicio = 5;
		ControlaMenus.Instance.menuNovo = "PromptMenu";
		ControlaMenus.Instance.TrocaMenus();
	}
	
	/// <summary>
	/// Hides the retry prompt, restarts the search through IniciaBuscaIOS and brings back the
	/// search prompt.
	/// </summary>
	public void Retry(){
		tempo = 60;
		tempoInicio = 5;
		perderPontos = 0;
		iTween.ScaleTo(promptRetry,iTween.Hash("scale",new Vector3(0,0,1),"time",0.2f,"easeType","easeInBack"));	
		
		IniciaBuscaIOS();
		iTween.ScaleTo(promptBusca,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));	
			
	}

/// <summary>
/// Marks the match as joined, hides the search prompt and debits the bet like onRoomConnectedEvent,
/// but it picks a stage from 1 to 3 and sends no profile.
/// </summary>
public void playerConnected( string playerId )
	{
		perderPontos = 1;
		iTween.ScaleTo(promptBusca,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easeType","easeInBack"));
		OpcoesDeJogo.Instance.MULTIPLAYER = true;
		
		// Example: 500 coins with ODaposta 100 saves 400 to the encrypted store and to
		// OpcoesDeJogo.moedas.
		int moedasAtuais = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
		ES2.Save(moedasAtuais - OpcoesDeJogo.Instance.ODaposta,"pinhockey.txt?encrypt=true&tag=moedas");
		OpcoesDeJogo.Instance.moedas = moedasAtuais - OpcoesDeJogo.Instance.ODaposta;
		// comSom false makes this refresh silent; it is set back to true right after.
		AtualizaMoedas.Instance.comSom = false;
		AtualizaMoedas.Instance.Atualiza();
		AtualizaMoedas.Instance.comSom = true;
		
		qualFase = Random.Range (1,4);
		switch (qualFase)
		{
			case 1:
			levelName = "Dia";
			break;
			case 2:
			levelName = "Noite";
			break;
			case 3:
			levelName = "Chuva";
			break;
		}
	}
	
/// <summary>
/// Once the room is up, stops the search timer so it cannot time out, then sends this player's
/// profile to the room and debits the bet.
/// </summary>
public void onRoomConnectedEvent( GPGRoom room, GPGRoomUpdateStatus status )
{
	perderPontos = 1;
	CancelInvoke("Cronometro");
	iTween.ScaleTo(promptBusca,iTween.Hash("scale",new Vector3(0,0,1),"time",0.5f,"easeType","easeInBack"));
	OpcoesDeJogo.Instance.MULTIPLAYER = true;
	
	// Integer Random.Range excludes the upper bound, so qualFase is 1 to 4, and both 1 and 4 give
	// Dia.
	qualFase = Random.Range (1,5);
	switch (qualFase)
	{
		case 1:
		levelName = "Dia";
		break;
		case 2:
		levelName = "Noite";
		break;
		case 3:
		levelName = "Chuva";
		break;
		case 4:
		levelName = "Dia";
		break;
		case 5:
		levelName = "Dia";
		break;
	}
	
	// Message layout, in order: draw, points, team, four skills, player name, IdFace or "-", level
	// name; a reader must take the fields in this same order.
	UnitySerializer serializer = new UnitySerializer();
								serializer.Serialize (OpcoesDeJogo.Instance.SorteioServer);
								serializer.Serialize (OpcoesDeJogo.Instance.pontos);
								serializer.Serialize (OpcoesDeJogo.Instance.TIMEP1);
								serializer.Serialize (ES2.Load<int>("pinhockey.txt?tag=skill1")); //skill1
								serializer.Serialize (ES2.Load<int>("pinhockey.txt?tag=skill2")); //skill2
								serializer.Serialize (ES2.Load<int>("pinhockey.txt?tag=skill3")); //skill3
								serializer.Serialize (ES2.Load<int>("pinhockey.txt?tag=skill4")); //skill4
								serializer.Serialize (PlayerPrefs.GetString("nomeGC"));
								if (PlayerPrefs.HasKey("IdFace"))
									serializer.Serialize (PlayerPrefs.GetString("IdFace"));
								else
									serializer.Serialize ("-");
								serializer.Serialize (levelName);
								
								
								byte[] buffer = serializer.ByteArray;
								
								
								GPGMultiplayer.sendReliableRealtimeMessageToAll (buffer);
								
								//MOEDAS
								
								int moedasAtuais = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
								ES2.Save(moedasAtuais - OpcoesDeJogo.Instance.ODaposta,"pinhockey.txt?encrypt=true&tag=moedas");
								OpcoesDeJogo.Instance.moedas = moedasAtuais - OpcoesDeJogo.Instance.ODaposta;
								AtualizaMoedas.Instance.comSom = false;
								AtualizaMoedas.Instance.Atualiza();
								AtualizaMoedas.Instance.comSom = true;
		}
	
	/// <summary>
	/// Leaving the room shows the disconnect prompt and searches again; Desabilita runs before
	/// Retry so the handlers are not added twice.
	/// </summary>
	void onDisconnectedFromRoomEvent()
	{
		CancelInvoke("CronometroInicio");	
		tempoInicio = 5;
		AnimaPrompts.Instance.qualPrompt = "OponenteDesconectou";
		AnimaPrompts.Instance.PoePrompt();
		
		Desabilita();
		Retry();
	}

/// <summary>
/// Reads an opponent profile and fills the opponent panel, then starts the match countdown.
/// </summary>
void receivedRawData(string playerId, byte[] data)
	{
		UnitySerializer deserializer = new UnitySerializer(data);
		
		int sorteioAdversario = deserializer.DeserializeInt();
		
		// The side whose own draw is larger is server; equal draws leave SERVER false.
		if (sorteioAdversario < OpcoesDeJogo.Instance.SorteioServer)
			OpcoesDeJogo.Instance.SERVER = true;
		else
			OpcoesDeJogo.Instance.SERVER = false;
			
			//PONTOS
		pontos = deserializer.DeserializeInt();
			// Example: 350 points gives 350/100 = 3 by integer division, so the division is 7.
			if (pontos > 0)
			divisaoOP = (int) (10 - Mathf.Floor(pontos/100));
			
			SeloOP.GetComponent<CoresDivisions>().MudaCorOP(divisaoOP);
			divisaoTextoOP.text = divisaoOP.ToString();
		
		string s = deserializer.DeserializeString();
		OpcoesDeJogo.Instance.TIMECPU = s;
		escudoTimeOP.spriteName = "TIME-"+s;
		
		//skills
		
		skillOP1 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP1 = skillOP1;
		skillOP2 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP2 = skillOP2;
		skillOP3 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP3 = skillOP3;
		skillOP4 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP4 = skillOP4;
		VerificaSkillsOP();
		
		s = deserializer.DeserializeString();
		OpcoesDeJogo.Instance.nomeGCOP = s;
		
		
		nomeGCP2.text = s;
		
		fase = deserializer.DeserializeString();
		
		StartCoroutine("IniciaJogo");
	}

/// <summary>
/// Decodes the message built in onRoomConnectedEvent, taking the fields in the same order.
/// </summary>
void onRealTimeMessageReceivedEvent( string senderParticipantId, byte[] data )
	{
		UnitySerializer deserializer = new UnitySerializer(data);
		
		int sorteioAdversario = deserializer.DeserializeInt();
		
		if (sorteioAdversario < OpcoesDeJogo.Instance.SorteioServer)
			OpcoesDeJogo.Instance.SERVER = true;
		else
			OpcoesDeJogo.Instance.SERVER = false;
			
			//PONTOS
			pontos = deserializer.DeserializeInt();
			if (pontos > 0)
			divisaoOP = (int) (10 - Mathf.Floor(pontos/100));
			
			SeloOP.GetComponent<CoresDivisions>().MudaCorOP(divisaoOP);
			divisaoTextoOP.text = divisaoOP.ToString();
			
		string s = deserializer.DeserializeString();
		OpcoesDeJogo.Instance.TIMECPU = s;
		escudoTimeOP.spriteName = "TIME-"+s;
		
		skillOP1 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP1 = skillOP1;
		skillOP2 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP2 = skillOP2;
		skillOP3 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP3 = skillOP3;
		skillOP4 = deserializer.DeserializeInt();
		OpcoesDeJogo.Instance.skillOP4 = skillOP4;
		VerificaSkillsOP();
		
		s = deserializer.DeserializeString();
		OpcoesDeJogo.Instance.nomeGCOP = s;
		
		nomeGCP2.text = s;
		
		// Reads past the IdFace field.
		deserializer.DeserializeString();
		fase = deserializer.DeserializeString();
		
		StartCoroutine("IniciaJogo");
	}

	/// <summary>
	/// Waits half a second, shows the opponent skills and wait prompts, then ticks CronometroInicio
	/// every second.
	/// </summary>
	IEnumerator IniciaJogo()
	{
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(promptSkillsAdversario,iTween.Hash("scale",new Vector3(1,1,1),"time",0.6f,"easeType","easeOutBack"));
		iTween.ScaleTo(promptEsperaInicio,iTween.Hash("scale",new Vector3(1,1,1),"time",0.9f,"easeType","easeOutBack"));
		InvokeRepeating("CronometroInicio", 1f,  1f);	
		}
		
		
	/// <summary>
	/// Ticks once a second during the search; at zero it tears the search down and shows the retry
	/// prompt.
	/// </summary>
	public void Cronometro()
	{
	tempo--;
	tempoBusca.text = tempo.ToString();
	if (tempo <= 0)
		{
		Desabilita();
		NotFound();
		CancelInvoke("Cronometro");			
		}
		
	}
	
	/// <summary>
	/// Beeps every second; counting down from 5, the music fades over one second at 2 and the scene
	/// loads at 0.
	/// </summary>
	public void CronometroInicio()
	{
	beep.Play();
	tempoInicio--;
	tempoBuscaInicio.text = tempoInicio.ToString();
	if (tempoInicio == 2)
		{
		iTween.AudioTo (GameObject.Find ("Musica"),iTween.Hash("volume", 0, "time", 1));
		}
	if (tempoInicio <= 0)
		{
		CancelInvoke("CronometroInicio");
		//trocar pra scene
		Destroy (ControlaMenus.Instance);
		Destroy (AnimaPrompts.Instance);
		System.GC.Collect();
		// The server loads its own stage; a client loads the received one if it is a known scene
		// name, and otherwise its own pick.
		if (OpcoesDeJogo.Instance.SERVER==true)
			Application.LoadLevel(levelName);
		else if (FaseConhecida(fase))
			Application.LoadLevel(fase);
		else
			Application.LoadLevel(levelName);
		}
		
	}
	
	/// <summary>
	/// True only for the three stage scene names used in this class.
	/// </summary>
	bool FaseConhecida(string nome)
	{
		return nome == "Dia" || nome == "Noite" || nome == "Chuva";
	}
	
	/// <summary>
	/// Shrinks the search prompt and grows the retry prompt.
	/// </summary>
	void NotFound(){
		iTween.ScaleTo(promptBusca,iTween.Hash("scale",new Vector3(0,0,1),"time",0.2f,"easeType","easeInBack"));	
		iTween.ScaleTo(promptRetry,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));	
	}
	
	/// <summary>
	/// For each skill n above 0, colors bars B1 through Bn of that skill yellow; for example,
	/// skillOP2 = 3 colors S2B1P2, S2B2P2 and S2B3P2, and a missing bar ends that skill's loop.
	/// </summary>
	void VerificaSkillsOP(){
	
		if (skillOP1>0)
		{
			for(int i=1;i<=skillOP1;i++){
				GameObject barra = GameObject.Find("S1B"+ i.ToString() +"P2");
				if (barra == null) break;
				barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
			}
		}
		
		if (skillOP2>0)
		{
			for(int i=1;i<=skillOP2;i++){
				GameObject barra = GameObject.Find("S2B"+ i.ToString() +"P2");
				if (barra == null) break;
				barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
			}
		}
		
		if (skillOP3>0)
		{
			for(int i=1;i<=skillOP3;i++){
				GameObject barra = GameObject.Find("S3B"+ i.ToString() +"P2");
				if (barra == null) break;
				barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
			}
		}
		
		if (skillOP4>0)
		{
			for(int i=1;i<=skillOP4;i++){
				GameObject barra = GameObject.Find("S4B"+ i.ToString() +"P2");
				if (barra == null) break;
				barra.GetComponent<UISprite>().color = new Color(1,1,0,1);
			}
		}
		
	}
	
	/// <summary>
	/// Guarded by jaPerdeu so that this method and OnApplicationPause act only once: it stops the
	/// coroutine and timers, shows the disconnect prompt and counts a multiplayer win.
	/// </summary>
	void playerDisconnected(string playerId)
	{
		if (jaPerdeu == 0){
		jaPerdeu = 1;
		StopCoroutine("IniciaJogo");
		CancelInvoke("Cronometro");	
		CancelInvoke("CronometroInicio");
		tempo = 60;
		tempoInicio = 5;
		perderPontos = 0;
		
		AnimaPrompts.Instance.qualPrompt = "OponenteDesconectou";
		AnimaPrompts.Instance.PoePrompt();
		
		//ANALYTICS
		
		Prime31.P31Prefs.setInt("partidasGanhasMP",Prime31.P31Prefs.getInt("partidasGanhasMP")+1);
		}
	}
	
	
	
	/// <summary>
	/// Runs for either value of paused; after connection, with perderPontos at 1, the first call
	/// counts a multiplayer loss, updates points, submits the score when signed in and returns to
	/// PromptMenu.
	/// </summary>
	void OnApplicationPause(bool paused) {
		
		
		if (perderPontos == 1)
		{
			if (jaPerdeu == 0)
				{
				jaPerdeu = 1;
				
				StopCoroutine("IniciaJogo");
				CancelInvoke("Cronometro");	
				CancelInvoke("CronometroInicio");
				tempo = 60;
				tempoInicio = 5;
				Loading.Instance.ReduzLoading();
				desconectou = 1;
				// Removing the handlers here keeps further room events from reaching this match.
				Desabilita();
				
				//ANALYTICS
				Prime31.P31Prefs.setInt("partidasPerdidasMP",Prime31.P31Prefs.getInt("partidasPerdidasMP")+1);
				
				AtualizaPontos.Instance.Atualiza();
				
				if (PlayGameServices.isSignedIn())
				{
				PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, string.Empty);
				}
				
				
				
				Loading.Instance.FechaLoading();
				ControlaMenus.Instance.menuNovo = "PromptMenu";
				ControlaMenus.Instance.TrocaMenus();
				}
			
		}
	}
		
}
