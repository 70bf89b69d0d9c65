/*
 * Runs the networked two-player match on one device. It sets up both sides' textures and names,
 * runs a start handshake with the other device, and then alternates shots between the two sides
 * until the clock runs out. On the device whose side has the turn, FixedUpdate drives the power
 * bar, the kick timer, the clock, the goalkeepers and the turn change, while the other device
 * follows through real-time messages decoded in onRealTimeMessageReceivedEvent. Goals, outs and
 * net hits come in through Unity's trigger and collision callbacks, which start coroutines that
 * reset the puck. State is shared through int flags such as iniciado, travado, controle and
 * acabou, and the message tags sent here are also handled here, so a change to one end of a
 * message needs the same change at the other.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// Awake switches on either this component with CamMoveVS, or the single-player Jogo with CamMove,
/// never both. Every per-frame and callback method below also checks that CPU is false before doing
/// anything.
/// </summary>
public class JogoVS : MonoBehaviour
{
    /// <summary>
    /// Camera transform. DoInput aims the shot along its forward vector, and incoming Jogo messages
    /// overwrite its rotation and position while the opponent shoots.
    /// </summary>
    public Transform cam;
    /// <summary>
    /// Camera script that this class steers through its ligado, jogador, vira, gol and
    /// travaMovimento fields and its Vira method.
    /// </summary>
    public CamMoveVS camScriptVS;

    [Header("CONTROLES E PLACAR  _____")]

    public UISprite NGUItraco;
    /// <summary>
    /// Power bar background. It is shown only to the side that has the turn and shrinks to zero
    /// scale after each shot.
    /// </summary>
    public UISprite NGUIbarra;
    public UIButton NGUIchute;
    /// <summary>
    /// Local kick-timer sprite. Its fillAmount mirrors varTempoChute, going from 0 up to 1.
    /// </summary>
    public UISprite tempoChute;
    /// <summary>
    /// Opponent's kick-timer bar. Incoming Jogo messages fill it, DoInput-side messages hide it,
    /// and it is re-enabled at each turn change.
    /// </summary>
    public UISprite barraTempoChuteOP;
    /// <summary>
    /// Container of the opponent timer. It is hidden by zero scale and grows back in after a 2.1 s
    /// delay when the turn passes to the opponent.
    /// </summary>
    public GameObject tempoChuteOP;
    public GameObject textoChuteOP;
    /// <summary>
    /// Score label, rewritten on every fixed step as golsP1, two spaces, then golsP2.
    /// </summary>
    public UILabel NGUIplacar;
    public UISprite NGUIflag1;
    public UISprite NGUIflag2;
    public GameObject NGUIplacarFundo;
    /// <summary>
    /// Turn markers on the scoreboard. FixedUpdate enables the one for the side that is currently
    /// shooting, from either branch.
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
    /// Black blocker. Awake makes it opaque, the handshake fade clears it, and TiraFade scales it
    /// to zero.
    /// </summary>
    public GameObject NGUIbloqueio;
    public UILabel NGUINomeGCP1;
    public UILabel NGUINomeGCP2;
    public UILabel NGUINomeGCP1Win;
    public UILabel NGUINomeGCP2Win;
    public UILabel NGUINomeGCP1Lose;
    public UILabel NGUINomeGCP2Lose;
    /// <summary>
    /// Coin display. Start hides it, and Fim or FimDisconect shows it again outside challenge mode.
    /// </summary>
    public GameObject minhasMoedas;

    [Header("AVISOS _________________")]

    public UISprite NGUIgoal;
    public UILabel NGUIfora;
    /// <summary>
    /// Golden-goal banner. It is grown in when time runs out with a level score and shrunk again by
    /// TiraGolden.
    /// </summary>
    public UILabel NGUIgoldenGoal;

    [Header("TIRA PRIZES VS _________")]

    public GameObject PrizeWinVS;
    public GameObject PrizeValorWinVS;
    public GameObject PrizeLoseVS;

    [Header("TELA WIN VS ____________")]

    public GameObject promptWin;
    public UISprite NGUIflagWin1;
    public UISprite NGUIflagWin2;
    public UILabel NGUIPlacarWin;
    public UILabel NGUIpointsWin;
    public GameObject NGUIHasLeft;

    [Header("TELA LOSE VS ___________")]

    public UISprite NGUIflagLose1;
    public UISprite NGUIflagLose2;
    public UILabel NGUIPlacarLose;
    public GameObject promptLose;
    public UILabel NGUIpointsLose;

    [Header("TELA CAMPEAO ___________")]

    public GameObject promptCampeao;

    [Header("PARTICULAS _____________")]
    public ParticleEmitter particulas1;
    public ParticleEmitter particulasBola;
    public ParticleEmitter particulasTacada;

    [Header("TUTORIAL _______________")]
    public GameObject maoTutorial;

    [Header("OUTROS _________________")]

    public int iniciado = 0;
    /// <summary>
    /// Set to 1 by shots, by a moving puck, and by goals, outs and the match end; golFunc and
    /// foraFunc clear it. The Torcida trigger only counts an out while it is 0.
    /// </summary>
    public int travado = 0;
    /// <summary>
    /// Current shot power. While the local player aims it bounces between roughly 10 and 150, and
    /// DoInput reads it to pick the impulse.
    /// </summary>
    public int forca = 10;
    /// <summary>
    /// Direction of the power bar: 1 means rising, 0 means falling.
    /// </summary>
    public int forcacontrol = 1;
    /// <summary>
    /// Side whose turn it is, 1 or 2. Comparing it with meuJogador decides whether this device
    /// shoots or only watches.
    /// </summary>
    public int jogador = 1;
    /// <summary>
    /// Set to 1 by the Vira coroutine half a second after a shot. The turn-end logic runs once when
    /// the puck then comes to rest, and clears it.
    /// </summary>
    public int controle = 0;
    /// <summary>
    /// 1 once the match has ended on this device. It keeps Fim, FimDisconect and the pause penalty
    /// from running more than once.
    /// </summary>
    public int acabou = 0;
    /// <summary>
    /// Set when time runs out with a level score. From then on the clock label shows GG, and the
    /// match ends at the first turn end where the scores differ.
    /// </summary>
    public int goldenGoal = 0;
    /// <summary>
    /// Stops a goal being counted twice while the puck touches more than one of the three goal
    /// colliders. golFunc clears it three seconds later.
    /// </summary>
    public int foiGol = 0;
    /// <summary>
    /// Side this device plays. Awake sets it to 1 on the server and to 2 on the other device.
    /// </summary>
    public int meuJogador = 1;

    /// <summary>
    /// Entering Gol1, Gol12 or Gol13 adds to golsP2; entering Gol2, Gol22 or Gol23 adds to golsP1.
    /// </summary>
    public Collider Gol1;
    public Collider Gol12;
    public Collider Gol13;
    public Collider Gol2;
    public Collider Gol22;
    public Collider Gol23;

    public Collider Fora;

    public GameObject Trave1;
    public GameObject PinosP1;
    public GameObject PinosP2;
    public GameObject laterais;
    public GameObject vidros;

    /// <summary>
    /// Goal counts per side. Awake maps side 1 to the server's team on both devices, so the two
    /// devices agree on the score.
    /// </summary>
    public int golsP1 = 0;
    public int golsP2 = 0;

    /// <summary>
    /// Amount added to varTempoChute on each fixed step while the puck rests. At 0.0012 the timer
    /// reaches 1 on step 834 and the shot then fires by itself.
    /// </summary>
    float taxaTempoChute = 0.0012f;
    public float varTempoChute = 0;
    public float varTempoChuteOP = 0;

    /// <summary>
    /// Speed of the power bar. Start sets it to 90 - 2 × skill1, so a higher skill1 makes the bar
    /// slower.
    /// </summary>
    public int taxaForca = 110;

    /// <summary>
    /// Match clock in seconds. It counts down only while the puck moves, is formatted by
    /// ConvertTimeToString, and is checked for 0 at each turn end.
    /// </summary>
    public float t = 60;

    /// <summary>
    /// Lerp rate at which each goalkeeper follows the puck. Start sets it to 5 - 0.5 × the owner's
    /// skill3.
    /// </summary>
    float rapidezGoleiroP1 = 3f;
    float rapidezGoleiroP2 = 3f;

    /// <summary>
    /// Bounds for the random divisor of the upward part of the shot impulse. DoInput draws between
    /// two of them, so a larger divisor gives a flatter shot.
    /// </summary>
    float forca1 = 3.2f;
    float forca2 = 4.7f;
    float forca3 = 6.3f;
    float forca4 = 8.2f;
    float forca5 = 10f;

    /// <summary>
    /// Puck trail. It is enabled for shots above 130 power that stay under the fire threshold, and
    /// disabled on net hits and resets.
    /// </summary>
    public TrailRenderer trail;
    /// <summary>
    /// fogo is the fire prefab. fogoCopia is its live copy, parented to the puck, which resetaFogo
    /// replaces after every shot.
    /// </summary>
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

    /// <summary>
    /// Net animator. Its roda bool is set on a net hit and cleared two seconds later by
    /// CancelaRede.
    /// </summary>
    public Animator animaRede;

    /// <summary>
    /// Where the puck left the rink. x is snapped to ±11 and z is clamped to ±17; foraFunc uses
    /// only their signs to choose a corner.
    /// </summary>
    private float saiuX;
    private float saiuZ;

    /// <summary>
    /// Materials for the side 1 and side 2 pins and goalkeepers. Awake retextures them from the
    /// team names.
    /// </summary>
    public Material pinos1;
    public Material pinos2;
    public Material pinos1goleiro;
    public Material pinos2goleiro;

    public GameObject goleiroP1;
    public GameObject goleiroP2;
    private float posicaoX;
    /// <summary>
    /// Set to 1 when a shot is taken and back to 0 at the turn end.
    /// </summary>
    public int controleBola = 0;

    /// <summary>
    /// Start handshake. meuControleInicio marks this device ready (set in Start),
    /// controleInicioAdversario is set when the other device's message arrives, and controleInicio
    /// latches to 1 once both are set.
    /// </summary>
    public int meuControleInicio = 0;
    public int controleInicioAdversario = 0;
    int controleInicio = 0;
    /// <summary>
    /// 1 when the goal just scored was credited to the side that was not shooting. The next turn
    /// end then keeps the turn with the shooter and sends GolContra instead of Vira.
    /// </summary>
    public int golContra = 0;

    /// <summary>
    /// Stars spun by GolEfeito on every goal.
    /// </summary>
    public GiraEstrelas estrela1;
    public GiraEstrelas estrela2;
    public GiraEstrelas estrela3;
    public GiraEstrelas estrela4;
    public GiraEstrelas estrela5;
    public GiraEstrelas estrela6;

    /// <summary>
    /// Scratch copies of the stored coin and point totals, loaded just before they are changed and
    /// saved back.
    /// </summary>
    int moedas;
    int pontos;

    int jaPerdeu;

    /// <summary>
    /// Random clock time between 10 and 35 s at which the organ plays once per match; jaTocouOrgao
    /// records that it has played.
    /// </summary>
    float tempoOrgao;
    int jaTocouOrgao = 0;

    /// <summary>
    /// Subscribes to the room's message and disconnect events. OnDisable removes the same two
    /// handlers, so the two methods must stay in step or handlers from a disabled instance stay
    /// attached to the static events.
    /// </summary>
    void OnEnable()
    {
        Prime31.GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
        Prime31.GPGMultiplayerManager.onDisconnectedFromRoomEvent += onDisconnectedFromRoomEvent;
    }

    void OnDisable()
    {
        Prime31.GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
        Prime31.GPGMultiplayerManager.onDisconnectedFromRoomEvent -= onDisconnectedFromRoomEvent;
    }

    /// <summary>
    /// Chooses the controller, loads team textures, names and the puck skin, hides the notices and
    /// fades in the crowd sound. Unity calls Awake even when the component is switched off within
    /// it, so the whole method runs in both modes.
    /// </summary>
    void Awake()
    {
        // In multiplayer CPU is forced to false, which enables every CPU-guarded path in this
        // class.
        if (OpcoesDeJogo.Instance.MULTIPLAYER)
        {
            OpcoesDeJogo.Instance.CPU = false;
            cam.GetComponent<CamMove>().enabled = false;
            GetComponent<Jogo>().enabled = false;
            cam.GetComponent<CamMoveVS>().enabled = true;
            enabled = true;

            // The device that is not the server plays side 2. Names are placed so that the server
            // player's name sits in the side 1 label on both screens.
            if (!OpcoesDeJogo.Instance.SERVER)
            {
                meuJogador = 2;
                NGUINomeGCP2.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP1.text = OpcoesDeJogo.Instance.nomeGCOP;
            }
            else
            {
                NGUINomeGCP1.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP2.text = OpcoesDeJogo.Instance.nomeGCOP;
                meuJogador = 1;
            }
        }
        else
        {
            // Without multiplayer, Jogo and CamMove take over and this component disables itself;
            // the rest of Awake still runs in this call.
            cam.GetComponent<CamMove>().enabled = true;
            GetComponent<Jogo>().enabled = true;
            cam.GetComponent<CamMoveVS>().enabled = false;
            enabled = false;

            // Salva no Google
            if (Prime31.PlayGameServices.isSignedIn())
            {
                // Uploads the raw local save file as a cloud snapshot, keeping the most recently
                // modified copy on conflict.
                byte[] savedData = ES2.LoadRaw("pinhockey.txt");

                Prime31.PlayGameServices.saveSnapshot("PinHockey", true, savedData, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.MostRecentlyModified);
            }
        }

        // Runs in both modes whenever the player is signed in.
        if (Prime31.PlayGameServices.isSignedIn())
        {
            byte[] savedDataM = ES2.LoadRaw("pinhockey.txt");

            Prime31.PlayGameServices.saveSnapshot("PinHockey", true, savedDataM, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.MostRecentlyModified);
        }

        // Keeps the screen black until the start handshake fades it out.
        NGUIbloqueio.GetComponent<UISprite>().alpha = 1;
        Loading.Instance.AbreLoading(1);

        // Side 1 materials and flag always get the server's team: the server reads it from TIMEP1
        // and the other device from TIMECPU. Both screens therefore agree on which end belongs to
        // whom.
        if (meuJogador == 1)
        {
            // With identical teams, side 2's pins and keeper use the -B texture so the two sides
            // do not share one. Otherwise each side's pins use the plain texture and its keeper
            // the -B one.
            if (OpcoesDeJogo.Instance.TIMEP1 == OpcoesDeJogo.Instance.TIMECPU)
            {
                pinos1.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof(Texture)) as Texture);
                pinos2.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU + "-B", typeof(Texture)) as Texture);

                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof(Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU + "-B", typeof(Texture)) as Texture);
            }
            else
            {
                pinos1.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof(Texture)) as Texture);
                pinos2.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof(Texture)) as Texture);

                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1 + "-B", typeof(Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU + "-B", typeof(Texture)) as Texture);
            }

            NGUIflag1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
            NGUIflag2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;

            NGUINomeP1.text = OpcoesDeJogo.Instance.TIMEP1;
            NGUINomeCPU.text = OpcoesDeJogo.Instance.TIMECPU;
        }
        else
        {
            if (OpcoesDeJogo.Instance.TIMEP1 == OpcoesDeJogo.Instance.TIMECPU)
            {
                pinos1.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof(Texture)) as Texture);
                pinos2.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1 + "-B", typeof(Texture)) as Texture);

                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof(Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1 + "-B", typeof(Texture)) as Texture);
            }
            else
            {
                pinos1.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU, typeof(Texture)) as Texture);
                pinos2.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1, typeof(Texture)) as Texture);

                pinos1goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMECPU + "-B", typeof(Texture)) as Texture);
                pinos2goleiro.SetTexture("_MainTex", Resources.Load(OpcoesDeJogo.Instance.TIMEP1 + "-B", typeof(Texture)) as Texture);
            }

            NGUIflag1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
            NGUIflag2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;

            NGUINomeP1.text = OpcoesDeJogo.Instance.TIMECPU;
            NGUINomeCPU.text = OpcoesDeJogo.Instance.TIMEP1;
        }

        // Puck skin is "bola" plus the saved index. For example, a stored bolaEmUso of 3 loads the
        // resource bola3.
        GameObject.Find("puck").GetComponent<Renderer>().material.SetTexture("_MainTex", Resources.Load("bola" + ES2.Load<int>("pinhockey.txt?tag=bolaEmUso"), typeof(Texture)) as Texture);

        // TIRA O GOL E FORA
        NGUIgoal.enabled = false;
        NGUIfora.enabled = false;
        Gol1.GetComponent<Renderer>().enabled = false;
        Gol2.GetComponent<Renderer>().enabled = false;

        // For Portuguese or Spanish the goal banner switches to the GOL sprite at 744 × 286.
        if (PlayerPrefs.GetString("lingua") == "Pt" || PlayerPrefs.GetString("lingua") == "Es")
        {
            NGUIgoal.SetDimensions(744, 286);
            NGUIgoal.spriteName = "GOL";
        }

        // START TORCIDA
        iTween.AudioTo(GameObject.Find("torcidaSom"), iTween.Hash("volume", 0.7f, "time", 3));

        // Frees assets left over from the previous scene and forces a garbage collection before
        // play starts.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Prepares the multiplayer match. It refreshes the coin counter, marks this device ready for
    /// the handshake, hides the play and result widgets by scaling them to zero, and derives tuning
    /// values from the skills.
    /// </summary>
    void Start()
    {
        if (!OpcoesDeJogo.Instance.CPU)
        {
            // ATUALIZA MOEDAS
            AtualizaMoedas.Instance.comSom = false;
            AtualizaMoedas.Instance.Atualiza();
            AtualizaMoedas.Instance.comSom = true;

            // Only half of the start condition. FixedUpdate starts the match once the opponent's
            // flag also arrives.
            meuControleInicio = 1;

            // TIRA BOTOES
            minhasMoedas.transform.localScale = Vector3.zero;
            NGUIchute.transform.localScale = Vector3.zero;
            tempoChuteOP.transform.localScale = Vector3.zero;
            NGUIbarra.transform.localScale = Vector3.zero;
            NGUItraco.transform.localScale = Vector3.zero;
            NGUIplacarFundo.transform.localScale = Vector3.zero;
            NGUIpause.transform.localScale = Vector3.zero;
            NGUIHasLeft.transform.localScale = Vector3.zero;
            maoTutorial.transform.localScale = new Vector3(0f, 0f, 0f);

            // The result bars are squashed to zero width only. Fim and FimDisconect scale them
            // back to 1.
            animaBarra.transform.localScale = new Vector3(0, 1f, 1f);
            animaBarraMenor.transform.localScale = new Vector3(0, 1f, 1f);
            animaBarra.transform.localPosition = new Vector3(0, 296f, 0);

            // Creates the first fire copy on the puck, which DoInput plays on a strong shot.
            resetaFogo();

            // TIRA ELEMENTOS DA TELA DE PLACAR
            if (OpcoesDeJogo.Instance.CHALLENGE)
            {
                // In challenge mode the prize and point labels are hidden from the start, because
                // no coins or points are awarded.
                PrizeWinVS.transform.localScale = Vector3.zero;
                PrizeValorWinVS.transform.localScale = Vector3.zero;
                PrizeLoseVS.transform.localScale = Vector3.zero;
                NGUIpointsLose.transform.localScale = Vector3.zero;
                NGUIpointsWin.transform.localScale = Vector3.zero;
            }

            NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
            NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;

            // SKILLS START
            taxaForca = 90 - OpcoesDeJogo.Instance.skill1 * 2;

            // Each keeper's speed comes from its owner's skill3. On the server side 1 is local
            // (skill3) and side 2 is the opponent (skillOP3); the other device swaps them. For
            // example, skill 4 gives 5 - 2 = 3, the field default.
            if (!OpcoesDeJogo.Instance.SERVER)
            {
                rapidezGoleiroP1 = 5 - OpcoesDeJogo.Instance.skillOP3 * 0.5f;
                rapidezGoleiroP2 = 5 - OpcoesDeJogo.Instance.skill3 * 0.5f;
            }
            else
            {
                rapidezGoleiroP1 = 5 - OpcoesDeJogo.Instance.skill3 * 0.5f;
                rapidezGoleiroP2 = 5 - OpcoesDeJogo.Instance.skillOP3 * 0.5f;
            }

            // A higher skill4 slows the kick timer. For example, skill4 of 3 gives 0.0012 - 0.0002
            // = 0.001, so 1000 steps instead of 834.
            taxaTempoChute = 0.0012f - OpcoesDeJogo.Instance.skill4 / 15000f;

            // skill2 shifts the divisor bounds used by DoInput. For example, forca1 = 3.2 + skill2
            // / 8, so skill2 of 4 gives 3.7.
            forca1 = 3.2f + OpcoesDeJogo.Instance.skill2 / 8f;
            forca2 = 4.7f + OpcoesDeJogo.Instance.skill2 / 10;
            forca3 = 6.3f - OpcoesDeJogo.Instance.skill2 / 20;
            forca4 = 8.2f - OpcoesDeJogo.Instance.skill2 / 14;

            // Picks the clock time for the single organ cue.
            tempoOrgao = UnityEngine.Random.Range(10f, 35f);
        }
    }

    /// <summary>
    /// Sets the opponent-ready flag only when the payload is exactly OK. The message handler below
    /// sets the same flag without reading any payload.
    /// </summary>
    public void RecebeControleInicio(string data)
    {
        if (data == "OK")
        {
            controleInicioAdversario = 1;
        }
    }

    /// <summary>
    /// Ends the match from outside the turn logic. The acabou guard makes repeated calls do
    /// nothing, and Fim itself broadcasts Acabou.
    /// </summary>
    public void Acabou(string data)
    {
        if (acabou != 1)
        {
            travado = 1;
            audioAcabou.Play();
            iniciado = 0;
            acabou = 1;

            StartCoroutine("Fim");
        }
    }

    /// <summary>
    /// Shows the golden-goal banner and sets the flag. The scale tween's completion calls
    /// TiraGolden, which shrinks the banner again.
    /// </summary>
    public void Golden(string data)
    {
        audioFora.Play();

        iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));
        goldenGoal = 1;
    }

    /// <summary>
    /// Completion callback of the handshake fade. It shows the scoreboard, removes the blocker, and
    /// shows the power controls to the side with the turn or the opponent timer to the other. It
    /// then closes the loading screen and starts play.
    /// </summary>
    private void TiraFade()
    {
        if (!OpcoesDeJogo.Instance.CPU)
        {
            iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));

            NGUIbloqueio.transform.localScale = new Vector3(0, 0, 0); // fade preto

            if (meuJogador == jogador)
            {
                iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
            }
            else
            {
                iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
            }

            Loading.Instance.FechaLoading();

            // From here on, the turn logic in FixedUpdate and the trigger handlers are live.
            iniciado = 1;
            camScriptVS.ligado = 1;
        }
    }

    /// <summary>
    /// Kick button handler, also called when the kick timer fills. The slide sound always plays,
    /// but only the side with the turn shoots. The button's collider stays off until a turn end or
    /// the watching branch turns it back on.
    /// </summary>
    public void Chute()
    {
        slide.Play();

        if (meuJogador == jogador)
        {
            NGUIchute.GetComponent<Collider>().enabled = false;

            // Passing 0 tells DoInput to keep the current bar value as the power.
            DoInput(0);
        }
    }

    /// <summary>
    /// Re-shows the power controls unless the match has ended. It is used when an own goal gives
    /// the turn back to the shooter.
    /// </summary>
    public void MostraGUI()
    {
        if (acabou != 1)
        {
            NGUIchute.enabled = true;

            iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
            iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
            iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
        }
    }

    /// <summary>
    /// Runs the multiplayer game each physics step: the handshake, then either the shooter branch
    /// or the watcher branch depending on whose turn it is.
    /// </summary>
    void FixedUpdate()
    {
        if (!OpcoesDeJogo.Instance.CPU)
        {
            // PLACAR
            NGUIplacar.text = golsP1.ToString() + "  " + golsP2.ToString();

            // Until the match starts, a reliable RecebeControleInicio message goes out on every
            // fixed step. It is therefore repeated until both sides are ready.
            if (controleInicio == 0)
            {
                UnitySerializer srlzr = new UnitySerializer();
                srlzr.Serialize("RecebeControleInicio");

                byte[] byteArray = srlzr.ByteArray;

                Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArray);
            }

            // START GAME
            if (meuControleInicio == 1 && controleInicioAdversario == 1 && controleInicio == 0)
            {
                // Latching controleInicio stops the repeated handshake and makes sure the fade is
                // started once; TiraFade runs when the fade finishes.
                controleInicio = 1;
                iTween.FadeFrom(NGUIbloqueio.gameObject, iTween.Hash("alpha", 1, "time", 2, "oncomplete", "TiraFade", "oncompletetarget", gameObject));
            }

            // Shooter branch. It runs only on the device whose side has the turn, and only after
            // the handshake.
            if (meuJogador == jogador && controleInicio == 1)
            {
                if (iniciado == 1)
                {
                    // Power moves by round(deltaTime × 2.2 × taxaForca) per step; inside
                    // FixedUpdate deltaTime is the fixed step. For example, with a 0.02 s step and
                    // taxaForca 80 the step is round(3.52) = 4.
                    if (forcacontrol == 1)
                    {
                        forca += Mathf.RoundToInt(Time.deltaTime * 2.2f * taxaForca);
                    }
                    else
                    {
                        forca -= Mathf.RoundToInt(Time.deltaTime * 2.2f * taxaForca);
                    }

                    // The direction flips at the bounds, and a step can overshoot them. For
                    // example, 148 + 4 gives 152 before the bar turns back down.
                    if (forca >= 150)
                    {
                        forcacontrol = 0;
                    }

                    if (forca <= 10)
                    {
                        forcacontrol = 1;
                    }

                    // The bar fills at 0.007 per power point, so about 143 power fills it and a
                    // power of 10 shows 0.07.
                    NGUItraco.fillAmount = forca * 0.007f;

                    // The timer is added to on every step, but the moving-puck branch resets it,
                    // so it only builds while the puck rests. Reaching 1 fires the shot through
                    // Chute.
                    varTempoChute += taxaTempoChute;
                    tempoChute.fillAmount = varTempoChute;
                    if (varTempoChute >= 1)
                    {
                        Chute();
                        varTempoChute = 0;
                    }

                    if (meuJogador == 1)
                    {
                        NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
                        NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
                    }
                    else
                    {
                        NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
                        NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;
                    }

                    // Puck at rest. The turn end runs once when controle is 1, and both keepers
                    // ease back toward x = 0 at rate 4.
                    if (GetComponent<Rigidbody>().IsSleeping() && acabou != 1)
                    {
                        if (controle == 1)
                        {
                            controle = 0;
                            controleBola = 0;
                            // If the clock has run out at a turn end: a level score starts golden
                            // goal, announced once and also sent to the other device. Otherwise
                            // the match ends here, Fim starts and Acabou is sent.
                            if (t <= 0)
                            {
                                if (golsP1 == golsP2)
                                {
                                    if (goldenGoal == 0)
                                    {
                                        // ENVIA GOLDEN GOAL PRO ADVERSARIO
                                        UnitySerializer srlzr = new UnitySerializer();
                                        srlzr.Serialize("Golden");

                                        byte[] byteArray = srlzr.ByteArray;

                                        Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArray);

                                        audioFora.Play();

                                        iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));
                                        tempoChuteOP.transform.localScale = Vector3.zero;
                                    }

                                    goldenGoal = 1;
                                }
                                else
                                {
                                    travado = 1;
                                    audioAcabou.Play();
                                    iniciado = 0;
                                    acabou = 1;
                                    StartCoroutine("Fim");

                                    // ENVIA FIM
                                    UnitySerializer srlzr = new UnitySerializer();
                                    srlzr.Serialize("Acabou");

                                    byte[] byteArray = srlzr.ByteArray;

                                    Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArray);
                                }
                                t = 0;
                            }

                            // Normal turn change: the other side gets the turn. After an own goal
                            // (golContra 1) the shooter keeps it instead. camScriptVS.jogador is
                            // kept equal to jogador.
                            if (acabou != 1)
                            {
                                if (jogador == 1)
                                {
                                    if (golContra == 0)
                                    {
                                        jogador = 2;
                                        camScriptVS.jogador = 2;
                                    }
                                    else
                                    {
                                        jogador = 1;
                                        camScriptVS.jogador = 1;
                                    }
                                }
                                else
                                {
                                    if (golContra == 0)
                                    {
                                        jogador = 1;
                                        camScriptVS.jogador = 1;
                                    }
                                    else
                                    {
                                        jogador = 2;
                                        camScriptVS.jogador = 2;
                                    }
                                }

                                varTempoChute = 0;

                                // Normal change. Vira tells the other device to take the turn, the
                                // local camera turns around, and the opponent timer grows in after
                                // 2.1 s.
                                if (golContra == 0)
                                {
                                    // ENVIA VIRA PRO ADVERSARIO
                                    UnitySerializer srlzr = new UnitySerializer();
                                    srlzr.Serialize("Vira");

                                    byte[] byteArray = srlzr.ByteArray;

                                    Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArray);

                                    camScriptVS.vira = 1;
                                    iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.3f, "delay", 2.1f, "easeType", "easeOutBack"));
                                }
                                else
                                {
                                    // ENVIA VIRA GOL CONTRA PRO ADVERSARIO
                                    UnitySerializer srlzr = new UnitySerializer();
                                    // GolContra carries this device's side number as a second
                                    // string, which the receiver passes to camScriptVS.Vira.
                                    srlzr.Serialize("GolContra");
                                    srlzr.Serialize(meuJogador.ToString());

                                    byte[] byteArray = srlzr.ByteArray;

                                    Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArray);

                                    // The shooter keeps the turn: the kick is re-enabled, the
                                    // opponent timer is hidden and the power controls are shown
                                    // again.
                                    NGUIchute.GetComponent<Collider>().enabled = true;

                                    jogador = meuJogador;
                                    camScriptVS.jogador = meuJogador;

                                    camScriptVS.vira = 1;
                                    barraTempoChuteOP.enabled = false;
                                    tempoChuteOP.transform.localScale = Vector3.zero;
                                    textoChuteOP.transform.localScale = Vector3.zero;
                                    MostraGUI();
                                }

                                // Cleared here so that the next turn end swaps sides normally.
                                golContra = 0;
                            }

                            // RESETA FOGO
                            if (fogoCopia != null)
                            {
                                // The fire copy from this shot is replaced so the next shot starts
                                // with a fresh one.
                                Destroy(fogoCopia);
                            }

                            resetaFogo();

                            // GUI DO PLACAR DO OP ATIVA
                            barraTempoChuteOP.enabled = true;
                            // Re-arms the opponent-timer display for the next turn, whichever
                            // branch was taken above.
                            textoChuteOP.transform.localScale = new Vector3(1, 1, 1);
                        }

                        goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(0, goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * 4);
                        goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(0, goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * 4);
                    }
                    else
                    {
                        // Puck moving. The kick timer is held at 0, and the clock and goalkeepers
                        // update.
                        varTempoChute = 0;
                        travado = 1;

                        // The clock runs only while the puck moves and is held at 0 once it gets
                        // there.
                        t -= Time.deltaTime;

                        // The organ plays once, when the rounded clock equals the rounded random
                        // time. For example, tempoOrgao 22.6 rounds to 23 and fires while t rounds
                        // to 23.
                        if (Mathf.Round(t) == Mathf.Round(tempoOrgao) && jaTocouOrgao == 0)
                        {
                            orgao.Play();
                            jaTocouOrgao = 1;
                        }

                        if (t <= 0)
                        {
                            t = 0;
                        }

                        // Under golden goal the clock label shows GG instead of a time.
                        if (goldenGoal == 1)
                        {
                            NGUItempoJogo.text = "GG";
                        }
                        else
                        {
                            NGUItempoJogo.text = ConvertTimeToString();
                        }

                        // Keeper 1 follows the puck only while the keeper is within ±2.015 in x
                        // and the puck is between z -18 and -14.3. Its target is the puck's x
                        // clamped to ±1.7, and it moves at rate deltaTime × rapidezGoleiroP1.
                        if (goleiroP1.transform.position.x <= 2.015f)
                        {
                            if (goleiroP1.transform.position.x >= -2.015f)
                            {
                                if (transform.position.z < -14.3f)
                                {
                                    if (transform.position.z > -18f)
                                    {
                                        goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -1.7f, 1.7f), goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * rapidezGoleiroP1);
                                    }
                                }
                            }
                        }

                        // Keeper 2 uses the same rule mirrored to z between 14.3 and 18.
                        if (goleiroP2.transform.position.x <= 2.015f)
                        {
                            if (goleiroP2.transform.position.x >= -2.015f)
                            {
                                if (transform.position.z > 14.3f)
                                {
                                    if (transform.position.z < 18)
                                    {
                                        goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -1.7f, 1.7f), goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * rapidezGoleiroP2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (iniciado == 1)
            {
                // Watcher branch, on the device without the turn. The markers are mirrored, and
                // the clock and keepers are updated locally while the opponent's shot plays out.
                if (meuJogador == 1)
                {
                    NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = false;
                    NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = true;
                }
                else
                {
                    NGUIplacarTimeP1Marcacao.GetComponent<UISprite>().enabled = true;
                    NGUIplacarTimeCPUMarcacao.GetComponent<UISprite>().enabled = false;
                }

                // At rest the kick collider is turned back on. It only matters when the turn
                // passes here, because Chute checks the turn.
                if (GetComponent<Rigidbody>().IsSleeping() && acabou != 1)
                {
                    goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(0, goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * 4);
                    goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(0, goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * 4);
                    NGUIchute.GetComponent<Collider>().enabled = true;

                    if (t <= 0)
                    {
                        t = 0;
                    }
                }
                else
                {
                    // Incoming Jogo messages also overwrite t, which keeps the two clocks close.
                    t -= Time.deltaTime;

                    if (Mathf.Round(t) == Mathf.Round(tempoOrgao) && jaTocouOrgao == 0)
                    {
                        orgao.Play();
                        jaTocouOrgao = 1;
                    }

                    if (t <= 0)
                    {
                        t = 0;
                    }

                    if (goldenGoal == 1)
                    {
                        NGUItempoJogo.text = "GG";
                    }
                    else
                    {
                        NGUItempoJogo.text = ConvertTimeToString();
                    }

                    if (goleiroP1.transform.position.x <= 2.015f)
                    {
                        if (goleiroP1.transform.position.x >= -2.015f)
                        {
                            if (transform.position.z < -14.3f)
                            {
                                if (transform.position.z > -18f)
                                {
                                    goleiroP1.transform.position = Vector3.Lerp(goleiroP1.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -1.7f, 1.7f), goleiroP1.transform.position.y, goleiroP1.transform.position.z), Time.deltaTime * rapidezGoleiroP1);
                                }
                            }
                        }
                    }

                    if (goleiroP2.transform.position.x <= 2.015f)
                    {
                        if (goleiroP2.transform.position.x >= -2.015f)
                        {
                            if (transform.position.z > 14.3f)
                            {
                                if (transform.position.z < 18)
                                {
                                    goleiroP2.transform.position = Vector3.Lerp(goleiroP2.transform.position, new Vector3(Mathf.Clamp(transform.position.x, -1.7f, 1.7f), goleiroP2.transform.position.y, goleiroP2.transform.position.z), Time.deltaTime * rapidezGoleiroP2);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles goals and outs, but only while play is live and the match has not ended.
    /// </summary>
    void OnTriggerEnter(Collider theCollision)
    {
        if (!OpcoesDeJogo.Instance.CPU)
        {
            if (iniciado == 1 && acabou != 1)
            {
                // GOL
                if (theCollision.GetComponent<Collider>() == Gol2 || theCollision.GetComponent<Collider>() == Gol22 || theCollision.GetComponent<Collider>() == Gol23)
                {
                    // foiGol keeps one entry from counting twice through the three goal colliders.
                    if (foiGol != 1)
                    {
                        foiGol = 1;
                        StartCoroutine("GolEfeito");
                        golsP1++;

                        // The goal went to the side that was not shooting, so the turn end treats
                        // it as an own goal.
                        if (jogador == 2)
                        {
                            golContra = 1;
                            musicaGol2.Play();
                        }
                        else
                        {
                            musicaGol1.Play();
                        }

                        // ACHIEVEMENTS
                        if (meuJogador == 1)
                        {
                            // golsFavor is a stored lifetime count of goals for this device's
                            // side. hockey02 unlocks on the first such goal, and hockey03 and
                            // hockey04 when this match's score reaches 4 or 6. Each unlock sets a
                            // local key so it is granted once and adds to qtdAchievements, whether
                            // or not the player is signed in.
                            Prime31.P31Prefs.setInt("golsFavor", Prime31.P31Prefs.getInt("golsFavor") + 1);
                            if (!Prime31.P31Prefs.hasKey("hockey02") && Prime31.P31Prefs.getInt("golsFavor") == 1)
                            { // TROPHY 02 ÚNICO GOL
                                if (Prime31.PlayGameServices.isSignedIn())
                                {
                                    Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY02_ID", true);
                                }

                                Prime31.P31Prefs.setInt("hockey02", 1);

                                Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                            }
                            if (!Prime31.P31Prefs.hasKey("hockey03") && golsP1 == 4)
                            { // TROPHY 03 QUATRO GOLS
                                if (Prime31.PlayGameServices.isSignedIn())
                                {
                                    Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY03_ID", true);
                                }

                                Prime31.P31Prefs.setInt("hockey03", 1);

                                Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                            }
                            if (!Prime31.P31Prefs.hasKey("hockey04") && golsP1 == 6)
                            { // TROPHY 04 SEIS GOLS
                                if (Prime31.PlayGameServices.isSignedIn())
                                {
                                    Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY04_ID", true);
                                }

                                Prime31.P31Prefs.setInt("hockey04", 1);

                                Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                            }
                        }
                        else
                        {
                            // A goal for the other side only adds to the stored golsContra count.
                            Prime31.P31Prefs.setInt("golsContra", Prime31.P31Prefs.getInt("golsContra") + 1);
                        }

                        // The camera stops following the puck until the reset in golFunc.
                        camScriptVS.ligado = 0;

                        // golFunc starts while iniciado is still 1, so it passes its check and
                        // resets the puck after 3 s. The later golFunc call from GolEfeito finds
                        // iniciado at 0 and does nothing.
                        StartCoroutine(golFunc());

                        iniciado = 0;
                        travado = 1;
                    }
                }

                // Mirror of the block above for goals credited to side 2.
                if (theCollision.GetComponent<Collider>() == Gol1 || theCollision.GetComponent<Collider>() == Gol12 || theCollision.GetComponent<Collider>() == Gol13)
                {
                    if (foiGol != 1)
                    {
                        foiGol = 1;
                        StartCoroutine("GolEfeito");
                        golsP2++;

                        if (jogador == 1)
                        {
                            golContra = 1;
                            musicaGol1.Play();
                        }
                        else
                        {
                            musicaGol2.Play();
                        }

                        // ACHIEVEMENTS
                        if (meuJogador == 2)
                        {
                            Prime31.P31Prefs.setInt("golsFavor", Prime31.P31Prefs.getInt("golsFavor") + 1);
                            if (!Prime31.P31Prefs.hasKey("hockey02") && Prime31.P31Prefs.getInt("golsFavor") == 1)
                            { // TROPHY 02 ÚNICO GOL
                                if (Prime31.PlayGameServices.isSignedIn())
                                {
                                    Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY02_ID", true);
                                }

                                Prime31.P31Prefs.setInt("hockey02", 1);

                                Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                            }
                            if (!Prime31.P31Prefs.hasKey("hockey03") && golsP2 == 4)
                            { // TROPHY 03 QUATRO GOLS
                                if (Prime31.PlayGameServices.isSignedIn())
                                {
                                    Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY03_ID", true);
                                }

                                Prime31.P31Prefs.setInt("hockey03", 1);

                                Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                            }
                            if (!Prime31.P31Prefs.hasKey("hockey04") && golsP2 == 6)
                            { // TROPHY 04 SEIS GOLS
                                if (Prime31.PlayGameServices.isSignedIn())
                                {
                                    Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY04_ID", true);
                                }

                                Prime31.P31Prefs.setInt("hockey04", 1);

                                Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                            }
                        }
                        else 
                        {
                            Prime31.P31Prefs.setInt("golsContra", Prime31.P31Prefs.getInt("golsContra") + 1);
                        }

                        camScriptVS.ligado = 0;

                        StartCoroutine(golFunc());

                        iniciado = 0;
                        travado = 1;
                    }
                }
            }

            // Out of play. The Fora tag always counts, while the Torcida tag counts only while
            // travado is 0.
            if (iniciado == 1 && acabou != 1)
            {
                // FORA
                if (theCollision.tag == "Fora")
                {
                    // For example, a puck leaving at (4.2, -19) gives saiuX 11 and saiuZ -17, and
                    // foraFunc puts it back at (8.85, 0.38, -12.85).
                    saiuX = transform.position.x;
                    saiuZ = transform.position.z;

                    if (saiuX > 0)
                    {
                        saiuX = 11;
                    }
                    else
                    {
                        saiuX = -11;
                    }

                    if (saiuZ > 17)
                    {
                        saiuZ = 17;
                    }

                    if (saiuZ < -17)
                    {
                        saiuZ = -17;
                    }

                    NGUIfora.enabled = true;

                    iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1, "easeType", "easeOutBack"));
                    iniciado = 0;
                    camScriptVS.ligado = 0;
                    travado = 1;

                    // Play stays stopped until foraFunc restores the puck two seconds later.
                    StartCoroutine(foraFunc());
                }

                // TORCIDA
                if (theCollision.tag == "Torcida" && travado == 0)
                {
                    saiuX = transform.position.x;
                    saiuZ = transform.position.z;

                    if (saiuX > 0)
                    {
                        saiuX = 11;
                    }
                    else
                    {
                        saiuX = -11;
                    }

                    if (saiuZ > 17)
                    {
                        saiuZ = 17;
                    }

                    if (saiuZ < -17)
                    {
                        saiuZ = -17;
                    }

                    NGUIfora.enabled = true;

                    iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1, "easeType", "easeOutBack"));
                    iniciado = 0;
                    camScriptVS.ligado = 0;
                    travado = 1;

                    StartCoroutine(foraFunc());
                }
            }
        }
    }

    /// <summary>
    /// Slide volume follows the speed along z on the floor object. For example, 10 gives 0.2.
    /// Sliding slower than 0.5, or on any other object, mutes it.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.name == "Reflexo-Piso" && Mathf.Abs(collision.relativeVelocity.z) > 0.5f)
        {
            slide.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
        }
        else
        {
            slide.volume = 0;
        }
    }

    /// <summary>
    /// Clears the net animation two seconds after a net hit.
    /// </summary>
    IEnumerator CancelaRede()
    {
        yield return new WaitForSeconds(2f);
        animaRede.SetBool("roda", false);
    }

    /// <summary>
    /// Handles net hits and impact sounds. Impacts on pins, keepers, sides and glass are also sent
    /// to the other device.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (!OpcoesDeJogo.Instance.CPU)
        {
            // REDE
            if (collision.gameObject.name == "collider-rede-dentro1")
            {
                // The puck inside the net is slowed to 1/3 unit/s along +z. The outside-net
                // colliders below use 1/1.3, about 0.77.
                trail.enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.forward / 3;
                animaRede.SetBool("roda", true);

                StartCoroutine("CancelaRede");
            }

            if (collision.gameObject.name == "collider-rede-dentro2")
            {
                trail.enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.forward / 3;
                animaRede.SetBool("roda", true);

                StartCoroutine("CancelaRede");
            }

            if (collision.gameObject.name == "collider-rede-fora1")
            {
                trail.enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.forward / 1.3f;
                animaRede.SetBool("roda", true);

                StartCoroutine("CancelaRede");
            }

            if (collision.gameObject.name == "collider-rede-fora2")
            {
                trail.enabled = false;
                GetComponent<Rigidbody>().velocity = Vector3.forward / 1.3f;
                animaRede.SetBool("roda", true);

                StartCoroutine("CancelaRede");
            }

            // SONS
            if (collision.gameObject == Trave1)
            {
                // The post sound plays only when neither the goal sound nor the post sound is
                // already playing.
                if (!audioGol.isPlaying)
                {
                    if (!audioTrave.isPlaying)
                    {
                        audioTrave.volume = 0.7f;
                        audioTrave.Play();
                    }
                }
            }

            if (collision.gameObject == PinosP1)
            {
                // Impact volume is the relative speed along z divided by 50; for example, 25 gives
                // 0.5. The same value goes to the other device in an unreliable Som message,
                // formatted with the invariant culture to match how Som parses it.
                audioBate.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
                audioBate.Play();

                UnitySerializer srlzr = new UnitySerializer();
                srlzr.Serialize("Som");
                srlzr.Serialize((Mathf.Abs(collision.relativeVelocity.z) / 50).ToString(CultureInfo.InvariantCulture));

                byte[] byteArray = srlzr.ByteArray;

                Prime31.GPGMultiplayer.sendUnreliableRealtimeMessageToAll(byteArray);
            }

            if (collision.gameObject == PinosP2)
            {
                audioBate.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
                audioBate.Play();

                UnitySerializer srlzr = new UnitySerializer();
                srlzr.Serialize("Som");
                srlzr.Serialize((Mathf.Abs(collision.relativeVelocity.z) / 50).ToString(CultureInfo.InvariantCulture));

                byte[] byteArray = srlzr.ByteArray;

                Prime31.GPGMultiplayer.sendUnreliableRealtimeMessageToAll(byteArray);
            }

            if (collision.gameObject == goleiroP1)
            {
                audioBate.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
                audioBate.Play();

                UnitySerializer srlzr = new UnitySerializer();
                srlzr.Serialize("Som");
                srlzr.Serialize((Mathf.Abs(collision.relativeVelocity.z) / 50).ToString(CultureInfo.InvariantCulture));

                byte[] byteArray = srlzr.ByteArray;

                Prime31.GPGMultiplayer.sendUnreliableRealtimeMessageToAll(byteArray);
            }

            if (collision.gameObject == goleiroP2)
            {
                audioBate.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
                audioBate.Play();

                UnitySerializer srlzr = new UnitySerializer();
                srlzr.Serialize("Som");
                srlzr.Serialize((Mathf.Abs(collision.relativeVelocity.z) / 50).ToString(CultureInfo.InvariantCulture));

                byte[] byteArray = srlzr.ByteArray;

                Prime31.GPGMultiplayer.sendUnreliableRealtimeMessageToAll(byteArray);
            }

            if (collision.gameObject == laterais)
            {
                audioBate.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
                audioBate.Play();

                UnitySerializer srlzr = new UnitySerializer();
                srlzr.Serialize("Som");
                srlzr.Serialize((Mathf.Abs(collision.relativeVelocity.z) / 50).ToString(CultureInfo.InvariantCulture));

                byte[] byteArray = srlzr.ByteArray;

                Prime31.GPGMultiplayer.sendUnreliableRealtimeMessageToAll(byteArray);
            }

            if (collision.gameObject == vidros)
            {
                audioBate.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
                audioBate.Play();

                UnitySerializer srlzr = new UnitySerializer();
                srlzr.Serialize("Som");
                srlzr.Serialize((Mathf.Abs(collision.relativeVelocity.z) / 50).ToString(CultureInfo.InvariantCulture));

                byte[] byteArray = srlzr.ByteArray;

                Prime31.GPGMultiplayer.sendUnreliableRealtimeMessageToAll(byteArray);
            }

            // Floor impacts play only locally and are not sent.
            if (collision.gameObject.name == "Reflexo-Piso")
            {
                audioBate.volume = Mathf.Abs(collision.relativeVelocity.z) / 50;
                audioBate.Play();
            }
        }
    }

    /// <summary>
    /// Plays the impact sound at a volume received from the other device. It parses with the
    /// invariant culture, so a malformed string throws.
    /// </summary>
    public void Som(string qualVolume)
    {
        audioBate.volume = float.Parse(qualVolume, CultureInfo.InvariantCulture);
        audioBate.Play();
    }

    /// <summary>
    /// Goal celebration. Time slows to 0.55 and the field of view zooms from 68 to 35 through the
    /// animateFieldOfView update callback. After 0.5 scaled seconds (about 0.9 real ones) time is
    /// restored, then the banner, horn, stars, shake and particles play and the view zooms back
    /// out.
    /// </summary>
    IEnumerator GolEfeito()
    {
        Time.timeScale = 0.55f;

        if (orgao.isPlaying)
        {
            orgao.Stop();
        }

        audioGol.volume = 0.8f;
        audioGol.Play();

        camScriptVS.gol = 1;

        iTween.ValueTo(gameObject, iTween.Hash("from", 68, "to", 35, "time", 0.2f, "onupdate", "animateFieldOfView", "easeType", "easeOutBack"));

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

        iTween.ShakePosition(cam.gameObject, iTween.Hash("x", 5f, "y", 5f, "time", 0.5f));

        iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1, "easeType", "easeOutBack"));
        // Runs after iniciado has been set to 0, so this call returns at once.
        StartCoroutine(golFunc());
        particulas1.Emit();

        iTween.ValueTo(gameObject, iTween.Hash("from", 35, "to", 68, "time", 0.2f, "onupdate", "animateFieldOfView", "easeType", "easeOutBack"));

        camScriptVS.gol = 0;
    }

    /// <summary>
    /// Puck reset after a goal. Three seconds after the goal it clears foiGol, stops and centres
    /// the puck, restarts play, hides the banner, and renews the fire copy.
    /// </summary>
    IEnumerator golFunc()
    {
        if (iniciado == 1)
        {
            if (audioTrave.isPlaying)
            {
                audioTrave.Stop();
            }

            yield return new WaitForSeconds(3);
            foiGol = 0;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            // Resets the puck to 90° about x at the centre, 0.08 above the floor.
            GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(90, 0, 0);
            transform.position = new Vector3(0, 0.08f, 0);
            iniciado = 1;
            travado = 0;
            iTween.ScaleTo(NGUIgoal.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));

            trail.enabled = false;

            // Replaces the fire copy and stops the goal particles before play resumes.
            Destroy(fogoCopia);
            resetaFogo();
            particulas1.emit = false;

            camScriptVS.ligado = 1;
        }
    }

    /// <summary>
    /// Two seconds after an out, stops the puck and places it at the corner on the exit side. saiuX
    /// is always ±11, but if saiuZ is exactly 0 no corner matches and the puck keeps its position.
    /// </summary>
    IEnumerator foraFunc()
    {
        audioFora.Play();
        yield return new WaitForSeconds(2);

        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        GetComponent<Rigidbody>().transform.localEulerAngles = new Vector3(90, 0, 0);

        if (saiuX < 0 && saiuZ > 0)
        {
            transform.position = new Vector3(-8.85f, 0.38f, 12.85f);
        }

        if (saiuX > 0 && saiuZ > 0)
        {
            transform.position = new Vector3(8.85f, 0.38f, 12.85f);
        }

        if (saiuX < 0 && saiuZ < 0)
        {
            transform.position = new Vector3(-8.85f, 0.38f, -12.85f);
        }

        if (saiuX > 0 && saiuZ < 0)
        {
            transform.position = new Vector3(8.85f, 0.38f, -12.85f);
        }

        // Velocity is cleared again after the move.
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        iniciado = 1;
        travado = 0;

        iTween.ScaleTo(NGUIfora.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));

        trail.enabled = false;

        Destroy(fogoCopia);
        resetaFogo();

        camScriptVS.ligado = 1;
    }

    /// <summary>
    /// Fires the local shot from the current or given power. The power picks a band, and each band
    /// draws a random divisor from a different pair of bounds. The shot is then sent to the other
    /// device, the controls are hidden, and the turn-end wait begins.
    /// </summary>
    public void DoInput(int forcaChute)
    {
        camScriptVS.travaMovimento = 0;

        // A non-zero argument overrides the bar value; Chute passes 0.
        if (forcaChute != 0)
        {
            forca = forcaChute;
        }

        controleBola = 1;

        audioChute.Play();

        travado = 1;

        float rndForca = 0;

        // Shot particles start at the puck, turned to the camera's yaw.
        particulasTacada.transform.position = transform.position;
        particulasTacada.transform.localEulerAngles = new Vector3(0, cam.transform.localEulerAngles.y, 0);
        particulasTacada.Emit();

        // Fire band: power above ceil(148 - skill2 / 2), for example above 146 with skill2 of 4.
        // These shots play the fire effect and the shot sound.
        if (forca > Mathf.Ceil(148 - OpcoesDeJogo.Instance.skill2 * 0.5f))
        {
            fogoCopia.GetComponent<ParticleSystem>().Play();

            rndForca = UnityEngine.Random.Range(forca2, forca3);
            audioTiro.Play();
            // Horizontal push is the camera's forward x and z times power × 1.25; the upward push
            // is power divided by the random divisor. For example, power 100 with divisor 5 gives
            // an upward push of 20 and a horizontal factor of 125.
            GetComponent<Rigidbody>().AddForce(cam.transform.forward.x * (forca * 1.25f), forca / rndForca, cam.transform.forward.z * (forca * 1.25f), ForceMode.Impulse);
        }
        else if (forca > 130)
        {
            trail.enabled = true;

            rndForca = UnityEngine.Random.Range(forca1, forca4);
            GetComponent<Rigidbody>().AddForce(cam.transform.forward.x * (forca * 1.25f), forca / rndForca, cam.transform.forward.z * (forca * 1.25f), ForceMode.Impulse);
        }
        else if (forca > 90)
        {
            trail.enabled = false;

            rndForca = UnityEngine.Random.Range(forca2, forca5);
            GetComponent<Rigidbody>().AddForce(cam.transform.forward.x * (forca * 1.25f), forca / rndForca, cam.transform.forward.z * (forca * 1.25f), ForceMode.Impulse);
        }
        else
        {
            trail.enabled = false;

            rndForca = UnityEngine.Random.Range(forca2, forca3);
            GetComponent<Rigidbody>().AddForce(cam.transform.forward.x * (forca * 1.25f), forca / rndForca, cam.transform.forward.z * (forca * 1.25f), ForceMode.Impulse);
        }

        // The power goes out reliably as AdicionaFogo so the other device can play the matching
        // effects.
        UnitySerializer srlzr = new UnitySerializer();
        srlzr.Serialize("AdicionaFogo");
        srlzr.Serialize(forca.ToString());

        byte[] byteArray = srlzr.ByteArray;

        Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArray);

        iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        NGUIchute.enabled = false;

        camScriptVS.travaMovimento = 0;
        // Starts the half-second wait before the turn end may run.
        StartCoroutine("Vira");
    }

    /// <summary>
    /// Arms the turn end 0.5 s after the shot. FixedUpdate only runs it once controle is 1 and the
    /// puck is at rest again.
    /// </summary>
    IEnumerator Vira()
    {
        yield return new WaitForSeconds(0.5f);
        controle = 1;
    }

    /// <summary>
    /// Completion callback of the golden-goal banner, which shrinks it half a second after it
    /// finishes growing.
    /// </summary>
    IEnumerator TiraGolden()
    {
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
    }

    /// <summary>
    /// Watcher-side effects of the opponent's shot. The opponent timer is hidden, and the power is
    /// compared with the same formula as DoInput using skillOP2 in place of skill2. int.Parse
    /// throws on a payload that is not an integer.
    /// </summary>
    public void AdicionaFogo(string taxaForcaOP)
    {
        audioChute.Play();
        barraTempoChuteOP.enabled = false;
        tempoChuteOP.transform.localScale = Vector3.zero;
        textoChuteOP.transform.localScale = Vector3.zero;

        if (int.Parse(taxaForcaOP) > Mathf.Ceil(148 - OpcoesDeJogo.Instance.skillOP2 * 0.5f))
        {
            fogoCopia.GetComponent<ParticleSystem>().Play();

            audioTiro.Play();
        }
        else if (int.Parse(taxaForcaOP) > 130)
        {
            trail.enabled = true;
        }
    }

    /// <summary>
    /// Formats t as mm:ss. For example, t = 59.7 gives 0 minutes and 59 seconds, so "00:59"; t = 60
    /// gives "01:00".
    /// </summary>
    string ConvertTimeToString()
    {
        int minutes = Mathf.FloorToInt(t % 3600 / 60);
        int seconds = Mathf.FloorToInt(t) % 60;

        return (minutes.ToString("00") + ":" + seconds.ToString("00"));
    }

    /// <summary>
    /// Creates a new fire copy as a child of the puck at its origin. The calls before it destroy
    /// the previous copy.
    /// </summary>
    public void resetaFogo()
    {
        fogoCopia = Instantiate(fogo) as GameObject;
        fogoCopia.transform.parent = gameObject.transform;
        fogoCopia.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// End of match. It broadcasts Acabou, fades the camera, hides the controls, then shows the win
    /// or lose screen for this device's side and updates the stored results.
    /// </summary>
    IEnumerator Fim()
    {
        // The other device's handler starts its own Fim, which sends Acabou back. The acabou guard
        // there and here stops the messages from bouncing further.
        UnitySerializer srlzrFim = new UnitySerializer();
        srlzrFim.Serialize("Acabou");

        byte[] byteArrayFim = srlzrFim.ByteArray;

        Prime31.GPGMultiplayer.sendReliableRealtimeMessageToAll(byteArrayFim);

        iTween.CameraFadeAdd();
        iTween.CameraFadeDepth(999999);
        iTween.CameraFadeTo(iTween.Hash("amount", 0.3f, "time", 1, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));

        acabou = 1;
        travado = 1;
        iniciado = 0;
        camScriptVS.ligado = 0;

        forca = 0;
        // Moves the opponent timer far off screen.
        tempoChuteOP.transform.position = new Vector3(1000, 3000, 0);

        OpcoesDeJogo.Instance.MostraAds = true;

        iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.3f, "easeType", "easeInBack"));

        yield return new WaitForSeconds(0.4f);

        if (!OpcoesDeJogo.Instance.CHALLENGE)
        {
            iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "easeType", "easeOutBack"));
            yield return new WaitForSeconds(0.3f);
        }

        // The server wins with golsP1 > golsP2, and the other device uses the reverse test. Level
        // scores show neither screen.
        if (meuJogador == 1)
        {
            if (golsP1 > golsP2)
            {
                audioGol.volume = 0.4f;
                audioGol.Play();

                NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUIPlacarWin.text = golsP1 + " X " + golsP2;
                NGUINomeGCP1Win.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP2Win.text = OpcoesDeJogo.Instance.nomeGCOP;

                Prime31.P31Prefs.setInt("partidasGanhasMP", Prime31.P31Prefs.getInt("partidasGanhasMP") + 1);

                // Outside challenge mode a win adds ODpremio to the encrypted coin total and
                // ODpontos to the points, then submits the points. For example, 120 coins + 50
                // gives 170, stored and copied into OpcoesDeJogo.
                if (!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
                    ES2.Save<int>((moedas + OpcoesDeJogo.Instance.ODpremio), "pinhockey.txt?encrypt=true&tag=moedas");
                    OpcoesDeJogo.Instance.moedas = moedas + OpcoesDeJogo.Instance.ODpremio;
                    AtualizaMoedas.Instance.Atualiza();

                    pontos = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos");
                    ES2.Save<int>((pontos + OpcoesDeJogo.Instance.ODpontos), "pinhockey.txt?encrypt=true&tag=pontos");
                    OpcoesDeJogo.Instance.pontos = pontos + OpcoesDeJogo.Instance.ODpontos;

                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, System.String.Empty);
                    }
                }

                NGUIpointsWin.text = "+" + OpcoesDeJogo.Instance.ODpontos.ToString() + " " + Localization.Get("Points2");

                PrizeValorWinVS.GetComponent<UILabel>().text = "+" + OpcoesDeJogo.Instance.ODpremio.ToString();

                // ACHIEVEMENTS
                if (!Prime31.P31Prefs.hasKey("hockey10") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 200)
                {
                    // The win milestones compare the combined single- and multiplayer win count
                    // with exactly 200, 800 and 1500.
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY10_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey10", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }
                if (!Prime31.P31Prefs.hasKey("hockey11") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 800)
                {
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY11_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey11", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }
                if (!Prime31.P31Prefs.hasKey("hockey12") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 1500)
                {
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY12_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey12", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }

                // Shutout milestone: this side won and the other side scored 0.
                if (!Prime31.P31Prefs.hasKey("hockey05") && golsP2 == 0)
                { // TROPHY 05 WIN SHUT OUT
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY05_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey05", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }

                if (!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "easeType", "easeOutBack"));
                    yield return new WaitForSeconds(0.3f);
                }
                else
                {
                    // Challenge mode hides the prize and point labels on the result screen.
                    PrizeWinVS.transform.localScale = Vector3.zero;
                    PrizeValorWinVS.transform.localScale = Vector3.zero;
                    PrizeLoseVS.transform.localScale = Vector3.zero;
                    NGUIpointsLose.transform.localScale = Vector3.zero;
                    NGUIpointsWin.transform.localScale = Vector3.zero;
                }

                // Places the result prompt and grows it from zero scale, with the bars.
                promptWin.transform.localPosition = new Vector3(0, 296, 1);

                promptWin.transform.localScale = Vector3.zero;
                iTween.ScaleTo(promptWin, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
                fogosartificio.Play();
                audioFogos.Play();
            }
            else if (golsP1 < golsP2)
            {
                NGUIflagLose1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagLose2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUIPlacarLose.text = golsP1 + " X " + golsP2;
                NGUINomeGCP1Lose.text = PlayerPrefs.GetString("nomeGC");
                NGUINomeGCP2Lose.text = OpcoesDeJogo.Instance.nomeGCOP;

                // A loss is always counted. Points are taken only outside challenge mode.
                Prime31.P31Prefs.setInt("partidasPerdidasMP", Prime31.P31Prefs.getInt("partidasPerdidasMP") + 1);

                if (!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    pontos = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos");
                    // Points never go below 0. For example, 30 - 50 stores 0.
                    if (pontos - OpcoesDeJogo.Instance.ODpontosDerrota >= 0)
                    {
                        ES2.Save<int>((pontos - OpcoesDeJogo.Instance.ODpontosDerrota), "pinhockey.txt?encrypt=true&tag=pontos");
                        OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                    }
                    else
                    {
                        ES2.Save<int>(0, "pinhockey.txt?encrypt=true&tag=pontos");
                        OpcoesDeJogo.Instance.pontos = 0;
                    }

                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, System.String.Empty);
                    }
                }

                NGUIpointsLose.text = "-" + OpcoesDeJogo.Instance.ODpontosDerrota.ToString() + " " + Localization.Get("Points2");

                promptLose.transform.localPosition = new Vector3(0, 296, 1);
                promptLose.transform.localScale = Vector3.zero;
                iTween.ScaleTo(promptLose, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
            }
        }
        else
        {
            // The other device's mirror: it wins with golsP1 < golsP2, and flags and names are
            // swapped so the local side is shown second.
            if (golsP1 < golsP2)
            {
                audioGol.volume = 0.4f;
                audioGol.Play();

                NGUIflagWin2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagWin1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUIPlacarWin.text = golsP1 + " X " + golsP2;
                NGUINomeGCP1Win.text = OpcoesDeJogo.Instance.nomeGCOP;
                NGUINomeGCP2Win.text = PlayerPrefs.GetString("nomeGC");

                Prime31.P31Prefs.setInt("partidasGanhasMP", Prime31.P31Prefs.getInt("partidasGanhasMP") + 1);

                if (!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
                    ES2.Save<int>((moedas + OpcoesDeJogo.Instance.ODpremio), "pinhockey.txt?encrypt=true&tag=moedas");
                    OpcoesDeJogo.Instance.moedas = moedas + OpcoesDeJogo.Instance.ODpremio;
                    AtualizaMoedas.Instance.Atualiza();

                    pontos = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos");
                    ES2.Save<int>((pontos + OpcoesDeJogo.Instance.ODpontos), "pinhockey.txt?encrypt=true&tag=pontos");
                    OpcoesDeJogo.Instance.pontos = pontos + OpcoesDeJogo.Instance.ODpontos;

                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, System.String.Empty);
                    }
                }

                NGUIpointsWin.text = "+" + OpcoesDeJogo.Instance.ODpontos.ToString() + " " + Localization.Get("Points2");
                PrizeValorWinVS.GetComponent<UILabel>().text = "+" + OpcoesDeJogo.Instance.ODpremio.ToString();

                // ACHIEVEMENTS
                if (!Prime31.P31Prefs.hasKey("hockey10") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 200)
                {
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY10_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey10", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }
                if (!Prime31.P31Prefs.hasKey("hockey11") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 800)
                {
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY11_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey11", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }
                if (!Prime31.P31Prefs.hasKey("hockey12") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 1500)
                {
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY12_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey12", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }

                if (!Prime31.P31Prefs.hasKey("hockey05") && golsP1 == 0)
                { // TROPHY 05 WIN SHUT OUT
                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY05_ID", true);
                    }

                    Prime31.P31Prefs.setInt("hockey05", 1);

                    Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
                }

                if (!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "easeType", "easeOutBack"));
                    yield return new WaitForSeconds(0.3f);
                }
                else
                {
                    PrizeWinVS.transform.localScale = Vector3.zero;
                    PrizeValorWinVS.transform.localScale = Vector3.zero;
                    PrizeLoseVS.transform.localScale = Vector3.zero;
                    NGUIpointsLose.transform.localScale = Vector3.zero;
                    NGUIpointsWin.transform.localScale = Vector3.zero;
                }

                promptWin.transform.localPosition = new Vector3(0, 296, 1);

                promptWin.transform.localScale = Vector3.zero;
                iTween.ScaleTo(promptWin, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
                fogosartificio.Play();
                audioFogos.Play();
            }
            else if (golsP1 > golsP2)
            {
                NGUIflagLose2.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMEP1;
                NGUIflagLose1.spriteName = "TIME-" + OpcoesDeJogo.Instance.TIMECPU;
                NGUIPlacarLose.text = golsP1 + " X " + golsP2;
                NGUINomeGCP1Lose.text = OpcoesDeJogo.Instance.nomeGCOP;
                NGUINomeGCP2Lose.text = PlayerPrefs.GetString("nomeGC");

                Prime31.P31Prefs.setInt("partidasPerdidasMP", Prime31.P31Prefs.getInt("partidasPerdidasMP") + 1);

                if (!OpcoesDeJogo.Instance.CHALLENGE)
                {
                    pontos = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos");
                    if (pontos - OpcoesDeJogo.Instance.ODpontosDerrota >= 0)
                    {
                        ES2.Save<int>((pontos - OpcoesDeJogo.Instance.ODpontosDerrota), "pinhockey.txt?encrypt=true&tag=pontos");
                        OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                    }
                    else
                    {
                        ES2.Save<int>(0, "pinhockey.txt?encrypt=true&tag=pontos");
                        OpcoesDeJogo.Instance.pontos = 0;
                    }

                    if (Prime31.PlayGameServices.isSignedIn())
                    {
                        Prime31.PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, System.String.Empty);
                    }
                }

                NGUIpointsLose.text = "-" + OpcoesDeJogo.Instance.ODpontosDerrota.ToString() + " " + Localization.Get("Points2");

                promptLose.transform.localPosition = new Vector3(0, 296, 1);

                promptLose.transform.localScale = Vector3.zero;
                iTween.ScaleTo(promptLose, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
                iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
            }
        }

        // Salva no Google
        if (Prime31.PlayGameServices.isSignedIn())
        {
            // Uploads the updated save as a cloud snapshot once the result is stored.
            byte[] savedData = ES2.LoadRaw("pinhockey.txt");

            Prime31.PlayGameServices.saveSnapshot("PinHockey", true, savedData, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.MostRecentlyModified);
        }

        // The opponent timer is hidden again 1.6 s later.
        yield return new WaitForSeconds(1.6f);

        tempoChuteOP.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Starts the disconnect ending unless the match is already over.
    /// </summary>
    private void playerDisconnected(string playerId)
    {
        if (acabou != 1)
        {
            StartCoroutine("FimDisconect");
        }
    }

    /// <summary>
    /// Opponent left. The local player is treated as the winner whatever the score: the win
    /// counter, coins, points and win milestones are updated and the win screen is shown with the
    /// "has left" notice.
    /// </summary>
    IEnumerator FimDisconect()
    {
        iTween.CameraFadeAdd();
        iTween.CameraFadeDepth(999999);
        iTween.CameraFadeTo(iTween.Hash("amount", 0.3f, "time", 1, "oncomplete", "TiraFadeGanhou", "oncompletetarget", gameObject));

        acabou = 1;
        travado = 1;
        iniciado = 0;
        camScriptVS.ligado = 0;

        forca = 0;
        tempoChuteOP.transform.position = new Vector3(1000, 3000, 0);

        OpcoesDeJogo.Instance.MostraAds = true;

        NGUIHasLeft.transform.localScale = new Vector3(1, 1, 1);

        iTween.ScaleTo(NGUIchute.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIplacarFundo.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIpause.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUIbarra.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(NGUItraco.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));
        iTween.ScaleTo(tempoChuteOP.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "easeType", "easeInBack"));

        Prime31.P31Prefs.setInt("partidasGanhasMP", Prime31.P31Prefs.getInt("partidasGanhasMP") + 1);

        if (!OpcoesDeJogo.Instance.CHALLENGE)
        {
            moedas = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=moedas");
            ES2.Save<int>((moedas + OpcoesDeJogo.Instance.ODpremio), "pinhockey.txt?encrypt=true&tag=moedas");
            OpcoesDeJogo.Instance.moedas = moedas + OpcoesDeJogo.Instance.ODpremio;
            AtualizaMoedas.Instance.Atualiza();

            pontos = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos");
            ES2.Save<int>((pontos + OpcoesDeJogo.Instance.ODpontos), "pinhockey.txt?encrypt=true&tag=pontos");
            OpcoesDeJogo.Instance.pontos = pontos + OpcoesDeJogo.Instance.ODpontos;

            if (Prime31.PlayGameServices.isSignedIn())
            {
                Prime31.PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, System.String.Empty);
            }
        }

        yield return new WaitForSeconds(0.4f);

        if (!OpcoesDeJogo.Instance.CHALLENGE)
        {
            iTween.ScaleTo(minhasMoedas, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f, "easeType", "easeOutBack"));
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            PrizeWinVS.transform.localScale = Vector3.zero;
            PrizeValorWinVS.transform.localScale = Vector3.zero;
            PrizeLoseVS.transform.localScale = Vector3.zero;
            NGUIpointsLose.transform.localScale = Vector3.zero;
            NGUIpointsWin.transform.localScale = Vector3.zero;
        }

        audioGol.volume = 0.4f;
        audioGol.Play();

        // The flag for this device's own team goes in the first slot, chosen by side.
        NGUIflagWin1.spriteName = "TIME-" + (meuJogador == 1 ? OpcoesDeJogo.Instance.TIMEP1 : OpcoesDeJogo.Instance.TIMECPU);
        NGUIflagWin2.spriteName = "TIME-" + (meuJogador == 1 ? OpcoesDeJogo.Instance.TIMECPU : OpcoesDeJogo.Instance.TIMEP1);
        NGUIPlacarWin.text = golsP1 + " X " + golsP2;
        NGUIpointsWin.text = "+" + OpcoesDeJogo.Instance.ODpontos.ToString() + " " + Localization.Get("Points2");
        PrizeValorWinVS.GetComponent<UILabel>().text = "+" + OpcoesDeJogo.Instance.ODpremio.ToString();

        if (meuJogador == 1)
        {
            NGUINomeGCP1Win.text = PlayerPrefs.GetString("nomeGC");
            NGUINomeGCP2Win.text = OpcoesDeJogo.Instance.nomeGCOP;
        }
        else
        {
            NGUINomeGCP1Win.text = OpcoesDeJogo.Instance.nomeGCOP;
            NGUINomeGCP2Win.text = PlayerPrefs.GetString("nomeGC");
        }

        // ACHIEVEMENTS
        if (!Prime31.P31Prefs.hasKey("hockey10") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 200)
        {
            if (Prime31.PlayGameServices.isSignedIn())
            {
                Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY10_ID", true);
            }

            Prime31.P31Prefs.setInt("hockey10", 1);

            Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
        }
        if (!Prime31.P31Prefs.hasKey("hockey11") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 800)
        {
            if (Prime31.PlayGameServices.isSignedIn())
            {
                Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY11_ID", true);
            }

            Prime31.P31Prefs.setInt("hockey11", 1);

            Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
        }
        if (!Prime31.P31Prefs.hasKey("hockey12") && Prime31.P31Prefs.getInt("partidasGanhas") + Prime31.P31Prefs.getInt("partidasGanhasMP") == 1500)
        {
            if (Prime31.PlayGameServices.isSignedIn())
            {
                Prime31.PlayGameServices.unlockAchievement("ACHIEVEMENT_HOCKEY12_ID", true);
            }

            Prime31.P31Prefs.setInt("hockey12", 1);

            Prime31.P31Prefs.setInt("qtdAchievements", Prime31.P31Prefs.getInt("qtdAchievements") + 1);
        }

        promptWin.transform.localPosition = new Vector3(0, 296, 1);

        promptWin.transform.localScale = Vector3.zero;
        iTween.ScaleTo(promptWin, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.7f, "easeType", "easeOutBack"));
        iTween.ScaleTo(animaBarra, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f, "easeType", "easeOutBack"));
        iTween.ScaleTo(animaBarraMenor, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easeType", "easeOutBack"));
        fogosartificio.Play();
        audioFogos.Play();

        // Salva no Google
        if (Prime31.PlayGameServices.isSignedIn())
        {
            byte[] savedData = ES2.LoadRaw("pinhockey.txt");

            Prime31.PlayGameServices.saveSnapshot("PinHockey", true, savedData, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.MostRecentlyModified);
        }

        yield return new WaitForSeconds(1.6f);

        tempoChuteOP.transform.localScale = Vector3.zero;
    }

    /// <summary>
    /// Leaving the app mid-match forfeits it. On the pause call, acabou is set and a loss is
    /// counted, the room is left, and assets are freed. On the resume call (paused false) the
    /// penalty is skipped because acabou is already 1, and the menu scene loads.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (!OpcoesDeJogo.Instance.CPU && acabou != 1)
        {
            // The loss is always counted, but points are taken only when this device's side is
            // behind; a level or leading score costs none.
            acabou = jaPerdeu = 1;

            Prime31.P31Prefs.setInt("partidasPerdidasMP", Prime31.P31Prefs.getInt("partidasPerdidasMP") + 1);

            if (!OpcoesDeJogo.Instance.CHALLENGE)
            {
                if (meuJogador == 1)
                {
                    if (golsP1 < golsP2)
                    {
                        pontos = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos");
                        if (pontos - OpcoesDeJogo.Instance.ODpontosDerrota >= 0)
                        {
                            ES2.Save<int>((pontos - OpcoesDeJogo.Instance.ODpontosDerrota), "pinhockey.txt?encrypt=true&tag=pontos");
                            OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                        }
                        else
                        {
                            ES2.Save<int>(0, "pinhockey.txt?encrypt=true&tag=pontos");
                            OpcoesDeJogo.Instance.pontos = 0;
                        }

                        if (Prime31.PlayGameServices.isSignedIn())
                        {
                            Prime31.PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, System.String.Empty);
                        }
                    }
                }
                else
                {
                    if (golsP1 > golsP2)
                    {
                        pontos = ES2.Load<int>("pinhockey.txt?encrypt=true&tag=pontos");
                        if (pontos - OpcoesDeJogo.Instance.ODpontosDerrota >= 0)
                        {
                            ES2.Save<int>((pontos - OpcoesDeJogo.Instance.ODpontosDerrota), "pinhockey.txt?encrypt=true&tag=pontos");
                            OpcoesDeJogo.Instance.pontos = pontos - OpcoesDeJogo.Instance.ODpontosDerrota;
                        }
                        else
                        {
                            ES2.Save<int>(0, "pinhockey.txt?encrypt=true&tag=pontos");
                            OpcoesDeJogo.Instance.pontos = 0;
                        }

                        if (Prime31.PlayGameServices.isSignedIn())
                        {
                            Prime31.PlayGameServices.submitScore("LEADERBOARD_POINTS_ID", OpcoesDeJogo.Instance.pontos, System.String.Empty);
                        }
                    }
                }
            }
        }

        // Salva no Google
        if (Prime31.PlayGameServices.isSignedIn())
        {
            byte[] savedData = ES2.LoadRaw("pinhockey.txt");

            Prime31.PlayGameServices.saveSnapshot("PinHockey", true, savedData, "Pin Hockey progress", Prime31.GPGSnapshotConflictPolicy.MostRecentlyModified);
        }

        // The room is left on every call in multiplayer, and the menu loads only when the app
        // resumes.
        if (!OpcoesDeJogo.Instance.CPU)
        {
            Prime31.GPGMultiplayer.leaveRoom();
            OpcoesDeJogo.Instance.MostraAds = true;
                                
            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            if (!paused)
            {
                Application.LoadLevel("Menu");
            }
        }
    }

    /// <summary>
    /// Decodes a message from the other device. The first string names it, and any further values
    /// must be read in the same order the sender wrote them.
    /// </summary>
    void onRealTimeMessageReceivedEvent(string senderParticipantId, byte[] data)
    {
        UnitySerializer srlzr = new UnitySerializer(data);

        string func = srlzr.DeserializeString();

        switch (func)
        {
            case "Jogo":

                // Camera, clock, opponent timer and puck pose are applied only while watching, so
                // the shooter's own physics is never overwritten.
                if (jogador != meuJogador)
                {
                    cam.rotation = srlzr.DeserializeQuaternion();
                    cam.position = srlzr.DeserializeVector3();
                    t = srlzr.DeserializeFloat();
                    barraTempoChuteOP.fillAmount = srlzr.DeserializeFloat();

                    Vector3 puckPosit = srlzr.DeserializeVector3();

                    Quaternion puckQuan = srlzr.DeserializeQuaternion();

                    // Gravity stays off on this puck while its position is set directly from these
                    // messages.
                    GetComponent<Rigidbody>().useGravity = false;

                    transform.position = puckPosit;
                    // The position is applied at once, while rotation eases toward the received
                    // value at rate deltaTime × 30.
                    transform.rotation = Quaternion.Lerp(transform.rotation, puckQuan, Time.deltaTime * 30);
                }

                break;

            // The other device is ready, which completes the handshake once the local flag is also
            // set.
            case "RecebeControleInicio":
                {
                    controleInicioAdversario = 1;
                }

                break;

            case "Golden":

                audioFora.Play();

                iTween.ScaleTo(NGUIgoldenGoal.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 1.5f, "oncomplete", "TiraGolden", "easeType", "easeOutBack", "oncompletetarget", gameObject));
                goldenGoal = 1;

                break;

            // Same guarded ending as Acabou(): the first arrival starts Fim and later ones are
            // ignored.
            case "Acabou":

                if (acabou != 1)
                {
                    travado = 1;
                    audioAcabou.Play();
                    iniciado = 0;
                    acabou = 1;

                    StartCoroutine("Fim");
                }

                break;

            // The opponent has passed the turn, so the camera script switches it here.
            case "Vira":
                camScriptVS.Vira("OK");

                break;

            case "GolContra":
                // Own goal: the sender's side number is passed on so the camera script can hand
                // the turn back to it.
                camScriptVS.Vira(srlzr.DeserializeString());

                break;

            case "Som":
                Som(srlzr.DeserializeString());

                break;

            case "AdicionaFogo":
                AdicionaFogo(srlzr.DeserializeString());

                break;
        }
    }

    /// <summary>
    /// Losing the room before the match ends is handled as the opponent leaving.
    /// </summary>
    private void onDisconnectedFromRoomEvent()
    {
        if (acabou != 1)
        {
            StartCoroutine("FimDisconect");
        }
    }
}
