/*
 * Runs a single-player pin hockey match against the computer from the object that gets shot, using
 * its own Rigidbody. It reads a shared options object and drives the power meter, shots, turn
 * switching, goalkeepers, clock, scoring, out-of-bounds restarts and end-of-match screens. Awake
 * loads team textures and turns the component off in multiplayer. Start tunes meter speed, shot
 * lift and goalie speed from skills and the saved round, and an opening camera fade then calls
 * TiraFadeCPU, which releases the controls. Each Update branches on whether the Rigidbody is
 * asleep: at rest it runs the meter and, once per shot, swaps the turn and may start JogadaCPU;
 * while it moves it runs the clock and lets the goalkeepers track it. Trigger and collision
 * callbacks detect goals, exits and hits, coroutines restore play after delays, and integer flags
 * such as travado, iniciado and controle keep these steps in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most state is held in public int fields used as 0/1 flags; as public fields they can be
/// overridden in the inspector, so the defaults here only apply to a fresh component.
/// </summary>
public class Jogo : MonoBehaviour {

	/// <summary>
	/// Current shot power. While the puck rests, Update sweeps it between 10 and 150 and DoInput
	/// turns it into launch velocity; the CPU writes its own chosen value here too.
	/// </summary>
	public int forca = 10;
	/// <summary>
	/// Sweep direction for forca: 1 counts up, 0 counts down; Update flips it when forca reaches
	/// 150 or 10.
	/// </summary>
	public int forcacontrol = 1;

	/// <summary>
	/// Tutorial stage: 1 freezes the power meter and the auto-shot clock in Update, 2 is set by
	/// TerminaTutorial and lets them run, and 0 is set in Start when the saved tutorial tag is not
	/// 1.
	/// </summary>
	public int qualTutorial = 1;
	[Header("OUTROS _________________")]
	public int iniciado = 1;
	/// <summary>
	/// Gate for JogadaCPU: Update only starts a CPU shot while this is 0. Goals set it according to
	/// the scoring side and DoInput clears it after every shot.
	/// </summary>
	public int travaCPU = 1;
	/// <summary>
	/// Whose turn it is: 1 the human, 2 the CPU. Flipped by Update once each shot comes to rest and
	/// forced by goals.
	/// </summary>
	public int jogador = 1;
	public int meuJogador = 1;
	public Transform cam;
	/// <summary>
	/// Added to varTempoChute once per frame on the human's turn; when the sum reaches 1 the shot
	/// fires automatically. It is per frame, not per second: at 0.0012 it takes about 834 frames,
	/// roughly 14 s at 60 fps.
	/// </summary>
	private float taxaTempoChute = 0.0012f;
	/// <summary>
	/// Meter sweep speed: each frame forca moves by round(deltaTime*2.2*taxaForca). Start
	/// recomputes it from skill1.
	/// </summary>
	public int taxaForca = 110;
	/// <summary>
	/// Match clock in seconds, counted down only in Update's non-resting branch while iniciado is
	/// 1, which is while a shot is in flight; clamped at 0.
	/// </summary>
	public float t = 60;
	/// <summary>
	/// 1 once the CPU has shot this turn, so JogadaCPU shoots at most once until a human shot or a
	/// goal reset sets it back to 0.
	/// </summary>
	private int controleChutePC = 1;
	/// <summary>
	/// Lerp speeds for the human's and the CPU's goalkeeper tracking the puck; Start sets them from
	/// skill3, the saved round and the tutorial flag.
	/// </summary>
	private float rapidezGoleiro = 3;
	private float rapidezGoleiroPC = 3;
	public CamMove camScript;
	/// <summary>
	/// Divisor bounds for the vertical part of a human shot: DoInput picks a random divisor between
	/// two of these and lifts the puck by forca divided by it, so larger bounds give a flatter
	/// shot. Start shifts forca1 to forca4 by skill2; forca5 stays 10.
	/// </summary>
	private float forca1 = 3.2f;
	private float forca2 = 4.7f;
	private float forca3 = 6.3f;
	private float forca4 = 8.2f;
	private float forca5 = 10f;
	private GameObject objeto;
	/// <summary>
	/// Shared options object found by name in Awake; every Unity callback here checks its CPU flag
	/// before acting.
	/// </summary>
	private OpcoesDeJogo opcoes;
	
	[Header("CONTROLES E PLACAR  _____")]
	public UISprite NGUItraco;
	public UISprite NGUIbarra;
	public UIButton NGUIchute;
	/// <summary>
	/// Filled from varTempoChute to show the auto-shot clock.
	/// </summary>
	public UISprite tempoChute;
	public GameObject tempoChuteOP;
	public UILabel NGUIplacar;
	public UISprite NGUIflag1;
	public UISprite NGUIflag2;
	public GameObject NGUIplacarFundo;
	/// <summary>
	/// Turn markers beside each team on the scoreboard; Update shows one and hides the other
	/// according to jogador.
	/// </summary>
	public GameObject NGUIplacarTimeP1Marcacao;
	public GameObject NGUIplacarTimeCPUMarcacao;
	public GameObject NGUIpause;
	public UILabel NGUItempoJogo;
	public UILabel NGUINomeP1;
	public UILabel NGUINomeCPU;
	public GameObject animaBarra;
	public GameObject animaBarraMenor;
	/// <summary>
	/// Tutorial overlay; Start dims it to 0.3 alpha when the tutorial is active and TiraFadeCPU
	/// scales it in.
	/// </summary>
	public GameObject NGUIbloqueio;
	public GameObject NomesGC;
	/// <summary>
	/// Coin display; hidden in Start and scaled back in on each end-of-match screen.
	/// </summary>
	public GameObject minhasMoedas;
	
	[Header("AVISOS _________________")]
	public UISprite NGUIgoal;
	public UILabel NGUIfora;
	public UILabel NGUIgoldenGoal;
	
	[Header("TELA WIN CPU ___________")]
	public GameObject promptWin;
	public UISprite NGUIflagWin1;
	public UISprite NGUIflagWin2;
	public UILabel NGUIPlacarWin;
	public UILabel NGUIPrize;
	
	[Header("TELA LOSE CPU __________")]
	public UISprite NGUIflagLose1;
	public UISprite NGUIflagLose2;
	public UILabel NGUIPlacarLose;
	public GameObject promptLose;
	
	[Header("TELA CAMPEAO ___________")]
	public GameObject promptCampeao;
	public UILabel NGUIPrizeCampeao;
	
	[Header("PARTICULAS _____________")]
	public ParticleEmitter particulas1;
	public ParticleEmitter particulasBola;
	public ParticleEmitter particulasTacada;
	
	[Header("TUTORIAL _______________")]
	public GameObject promptTutorial;
	public UILabel textoTutorial;
	public GameObject maoTutorial;
	
	/// <summary>
	/// 1 while the puck cannot be shot: set when a shot starts, while it moves, on goals, exits and
	/// at the end; the once-per-rest block in Update clears it.
	/// </summary>
	public int travado;
	/// <summary>
	/// Set to 1 on every frame the puck is moving or play is paused; the first resting frame
	/// afterwards runs the once-per-shot block in Update, which clears it.
	/// </summary>
	public int controle;
	/// <summary>
	/// 1 after the match ends; blocks the meter, shots, scoring and CPU moves.
	/// </summary>
	public int acabou;
	/// <summary>
	/// 1 once time runs out with the scores level; the clock then shows GG, and the first resting
	/// moment after the next goal ends the match because the scores now differ.
	/// </summary>
	public int goldenGoal;
	/// <summary>
	/// 1 when the CPU's own shot went into the goal it defends, which credits P1; JogadaCPU then
	/// leaves travaCPU at 0, and DoInput clears this flag on every shot.
	/// </summary>
	public int golContra;
	/// <summary>
	/// Each goal has three trigger colliders; this flag keeps one goal from being counted more than
	/// once until golFunc clears it after the 3 s reset.
	/// </summary>
	public int foiGol;
	
	/// <summary>
	/// Entering Gol2, Gol22 or Gol23 scores for P1; entering Gol1, Gol12 or Gol13 scores for the
	/// CPU.
	/// </summary>
	public Collider Gol1;
	public Collider Gol12;
	public Collider Gol13;
	public Collider Gol2;
	public Collider Gol22;
	public Collider Gol23;
	public Collider Fora;
	
	/// <summary>
	/// Compared by reference in OnCollisionEnter to choose the hit sound.
	/// </summary>
	public GameObject Trave1;
	public GameObject PinosP1;
	public GameObject PinosP2;
	public GameObject laterais;
	public GameObject vidros;
	/// <summary>
	/// Goals for the human (P1) and the CPU (P2), shown every frame and compared when time runs
	/// out.
	/// </summary>
	public int golsP1;
	public int golsP2;
	
	/// <summary>
	/// Becomes 1 with the first shot; until then a resting puck never triggers a turn swap.
	/// </summary>
	private int jogoiniciou = 0;
	/// <summary>
	/// Set by TiraFadeCPU after the opening fade; until then Update does not enable the human's
	/// shot button.
	/// </summary>
	private int iniciaAnimacoes = 0;
	
	/// <summary>
	/// Progress of the auto-shot clock from 0 to 1; reset on every turn change and whenever the
	/// puck moves.
	/// </summary>
	private float varTempoChute = 0;
	
	public TrailRenderer trail;
	public GameObject fogo;
	public GameObject fogoCopia;
	public ParticleSystem fogosartificio;
	public ParticleSystem fogosartificioCampeao;
	public AudioSource audioGol;
	public AudioSource audioChute;
	public AudioSource audioFora;
	public AudioSource audioBate;
	public AudioSource audioTrave;
	public AudioSource audioAcabou;
	public AudioSource audioTiro;
	public AudioSource audioFogos;
	public AudioSource audioGolExplosao;
    public AudioSource horn;
	public AudioSource orgao;
    public AudioSource musicaGol1;
    public AudioSource musicaGol2;
	public AudioSource slide;
	public Animator animaRede;
	
	/// <summary>
	/// Side the puck left on, snapped to ±11 in x and clamped to ±17 in z; foraFunc uses only the
	/// signs to choose a corner restart.
	/// </summary>
	private float saiuX;
	private float saiuZ;
	
	/// <summary>
	/// Materials for each side's pins and goalkeeper, retextured in Awake from the team names.
	/// </summary>
	public Material pinos1;
	public Material pinos2;
	public Material pinos1goleiro;
	public Material pinos2goleiro;
	
	public GameObject goleiroP1;
	public GameObject goleiroP2;
	private float posicaoX;
	/// <summary>
	/// 0 right after a shot and 1 once that shot's turn swap has run. While it is 0 and the puck
	/// moves, the goalkeepers may chase it.
	/// </summary>
	private int controleBola;
	
	public GiraEstrelas estrela1;
	public GiraEstrelas estrela2;
	public GiraEstrelas estrela3;
	public GiraEstrelas estrela4;
	public GiraEstrelas estrela5;
	public GiraEstrelas estrela6;
	/// <summary>
	/// Random clock second from Start; the organ plays once when the rounded clock equals its
	/// rounded value.
	/// </summary>
	private float tempoOrgao;
	private int jaTocouOrgao = 0;

	/// <summary>
	/// Requires an object named "Opcoes" carrying OpcoesDeJogo in the scene, because every later
	/// callback reads it.
	/// </summary>
	void Awake ( ) {
		objeto = GameObject.Find("Opcoes");
		opcoes = objeto.GetComponent<OpcoesDeJogo>();
		// In multiplayer this component disables itself and clears the CPU flag, so none of its
		// CPU-mode logic runs.
		if(opcoes.MULTIPLAYER == true){
			this.enabled = false;
			opcoes.CPU = false;
			if(opcoes.SERVER != true){
				meuJogador = 2;
			}
			else{
				meuJogador = 1;
			}
		}

		// When signed in to Play Games, uploads the raw save file as a snapshot, keeping whichever
		// copy has the longer playtime on conflict.
		if(Prime31.PlayGameServices.isSignedIn()){
			byte[] current = ES2.LoadRaw("pinhockey.txt"); 
			Prime31.PlayGameServices.saveSnapshot("PinHockey", true, current, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.UseLongestPlaytime);
		}
		// CPU match setup: flags, names and pin textures come from the team names, with the "-B"
		// texture for goalkeepers; a name with no matching resource leaves a null texture.
		if(opcoes.CPU == true){
			Loading.Instance.AbreLoading(1);
			NGUIflag2.spriteName = "TIME-"+opcoes.TIMECPU;
			NGUINomeCPU.text = opcoes.TIMECPU;
			pinos2.SetTexture("_MainTex", Resources.Load(opcoes.TIMECPU, typeof(Texture)) as Texture);
			pinos2goleiro.SetTexture("_MainTex", Resources.Load(opcoes.TIMECPU+"-B", typeof(Texture)) as Texture);
			NGUIflag1.spriteName = "TIME-"+opcoes.TIMEP1;
			pinos1.SetTexture("_MainTex", Resources.Load(opcoes.TIMEP1, typeof(Texture)) as Texture);
			pinos1goleiro.SetTexture("_MainTex", Resources.Load(opcoes.TIMEP1+"-B", typeof(Texture)) as Texture);
			NGUINomeP1.text = opcoes.TIMEP1;
			NGUIgoal.enabled = false;
			NGUIfora.enabled = false;
			// Portuguese and Spanish use a different goal banner sprite with its own size.
			if(PlayerPrefs.GetString("lingua") == "Pt" || PlayerPrefs.GetString("lingua") == "Es"){
				NGUIgoal.SetDimensions(744,286);
				NGUIgoal.spriteName = "GOL";
			}
			tempoChuteOP.transform.localScale = Vector3.zero;
			Gol1.GetComponent<Renderer>().enabled = false;
			Gol2.GetComponent<Renderer>().enabled = false;

			// Fades the crowd audio to 0.7 volume over 3 seconds.
			iTween.AudioTo(GameObject.Find("torcidaSom"),iTween.Hash("volume",0.7f,"time",3));

			// Puck texture is "bola" followed by the saved bolaEmUso number, e.g. 3 gives "bola3".
			GameObject.Find("puck").GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load("bola"+ES2.Load<int>("pinhockey.txt?tag=bolaEmUso"), typeof(Texture)) as Texture);
			// Creates the first fire effect copy, which DoInput plays on top-power shots.
			resetaFogo();
			// Frees assets left loaded before play starts.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
		if(Prime31.PlayGameServices.isSignedIn()){
			byte[] current = ES2.LoadRaw("pinhockey.txt"); 
			Prime31.PlayGameServices.saveSnapshot("PinHockey", true, current, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.UseLongestPlaytime);
		}
	}

	/// <summary>
	/// Runs after Awake; hides every control so they can be tweened in once the opening fade
	/// finishes.
	/// </summary>
	void Start () {
		if(opcoes.CPU == true){
			// Refreshes the coin display silently, then turns its sound back on for later updates.
			AtualizaMoedas.Instance.comSom = false;
			AtualizaMoedas.Instance.Atualiza();
			AtualizaMoedas.Instance.comSom = true;
			animaBarra.transform.localScale = new Vector3(0,1,1);
			animaBarraMenor.transform.localScale = new Vector3(0,1,1);
			// Fades in from full cover over 2 s; on completion iTween calls TiraFadeCPU by name on
			// this object.
			iTween.CameraFadeAdd ();
			iTween.CameraFadeDepth (999999);
			iTween.CameraFadeFrom(iTween.Hash("amount",1,"time",2,"oncomplete","TiraFadeCPU","oncompletetarget",gameObject));
			NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
			NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
			minhasMoedas.transform.localScale = new Vector3(0,0,0);
			NomesGC.transform.localScale = new Vector3(0,0,0);
			NGUIbloqueio.transform.localScale = new Vector3(0,0,0);
			NGUIchute.transform.localScale = new Vector3(0,0,0);
			NGUIbarra.transform.localScale = new Vector3(0,0,0);
			NGUItraco.transform.localScale = new Vector3(0,0,0);
			NGUIplacarFundo.transform.localScale = new Vector3(0,0,0);
			NGUIpause.transform.localScale = new Vector3(0,0,0);
			maoTutorial.transform.localScale = new Vector3(0,0,0);
			// A saved tutorial flag of 1 keeps qualTutorial at its field value (1 by default),
			// which keeps the meter frozen; any other value sets 0 and skips the tutorial.
			if(ES2.Load<int>("pinhockey.txt?tag=tutorial") == 1){
				NGUIbloqueio.GetComponent<UISprite>().alpha = 0.3f;
			}else{
				qualTutorial = 0;
			}
			
			// Skill tuning. Example: skill1 = 5 gives taxaForca 110, skill3 = 5 gives goalie speed
			// 3.5 + 1.2 = 4.7, and skill4 = 6 gives 0.0015 - 0.0005 = 0.001 per frame, about 1000
			// frames to the auto-shot.
			taxaForca = 125-(OpcoesDeJogo.Instance.skill1*3);
			rapidezGoleiro = 3.5f+(OpcoesDeJogo.Instance.skill3*0.24f);
			taxaTempoChute = 0.0015f-(OpcoesDeJogo.Instance.skill4/12000f);
			forca1 =  3.2f+(OpcoesDeJogo.Instance.skill2/8f);
			forca2 = 4.7f+(OpcoesDeJogo.Instance.skill2/10);
			forca3 =  6.3f-(OpcoesDeJogo.Instance.skill2/20);
			forca4 = 8.2f-(OpcoesDeJogo.Instance.skill2/14);
			
			// CPU goalkeeper speed by saved round: rounds 4 to 6 use 2.5, 7 and 8 use 3.0, 9 uses
			// 3.5, and any other round keeps the field default of 3.
			if(ES2.Load<int>("pinhockey.txt?tag=Round") > 3 && ES2.Load<int>("pinhockey.txt?tag=Round") <= 6){
				rapidezGoleiroPC = 2.5f;
			}
			if(ES2.Load<int>("pinhockey.txt?tag=Round") > 6 && ES2.Load<int>("pinhockey.txt?tag=Round") <= 8){
				rapidezGoleiroPC = 3.0f;
			}
			if(ES2.Load<int>("pinhockey.txt?tag=Round") == 9){
				rapidezGoleiroPC = 3.5f;
			}
			// During the tutorial the CPU goalkeeper slows to 1.5 and the human's goalkeeper is
			// one unit faster than the normal formula.
			if(ES2.Load<int>("pinhockey.txt?tag=tutorial") == 1){
				rapidezGoleiroPC = 1.5f;
				rapidezGoleiro = 4.5f+(OpcoesDeJogo.Instance.skill3*0.24f);
			}
			// Organ cue at a clock value between 10 and 50 s, which the 60 s default clock always
			// passes.
			tempoOrgao = Random.Range(10f,50f);
		}
	}
	
	/// <summary>
	/// Called by iTween when the opening fade completes. Sets iniciaAnimacoes so Update may enable
	/// the shot button, then scales in either the match controls or, with the tutorial active, the
	/// tutorial prompt; in that case TerminaTutorial shows the controls later.
	/// </summary>
	private void TiraFadeCPU (){
		if(opcoes.CPU == true){
			iniciaAnimacoes = 1;
			if(ES2.Load<int>("pinhockey.txt?tag=tutorial") != 1){
				iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
				iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
				iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
				iTween.ScaleTo(NGUIpause.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
			}else{
				textoTutorial.text = Localization.Get("Tutorial3");
				NGUIbloqueio.transform.localScale = new Vector3(1,1,1);
				promptTutorial.transform.localScale = Vector3.zero;
				promptTutorial.transform.localPosition = Vector3.zero;
				GameObject.Find("FraseTutorial").GetComponent<UILabel>().text = Localization.Get("Tutorial3");
				iTween.ScaleTo(promptTutorial,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
			}
			iTween.ScaleTo(NGUIplacarFundo.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
			// Closes the loading screen opened in Awake.
			Loading.Instance.FechaLoading();
		}
	}

	/// <summary>
	/// Shot button handler, also called by Update when the auto-shot clock fills. The slide sound
	/// plays on every call, but the shot only fires on the human's turn with the puck free, play
	/// live and the match not over.
	/// </summary>
	public void Chute () {
		slide.Play();
		if(opcoes.CPU == true && travado == 0 && acabou != 1 && iniciado == 1 && jogador == 1){
			// Disabling the button collider blocks a second press until Update re-enables it on
			// the next resting human turn.
			NGUIchute.gameObject.GetComponent<Collider>().enabled = false;
			// 0 tells DoInput to use the current meter value in forca.
			DoInput(0);
			if(qualTutorial == 2){
				iTween.ScaleTo(maoTutorial,iTween.Hash("scale",new Vector3(0,0,0),"time",0.2f));
			}
		}
	}
	
	/// <summary>
	/// Ends the tutorial prompt: stage 2 unfreezes the meter in Update, makes Chute hide the hand
	/// hint, and the controls scale in.
	/// </summary>
	public void TerminaTutorial () {
		qualTutorial = 2;
		iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
		iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
		iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
		iTween.ScaleTo(NGUIpause.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
	}
	
	/// <summary>
	/// Two branches keyed on the puck's Rigidbody sleeping: at rest with play live it runs the
	/// meter and turn logic; otherwise it counts the clock and moves the goalkeepers.
	/// </summary>
	void Update () {
		if(opcoes.CPU == true){
			// Scoreboard text rebuilt every frame, e.g. "2  1".
			NGUIplacar.text = golsP1.ToString()+"  "+golsP2.ToString();
			if(GetComponent<Rigidbody>().IsSleeping() == true && acabou != 1 && iniciado == 1){
				if(forcacontrol == 1){
					
					// Sweep step per frame: at 60 fps and taxaForca 110, round(0.0167*2.2*110) =
					// round(4.03) = 4, so 10 to 150 takes about 35 frames.
					forca = forca + Mathf.RoundToInt(Time.deltaTime*2.2f*taxaForca);
				}else{
					forca = forca - Mathf.RoundToInt(Time.deltaTime*2.2f*taxaForca);
				}
				// forca can overshoot 150 or drop below 10 by one step before the direction flips.
				if(forca >= 150){
					forcacontrol = 0;
				}
				if(forca <= 10){
					forcacontrol = 1;
				}
				
				if(opcoes.CPU == true){
					
					if(jogador == 1 && iniciaAnimacoes == 1){
						NGUIchute.gameObject.GetComponent<Collider>().enabled = true;
						NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
						NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
						if(ES2.Load<int>("pinhockey.txt?tag=tutorial") != 1){
							iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
							iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
							iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
						}
						if(qualTutorial != 1){
							// Meter fill of 0.007 per power unit, so 150 fills to 1.05 and the
							// minimum 10 to 0.07.
							NGUItraco.fillAmount = forca*0.007f;
							varTempoChute = varTempoChute+taxaTempoChute;
							tempoChute.fillAmount = varTempoChute;
							
							// Auto-shot: when the clock fills, the human's shot fires at whatever
							// power the meter shows.
							if(varTempoChute >= 1){
								Chute();
								varTempoChute = 0;
							}
						}
					}else{
						// CPU's turn: swap the turn markers, reset the shot clock and shrink the
						// human's controls.
						NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
						NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;
						varTempoChute = 0;
						iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
						iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
						iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
					}
				}
				// Runs once on the first resting frame after the puck moved, because controle was
				// set while it moved.
				if(controle == 1){
					// Meter restarts from its minimum for the next shot.
					forca = 10;
					// Turn swap, only after a real shot (jogoiniciou) and only once per shot,
					// since controleBola is set here and cleared again only by DoInput.
					if(jogoiniciou == 1 && controleBola == 0){
						
						if(jogador == 1){
							jogador = 2;
							varTempoChute = 0;
						}else{
							jogador = 1;
							varTempoChute = 0;
						}
						camScript.jogador = jogador;
						camScript.vira = 1;
						controleBola = 1;
						// Replaces the fire effect so the next shooter gets a fresh copy parented
						// to the puck.
						if(fogoCopia != null){
							Destroy(fogoCopia);
						}
						resetaFogo();
					}
					travado = 0;
					controle = 0;
					// Time-out check at rest: a draw switches to golden goal, showing the banner
					// only the first time; unequal scores end the match and start Fim.
					if(t <= 0 && GetComponent<Rigidbody>().IsSleeping() == true){
						if(golsP1 == golsP2){
							if(goldenGoal == 0){
								audioFora.Play();
								iTween.ScaleTo(NGUIgoldenGoal.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",1.5f,"oncomplete","TiraGolden","easeType","easeOutBack","oncompletetarget",gameObject));
							}
							goldenGoal = 1;
						}else{
							travado = 1;
							audioAcabou.Play();
							iniciado = 0;
							acabou = 1;
							StartCoroutine ("Fim");
						}
						
					}
					// CPU move; JogadaCPU waits 2 to 2.4 s before shooting, and controleChutePC
					// keeps it to one shot per turn.
					if(jogador == 2 && travado == 0 && travaCPU == 0){
						StartCoroutine(JogadaCPU());
					}
				}
				// While at rest both goalkeepers glide back toward x = 0 at rate deltaTime*4.
				goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position,new Vector3(0,goleiroP1.transform.position.y,goleiroP1.transform.position.z),Time.deltaTime*4);
				goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position,new Vector3(0,goleiroP2.transform.position.y,goleiroP2.transform.position.z),Time.deltaTime*4);
			}
			else{
				// Puck moving or play paused: lock shots and arm the once-per-rest block for when
				// it settles.
				varTempoChute = 0;
				travado = 1;
				controle = 1;
					if(iniciado == 1){
						t -= Time.deltaTime;
						// Organ plays once when the clock second matches, e.g. tempoOrgao 27.4
						// plays when t rounds to 27.
						if(Mathf.Round(t) == Mathf.Round(tempoOrgao) && jaTocouOrgao == 0){
							orgao.Play();
							jaTocouOrgao = 1;
						}
						// Clock ran out: it is clamped to 0, and the result is decided here only
						// if the Rigidbody is already asleep; otherwise the resting block decides
						// it.
						if(t <= 0){
							if(GetComponent<Rigidbody>().IsSleeping() == true){
								if(golsP1 == golsP2){
									if(goldenGoal == 0){
										audioFora.Play();
										iTween.ScaleTo(NGUIgoldenGoal.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",1.5f,"oncomplete","TiraGolden","easeType","easeOutBack","oncompletetarget",gameObject));
									}
									goldenGoal = 1;
								}else{
									travado = 1;
									audioAcabou.Play();
									iniciado = 0;
									acabou = 1;
									StartCoroutine ("Fim");
								}
								
							}
							t = 0;
						}
						
					}
					if(goldenGoal == 1){
						NGUItempoJogo.text = "GG";
					}else{
						NGUItempoJogo.text = ConvertTimeToString();
					}
				
				// Goalkeeper tracking after a shot: each keeper follows the puck's x clamped to
				// ±1.7, only while it stays within ±2.015 and the puck is 14.3 to 18 units from
				// centre on its side, negative z for P1 and positive z for the CPU.
				if(controleBola == 0){
					if(goleiroP1.transform.position.x <= 2.015f && goleiroP1.transform.position.x >= -2.015f && transform.position.z < -14.3f && transform.position.z > -18){
						goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position,new Vector3(Mathf.Clamp(transform.position.x,-1.7f,1.7f),goleiroP1.transform.position.y,goleiroP1.transform.position.z),Time.deltaTime*rapidezGoleiro);
					}
					if(goleiroP2.transform.position.x <= 2.015f && goleiroP2.transform.position.x >= -2.015f && transform.position.z > 14.3f && transform.position.z < 18){
						goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position,new Vector3(Mathf.Clamp(transform.position.x,-1.7f,1.7f),goleiroP2.transform.position.y,goleiroP2.transform.position.z),Time.deltaTime*rapidezGoleiroPC);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Named as the oncomplete callback of the golden goal banner tween; waits 0.5 s and shrinks
	/// the banner.
	/// </summary>
	private IEnumerator TiraGolden () {
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(NGUIgoldenGoal.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
	}
	
	/// <summary>
	/// Handles triggers in CPU mode: goals first, then exits by tag. Every trigger entered is
	/// handed to the camera script as cubo.
	/// </summary>
	void OnTriggerEnter (Collider theCollision){
		if(opcoes.CPU == true){
			camScript.cubo = theCollision.gameObject;
		if(iniciado == 1 && acabou != 1 ){
		
			
		// Puck in the CPU's goal credits P1. If it was the CPU's own shot (jogador 2), golContra
		// is set and the other goal music plays.
		if(theCollision.GetComponent<Collider>() == Gol2 ||theCollision.GetComponent<Collider>() == Gol22 ||theCollision.GetComponent<Collider>() == Gol23){
			// foiGol blocks the second and third collider of the same goal.
			if(foiGol != 1){
				foiGol = 1;
				StartCoroutine("GolEfeito");
				golsP1 = golsP1+1;
				if(jogador == 2){
					musicaGol2.Play();
					golContra = 1;
				}
				else
				{
					musicaGol1.Play();
				}
				// The shot's turn swap is still pending (controleBola is 0 and play pauses before
				// the puck rests), so once golFunc resumes play Update flips this to 2 and, with
				// travaCPU at 0, the CPU restarts.
				jogador = 1;
				camScript.ligado = 0;
				iniciado = 0;
				travado = 1;
				travaCPU = 0;
				// Lifetime stats kept in P31Prefs. Each achievement is marked once through its
				// hasKey check, at the first goal ever and at this match's 4th and 6th P1 goal;
				// the local count rises even when not signed in.
				Prime31.P31Prefs.setInt("golsFavor",Prime31.P31Prefs.getInt("golsFavor")+1);
				if(!Prime31.P31Prefs.hasKey("hockey02") && Prime31.P31Prefs.getInt("golsFavor") == 1){
					if(Prime31.PlayGameServices.isSignedIn()){
						Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY02",true);
					}
					Prime31.P31Prefs.setInt("hockey02",1);
					Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
				}
				if(!Prime31.P31Prefs.hasKey("hockey03") && golsP1 == 4){
					if(Prime31.PlayGameServices.isSignedIn()){
						Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY03",true);
					}
					Prime31.P31Prefs.setInt("hockey03",1);
					Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
				}
				if(!Prime31.P31Prefs.hasKey("hockey04") && golsP1 == 6){
					if(Prime31.PlayGameServices.isSignedIn()){
						Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY04",true);
					}
					Prime31.P31Prefs.setInt("hockey04",1);
					Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
				}
				
			}
		}
		// Puck in P1's goal credits the CPU; jogador 2 and travaCPU 1 mean that after the pending
		// turn swap the human restarts.
		if(theCollision.GetComponent<Collider>() == Gol1 ||theCollision.GetComponent<Collider>() == Gol12 ||theCollision.GetComponent<Collider>() == Gol13){
			if(foiGol != 1){
				foiGol = 1;
				musicaGol2.Play();
				StartCoroutine("GolEfeito");
				golsP2 = golsP2+1;
				jogador = 2;
				camScript.ligado = 0;
				iniciado = 0;
				travado = 1;
				travaCPU = 1;
				Prime31.P31Prefs.setInt("golsContra",Prime31.P31Prefs.getInt("golsContra")+1);
			}
		}
	}
			
			
			// Exits: a "Fora" trigger counts whenever play is live, a "Torcida" trigger only while
			// travado is 0.
			if(iniciado == 1 && acabou != 1 ){
		if(theCollision.tag == "Fora"){
			// Records where the puck left: x becomes ±11 by side and z is clamped to ±17, e.g.
			// (-3.2, 19) becomes (-11, 17).
			saiuX = transform.position.x;
			saiuZ = transform.position.z;
			if(saiuX > 0)
			{
				saiuX = 11;
			}
			else
			{
				saiuX = -11;
			}
			if(saiuZ > 17)
			{
				saiuZ = 17;
			}
			if(saiuZ < -17)
			{
				saiuZ = -17;
			}
			
			NGUIfora.enabled = true;
			iTween.ScaleTo(NGUIfora.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",1,"easeType","easeOutBack"));
			iniciado = 0;
			camScript.ligado = 0;
			travado = 1;
			StartCoroutine(foraFunc());
		}
		if(theCollision.tag == "Torcida" && travado == 0){
			saiuX = transform.position.x;
			saiuZ = transform.position.z;
			if(saiuX > 0)
			{
				saiuX = 11;
			}
			else
			{
				saiuX = -11;
			}
			if(saiuZ >17)
			{
				saiuZ = 17;
			}
			if(saiuZ < -17)
			{
				saiuZ = -17;
			}
			
			NGUIfora.enabled = true;
			iTween.ScaleTo(NGUIfora.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",1,"easeType","easeOutBack"));
			iniciado = 0;
			camScript.ligado = 0;
			travado = 1;
			StartCoroutine(foraFunc());
		}
			}
			
	}
	}
	
	/// <summary>
	/// Goal celebration. Time.timeScale 0.55 slows physics and the scaled WaitForSeconds, so the
	/// 0.5 s wait lasts about 0.91 real seconds; then normal speed resumes with banner, horn,
	/// stars, camera shake, and golFunc for the reset.
	/// </summary>
	IEnumerator GolEfeito(){
		Time.timeScale = 0.55f;
		if(audioTrave.isPlaying){
			audioTrave.Stop();
		}
		if(orgao.isPlaying){
			orgao.Stop();
		}
		audioGol.volume = 0.8f;
		audioGol.Play();
		camScript.gol = 1;
		// Field-of-view zoom from 68 to 35 in 0.2 s; iTween calls animateFieldOfView by name at
		// each step, and the tween at the end zooms back out.
		iTween.ValueTo(gameObject, iTween.Hash("from",68,"to",35,"time",0.2f,"onupdate","animateFieldOfView","easeType","easeOutBack"));
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 1f;
		NGUIgoal.enabled = true;
		horn.Play();
		estrela1.Gira();
		estrela2.Gira();
		estrela3.Gira();
		estrela4.Gira();
		estrela5.Gira();
		estrela6.Gira();
		iTween.ShakePosition(cam.gameObject,iTween.Hash("x",5f,"y",5f,"time",0.5f));
		iTween.ScaleTo(NGUIgoal.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"time",1,"easeType","easeOutBack"));
		
		StartCoroutine(golFunc());
		particulas1.Emit();
		iTween.ValueTo(gameObject, iTween.Hash("from",35,"to",68,"time",0.2f,"onupdate","animateFieldOfView","easeType","easeOutBack"));
		camScript.gol = 0;
	}
	
	/// <summary>
	/// After 3 s, restores play: clears foiGol, stops the puck and centres it at (0, 0.08, 0),
	/// reopens play, restores the camera target and hides the banner. controleChutePC 0 lets the
	/// CPU shoot again, and the destroyed fire copy is recreated by the turn swap in Update.
	/// </summary>
	IEnumerator golFunc () {
		if(audioTrave.isPlaying){
			audioTrave.Stop();
		}
		yield return new WaitForSeconds(3);
		foiGol = 0;
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		// The same upright orientation foraFunc uses on restart.
		GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(90,0,0);
		transform.position = new Vector3(0,0.08f,0);
		iniciado = 1;
		travado = 0;
		camScript.cubo = GameObject.Find("CubeSaida");
		iTween.ScaleTo(NGUIgoal.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
		trail.enabled = false;
		Destroy(fogoCopia);
		particulas1.emit = false; 
		controleChutePC = 0;
		camScript.ligado = 1;
	}
	
	/// <summary>
	/// Target of iTween's onupdate; its name must match the string passed in GolEfeito.
	/// </summary>
	void animateFieldOfView(float newFieldOfView) {
		cam.GetComponent<Camera>().fieldOfView = newFieldOfView;
	}
	

	/// <summary>
	/// Sliding sound on the floor scales with the z part of the relative velocity, e.g. 10 units/s
	/// gives volume 0.2; at 0.5 or below, or against any other object, it is muted.
	/// </summary>
	void OnCollisionStay (Collision collision){
		if(collision.gameObject.name == "Reflexo-Piso" && Mathf.Abs(collision.relativeVelocity.z) > 0.5f){
			slide.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
		}else{
			slide.volume = 0;
		}
	}
	
	/// <summary>
	/// Stops the net animation 2 s after a net hit; started by name from each net collision.
	/// </summary>
	IEnumerator CancelaRede () {
		yield return new WaitForSeconds(2.0f);
		animaRede.SetBool("roda",false);
	}
	
	/// <summary>
	/// Hit reactions in CPU mode: net colliders replace the puck's velocity with a slow push along
	/// world +z and animate the net; other surfaces play the impact sound, louder for faster z
	/// impacts (25 units/s gives 0.5).
	/// </summary>
	void OnCollisionEnter (Collision collision) {
		if(opcoes.CPU == true){
		if(collision.gameObject.name == "collider-rede-dentro1"){
			trail.enabled = false;
			// Velocity becomes (0, 0, 0.333), a slow drift; the outer nets use /1.3, about 0.77.
			GetComponent<Rigidbody>().velocity = Vector3.forward/3f;
			animaRede.SetBool("roda",true);
			StartCoroutine("CancelaRede");
		}
		if(collision.gameObject.name == "collider-rede-dentro2"){
			trail.enabled = false;
			GetComponent<Rigidbody>().velocity = Vector3.forward/3f;
			animaRede.SetBool("roda",true);
			StartCoroutine("CancelaRede");
		}
		if(collision.gameObject.name == "collider-rede-fora1"){
			trail.enabled = false;
			GetComponent<Rigidbody>().velocity = Vector3.forward/1.3f;
			animaRede.SetBool("roda",true);
			StartCoroutine("CancelaRede");
		}
		if(collision.gameObject.name == "collider-rede-fora2"){
			trail.enabled = false;
			GetComponent<Rigidbody>().velocity = Vector3.forward/1.3f;
			animaRede.SetBool("roda",true);
			StartCoroutine("CancelaRede");
		}
		// Post sound only when neither the goal sound nor a post sound is already playing, so they
		// do not overlap.
		if(collision.gameObject == Trave1 && audioGol.isPlaying == false && audioTrave.isPlaying == false){
			audioTrave.volume = 0.7f;
			audioTrave.Play();
		}
		if(collision.gameObject == PinosP1){
			audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
			audioBate.Play();
		}
		if(collision.gameObject == PinosP2){
			audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
			audioBate.Play();
		}
		if(collision.gameObject == goleiroP1){
			audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
			audioBate.Play();
		}
		if(collision.gameObject == goleiroP2){
			audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
			audioBate.Play();
		}
		if(collision.gameObject == laterais){
			audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
			audioBate.Play();
		}
		if(collision.gameObject == vidros){
			audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
			audioBate.Play();
		}
		if(collision.gameObject.name == "Reflexo-Piso"){
			audioBate.volume = Mathf.Abs(collision.relativeVelocity.z)/50;
			audioBate.Play();
		}
		}
	}
	
	/// <summary>
	/// After an exit, waits 2 s, stops the puck and places it at the field corner on the side it
	/// left, e.g. saiuX -11 and saiuZ 17 give (-8.85, 0.38, 12.85). If saiuZ is exactly 0, no
	/// branch matches and the puck keeps its position.
	/// </summary>
	IEnumerator foraFunc() {
		audioFora.Play();
		yield return new WaitForSeconds(2);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(90,0,0);
		if(saiuX < 0 && saiuZ > 0){
			transform.position = new Vector3(-8.85f,0.38f,12.85f);
		}
		if(saiuX > 0 && saiuZ > 0){
			transform.position = new Vector3(8.85f,0.38f,12.85f);
		}
		if(saiuX < 0 && saiuZ < 0){
			transform.position = new Vector3(-8.85f,0.38f,-12.85f);
		}
		if(saiuX > 0 && saiuZ < 0){
			transform.position = new Vector3(8.85f,0.38f,-12.85f);
		}
		
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		
		iniciado = 1;
		travado = 0;
		iTween.ScaleTo(NGUIfora.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
		trail.enabled = false;
		Destroy(fogoCopia);
		camScript.ligado = 1;
	}

	/// <summary>
	/// Launches the puck. forcaChute 0 means a human shot using the meter's forca; any other value
	/// is the CPU's chosen power. Horizontal velocity is the camera's forward x and z times
	/// forca*1.25, vertical is forca divided by a random divisor chosen by power band, applied as
	/// VelocityChange so mass does not matter.
	/// </summary>
	public void DoInput (int forcaChute) {
		camScript.travaMovimento = 0;
		particulasTacada.transform.position = transform.position;
		particulasTacada.transform.localEulerAngles = new Vector3(0,cam.transform.localEulerAngles.y,0);
		particulasTacada.Emit();
		if(forcaChute != 0){
			forca = forcaChute;
		}
		golContra = 0;
		// Re-arms the turn swap and goalkeeper tracking for this shot; the swap then runs once
		// when the puck settles.
		controleBola = 0;
		audioChute.Play();
		
		jogoiniciou = 1;
		travado = 1;
		float rndForca = 0;
		// Human shot bands. The top threshold is ceil(148 - skill2*0.5), e.g. skill2 8 gives 144.
		// Example: forca 100 falls in the 90 to 130 band, so horizontal speed is 125 times the
		// camera forward and the lift is 100 divided by a value from forca2 to forca5, between 10
		// and about 21 with the field defaults.
		if(forcaChute == 0){
			if(forca > Mathf.Ceil(148-(OpcoesDeJogo.Instance.skill2*0.5f))){
				fogoCopia.GetComponent<ParticleSystem>().Play();
				rndForca = Random.Range(forca2,forca3);
				audioTiro.Play();
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
			}
			else if(forca > 130){
				trail.enabled = true;
				rndForca = Random.Range(forca1,forca4);
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
			}else if(forca > 90 ){
				trail.enabled = false;
				
				rndForca = Random.Range(forca2,forca5);
				
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
				
			}else{
				trail.enabled = false;
				rndForca = Random.Range(forca2,forca3);
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
			}
			// A human shot lets the CPU shoot on its next turn.
			controleChutePC = 0;
		}else{
			// CPU shot bands use fixed divisor ranges; JogadaCPU passes 132 to 149, so only 149
			// reaches the fire band and the rest use the trail band.
			forca = forcaChute;
			if(forca > 148){
				fogoCopia.GetComponent<ParticleSystem>().Play();
				rndForca = Random.Range(5.3f,6.8f);
				audioTiro.Play();
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
			}
			else if(forca > 130){
				trail.enabled = true;
				rndForca = Random.Range(3.2f,8.7f);
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
			}else if(forca > 90 ){
				trail.enabled = false;
				rndForca = Random.Range(5.5f,9.5f);
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
			}else{
				trail.enabled = false;
				rndForca = Random.Range(7f,10f);
				GetComponent<Rigidbody>().AddForce(cam.transform.forward.x*(forca*1.25f), forca/rndForca, cam.transform.forward.z*(forca*1.25f),ForceMode.VelocityChange);
			}
		}

		// Clears travaCPU after every shot.
		travaCPU = 0;

	}
	/// <summary>
	/// CPU turn: waits 2 to 2.4 s, picks power 132 to 149 (the integer Random.Range excludes 150)
	/// and shoots once through DoInput, guarded by controleChutePC. travaCPU is left at 0 after an
	/// own goal.
	/// </summary>
	IEnumerator JogadaCPU () {
		if(travaCPU == 0 && acabou != 1){
			float tempoCPU = Random.Range(2,2.4f);
			yield return new WaitForSeconds(tempoCPU);
			int forcaCPU = 0;
			if(golContra != 1){
				travaCPU = 1;
			}else{
				travaCPU = 0;
			}
			forcaCPU = Random.Range(132,150);
			forca = forcaCPU;
			if(controleChutePC == 0){
				particulasTacada.transform.position = transform.position;
				particulasTacada.transform.localEulerAngles = new Vector3(0,cam.transform.localEulerAngles.y,0);
				particulasTacada.Emit();
				DoInput(forcaCPU);
				controleChutePC = 1;
			}
		}
	}

	/// <summary>
	/// Formats t as mm:ss: 60 gives 01:00, and 45.7 gives 00:45 because seconds are floored.
	/// </summary>
	private string ConvertTimeToString () {

        int minutes = Mathf.FloorToInt(t % 3600 / 60);
        int seconds = Mathf.FloorToInt(t)% 60;
		return minutes.ToString("00") +":"+ seconds.ToString("00");
    }
	
	/// <summary>
	/// End of match: dims the screen to 0.3, locks play, hides controls, then after 0.6 s records
	/// the result. A win before round 9 advances and saves the round and shows the win screen; a
	/// win in round 9 or later shows the champion screen and may unlock the next cup; any other
	/// result shows the loss screen. Progress is uploaded as a snapshot if signed in.
	/// </summary>
	IEnumerator Fim () {
 		
		iTween.CameraFadeAdd ();
		iTween.CameraFadeDepth (999999);
		iTween.CameraFadeTo(iTween.Hash("amount",0.3f,"time",1,"oncomplete","TiraFadeGanhou","oncompletetarget",gameObject));
		travaCPU = 1;
		acabou = 1;
		travado = 1;
		iniciado = 0;
		camScript.ligado = 0;
		forca = 0;
		iTween.ScaleTo(NGUIchute.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo(NGUIplacarFundo.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo(NGUIpause.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo(NGUIbarra.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
		iTween.ScaleTo(NGUItraco.gameObject,iTween.Hash("scale",new Vector3(0,0,0),"time",0.5f,"easeType","easeInBack"));
		yield return new WaitForSeconds(0.6f);
		
		if(golsP1 > golsP2){
			Prime31.P31Prefs.setInt("partidasGanhas",Prime31.P31Prefs.getInt("partidasGanhas")+1);
			// Win-count achievements use == against the combined single-player and multiplayer
			// wins, so each is marked on the match that reaches exactly 200, 800 or 1500.
			if(!Prime31.P31Prefs.hasKey("hockey10") && Prime31.P31Prefs.getInt("partidasGanhas")+Prime31.P31Prefs.getInt("partidasGanhasMP") == 200){
				if(Prime31.PlayGameServices.isSignedIn()){
					Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY10",true);
				}
				Prime31.P31Prefs.setInt("hockey10",1);
				Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
			}
			if(!Prime31.P31Prefs.hasKey("hockey11") && Prime31.P31Prefs.getInt("partidasGanhas")+Prime31.P31Prefs.getInt("partidasGanhasMP") == 800){
				if(Prime31.PlayGameServices.isSignedIn()){
					Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY11",true);
				}
				Prime31.P31Prefs.setInt("hockey11",1);
				Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
			}
			if(!Prime31.P31Prefs.hasKey("hockey12") && Prime31.P31Prefs.getInt("partidasGanhas")+Prime31.P31Prefs.getInt("partidasGanhasMP") == 1500){
				if(Prime31.PlayGameServices.isSignedIn()){
					Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY12",true);
				}
				Prime31.P31Prefs.setInt("hockey12",1);
				Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
			}
			// Shutout achievement.
			if(!Prime31.P31Prefs.hasKey("hockey05") && golsP2 == 0){
				if(Prime31.PlayGameServices.isSignedIn()){
					Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY05",true);
				}
				Prime31.P31Prefs.setInt("hockey05",1);
				Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
			}
			
			
			if(opcoes.round < 9){
				audioGol.volume = 0.4f;
				audioGol.Play();
				// Round is saved at once so the next match reads the new value in Start.
				opcoes.round++;
				ES2.Save<int>(opcoes.round, "pinhockey.txt?tag=Round");
				NGUIflagWin1.spriteName = "TIME-"+opcoes.TIMEP1;
				NGUIflagWin2.spriteName = "TIME-"+opcoes.TIMECPU;
				NGUIPlacarWin.text = golsP1+" X "+golsP2;
				promptWin.transform.localPosition = new Vector3(0,0,1);
				promptWin.transform.localScale = Vector3.zero;
				iTween.ScaleTo(promptWin,iTween.Hash("scale",new Vector3(1,1,1),"time",0.7f,"easeType","easeOutBack","islocal",true));
				animaBarra.transform.localScale = new Vector3(0,1,1);
				iTween.ScaleTo(animaBarra,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
				iTween.ScaleTo(minhasMoedas,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));
				// Prize text only; a cup name outside these cases leaves the label's previous
				// text.
				switch(opcoes.qualCopa){
					case "BRASIL":
						NGUIPrize.text = "+30";
					break;
					case "EUROPA":
						NGUIPrize.text = "+50";
					break;
					case "MUNDO":
						NGUIPrize.text = "+70";
					break;
				}
				fogosartificio.Play();
				audioFogos.Play();
			}
			else{
				GameObject.Find("TimeP1CCPU").GetComponent<UISprite>().spriteName = "TIME-"+opcoes.TIMEP1;
				GameObject.Find("TacaCCPU").GetComponent<UISprite>().spriteName = "COPA"+opcoes.qualCopa;
				iTween.ScaleTo(minhasMoedas,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));
				promptCampeao.transform.localPosition = new Vector3(0,0,1);
				promptCampeao.transform.localScale = Vector3.zero;
				iTween.ScaleTo(promptCampeao,iTween.Hash("scale",new Vector3(1,1,1),"time",0.7f,"easeType","easeOutBack","islocal",true));
				animaBarra.transform.localScale = new Vector3(0,1,1);
				iTween.ScaleTo(animaBarra,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
				switch(opcoes.qualCopa){
					case "BRASIL":
						NGUIPrizeCampeao.text = "+100";
						if(!Prime31.P31Prefs.hasKey("hockey06")){
							if(Prime31.PlayGameServices.isSignedIn()){
								Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY06",true);
							}
							Prime31.P31Prefs.setInt("hockey06",1);
							Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
						}
					break;
					case "EUROPA":
						NGUIPrizeCampeao.text = "+300";
						if(!Prime31.P31Prefs.hasKey("hockey07")){
							if(Prime31.PlayGameServices.isSignedIn()){
								Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY07",true);
							}
							Prime31.P31Prefs.setInt("hockey07",1);
							Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
						}
					break;
					case "MUNDO":
						NGUIPrizeCampeao.text = "+500";
						if(!Prime31.P31Prefs.hasKey("hockey08")){
							if(Prime31.PlayGameServices.isSignedIn()){
								Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_HOCKEY08",true);
							}
							Prime31.P31Prefs.setInt("hockey08",1);
							Prime31.P31Prefs.setInt("qtdAchievements",Prime31.P31Prefs.getInt("qtdAchievements")+1);
						}
					break;
				}
				fogosartificioCampeao.Play();
				audioFogos.Play();
				audioGol.volume = 1f;
				audioGol.Play();
				// Championship unlocks: winning BRASIL sets CopaEuropa while the saved Copa value
				// is below 2; winning EUROPA sets CopaMundo while it is below 3.
				if(opcoes.qualCopa == "BRASIL" && ES2.Load<int>("pinhockey.txt?tag=Copa") < 2){
					ES2.Save<int>(1, "pinhockey.txt?tag=CopaEuropa");
					
				}
				if(opcoes.qualCopa == "EUROPA" && ES2.Load<int>("pinhockey.txt?tag=Copa") < 3){
					ES2.Save<int>(1, "pinhockey.txt?tag=CopaMundo");
				}
			}
		}else{
			// Fim only starts with unequal scores, so this branch is a CPU win.
			Prime31.P31Prefs.setInt("partidasPerdidas",Prime31.P31Prefs.getInt("partidasPerdidas")+1);
			NGUIflagLose1.spriteName = "TIME-"+opcoes.TIMEP1;
			NGUIflagLose2.spriteName = "TIME-"+opcoes.TIMECPU;
			NGUIPlacarLose.text = golsP1+" X "+golsP2;
			promptLose.transform.localPosition = new Vector3(0,0,1);
			promptLose.transform.localScale = Vector3.zero;
			iTween.ScaleTo(promptLose,iTween.Hash("scale",new Vector3(1,1,1),"time",0.7f,"easeType","easeOutBack","islocal",true));
			animaBarra.transform.localScale = new Vector3(0,1,1);
			iTween.ScaleTo(animaBarra,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easeType","easeOutBack"));
			iTween.ScaleTo(minhasMoedas,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easeType","easeOutBack"));
		}
		if(Prime31.PlayGameServices.isSignedIn()){
			byte[] current = ES2.LoadRaw("pinhockey.txt"); 
			Prime31.PlayGameServices.saveSnapshot("PinHockey", true, current, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.UseLongestPlaytime);
		}
		yield return new WaitForSeconds(0.7f);
	}
	
	/// <summary>
	/// Makes a new fire effect from the fogo prefab, parented to this object at its centre so it
	/// travels with the puck; DoInput plays it on top-power shots.
	/// </summary>
	void resetaFogo () {
		fogoCopia = Instantiate(fogo) as GameObject;
		fogoCopia.transform.parent = gameObject.transform;
		fogoCopia.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Quitting while behind counts a loss unless Fim already counted it, resets CopaAtual to
	/// "NENHUMA", uploads the save and flushes PlayerPrefs; quitting while level or ahead records
	/// nothing.
	/// </summary>
	void OnApplicationQuit () {
		if(golsP1 < golsP2){
			if(acabou != 1) Prime31.P31Prefs.setInt("partidasPerdidas",Prime31.P31Prefs.getInt("partidasPerdidas")+1);
			ES2.Save<string>("NENHUMA", "pinhockey.txt?tag=CopaAtual");
			if(Prime31.PlayGameServices.isSignedIn()){
				byte[] current = ES2.LoadRaw("pinhockey.txt"); 
				Prime31.PlayGameServices.saveSnapshot("PinHockey", true, current, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.UseLongestPlaytime);
			}
			PlayerPrefs.Save();
		}
	}
	
}
