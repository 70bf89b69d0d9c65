using UnityEngine;

/// <summary>
/// Match options and player state on the "Opcoes" object, kept across scenes. It reads the saved state
/// when it wakes, and on the first launch (no save file yet) writes the values the menus read.
/// </summary>
public class OpcoesDeJogo : MonoBehaviour {

	public static OpcoesDeJogo Instance;

	public bool CPU = true;
	public bool MULTIPLAYER, SERVER, CHALLENGE, MostraAds;
	public string TIMEP1, TIMECPU, qualCopa, nomeGCOP;
	public int skill1, skill2, skill3, skill4;
	public int skillOP1, skillOP2, skillOP3, skillOP4;
	public int round, moedas, pontos, SorteioServer;
	// Stake, prize and points of an online division match.
	public int ODaposta = 10, ODpremio = 20, ODpontos = 20, ODpontosDerrota = 10;

	/// <summary>
	/// The same rule the opponent's division follows: 10 less one per 100 points, 10 at 0 points, and
	/// the top division, 1, from 900 points on.
	/// </summary>
	public int divisao {
		get {
			if (pontos >= 900)
				return 1;
			if (pontos > 0)
				return (int) (10 - Mathf.Floor(pontos/100));
			return 10;
		}
	}

	void Awake () {
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);

		if (!ES2.Exists("pinhockey.txt"))
			PrimeiroAcesso();

		moedas = ES2.Load<int>(Funcoes.dataPath + "encrypt=true&tag=moedas");
		pontos = ES2.Load<int>(Funcoes.dataPath + "encrypt=true&tag=pontos");
		skill1 = ES2.Load<int>(Funcoes.dataPath + "tag=skill1");
		skill2 = ES2.Load<int>(Funcoes.dataPath + "tag=skill2");
		skill3 = ES2.Load<int>(Funcoes.dataPath + "tag=skill3");
		skill4 = ES2.Load<int>(Funcoes.dataPath + "tag=skill4");
		round = ES2.Load<int>(Funcoes.dataPath + "tag=Round");
		qualCopa = ES2.Load<string>(Funcoes.dataPath + "tag=CopaAtual");
	}

	/// <summary>
	/// The values the game reads but never writes: the first ball owned and in use, round 1, no cup, a
	/// starting team in use, division 10 and sound on.
	/// </summary>
	void PrimeiroAcesso () {
		ES2.Save(1, Funcoes.dataPath + "tag=contagemBolas");
		ES2.Save(1, Funcoes.dataPath + "tag=bola1");
		ES2.Save(1, Funcoes.dataPath + "tag=bolaEmUso");
		ES2.Save(1, Funcoes.dataPath + "tag=Round");
		ES2.Save("NENHUMA", Funcoes.dataPath + "tag=CopaAtual");
		ES2.Save(1, Funcoes.dataPath + "tag=contagemTimes");
		ES2.Save("Brasil", Funcoes.dataPath + "tag=time1");
		ES2.Save(1, Funcoes.dataPath + "tag=timeEmUso");
		ES2.Save(10, Funcoes.dataPath + "tag=DivisaoAtual");
		PlayerPrefs.SetInt("Som", 1);
	}
}
