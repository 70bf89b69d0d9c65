using UnityEngine;

/// <summary>
/// The online match camera. On the side on turn it faces the way that player attacks (player 1 towards
/// +z, player 2 towards -z), follows the ball while ligado is 1, aims by dragging unless travaMovimento is
/// 1, and sends the "Jogo" state each fixed step for the waiting side to mirror.
/// </summary>
public class CamMoveVS : MonoBehaviour {

	public int travaMovimento, jogador = 1, vira, ligado, gol;
	public float distancia = 6f, altura = 2.5f;
	private float mira;
	private Transform bola;
	private JogoVS jogo;

	void Start () {
		bola = GameObject.Find("Bola").transform;
		jogo = bola.GetComponent<JogoVS>();
		mira = jogador == 1 ? 0f : 180f;
	}

	void Update () {
		// The waiting side shows the camera the shooter sends.
		if (jogo.jogador != jogo.meuJogador) return;
		if (vira == 1)
		{
			mira = jogador == 1 ? 0f : 180f;
			vira = 0;
		}
		if (travaMovimento != 1)
			mira += Input.GetAxis("Mouse X");
		transform.rotation = Quaternion.Euler(0f, mira, 0f);
		if (ligado == 1 && gol == 0)
			transform.position = bola.position - transform.forward * distancia + new Vector3(0f, altura, 0f);
	}

	/// <summary>
	/// In the order JogoVS reads it: camera rotation and position, time, shot bar, puck position and
	/// rotation.
	/// </summary>
	void FixedUpdate () {
		if (jogo.jogador != jogo.meuJogador) return;
		UnitySerializer srlzr = new UnitySerializer();
		srlzr.Serialize("Jogo");
		srlzr.Serialize(transform.rotation);
		srlzr.Serialize(transform.position);
		srlzr.Serialize(jogo.t);
		srlzr.Serialize(jogo.tempoChute.fillAmount);
		srlzr.Serialize(bola.position);
		srlzr.Serialize(bola.rotation);
		Prime31.GPGMultiplayer.sendUnreliableRealtimeMessageToAll(srlzr.ByteArray);
	}

	/// <summary>
	/// On the waiting side: "OK" when the opponent passed the turn, so this side shoots now; after an own
	/// goal, the shooter's number, who keeps the turn. Either way the own goal seen here is settled.
	/// </summary>
	public void Vira (string quem) {
		jogador = quem == "OK" ? jogo.meuJogador : int.Parse(quem);
		jogo.jogador = jogador;
		jogo.golContra = 0;
		vira = 1;
		if (jogador == jogo.meuJogador) jogo.MostraGUI();
	}
}
