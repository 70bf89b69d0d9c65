// The online match, from the start: options as the division search leaves them.
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers online matches over GPGMultiplayer. Room messages are fed in as text, and the outbox is
/// read to check what this side sends.
/// </summary>
public class OnlineTests : GameTest
{
	static JogoVS Jogo { get { return Get<JogoVS>("Bola"); } }

	/// <summary>A division search to the stadium; the opponent's draw makes this side the server (-1) or the
	/// client (100000).</summary>
	void Online(int draw, params string[] tags)
	{
		// nomeGC=Me is this player's shown name. Espanha, Rival and Noite in the room message are
		// the opponent's team, name and scene.
		Start(With(new[] { "moedas=100", "pontos=120", "time1=Italia", "bolaEmUso=3" }.Concat(tags).ToArray()), "nomeGC=Me");
		Run("signin me", "menu MenuOnlineDivision", "send ProcuraOD IniciaBuscaIOS", "room connected",
			"room message i:" + draw + " i:350 s:Espanha i:3 i:0 i:0 i:2 s:Rival s:photo7 s:Noite", "wait 6");
		Assert.Contains(Application.loadedLevelName, Scenes.Matches);
		// Cleared so later checks see only messages sent during the match.
		GPGMultiplayer.outbox.Clear();
	}

	/// <summary>
	/// Returns the outbox as names from Host.Describe and empties it. Each call thus sees only what
	/// was sent since the previous call.
	/// </summary>
	static string[] Sent()
	{
		var names = GPGMultiplayer.outbox.Select(Host.Describe).ToArray();
		GPGMultiplayer.outbox.Clear();
		return names;
	}

	/// <summary>
	/// Feeds the opponent's start handshake, gives play 2.7 s to begin, and drops what was sent
	/// meanwhile.
	/// </summary>
	void Begin()
	{
		Run("room message s:RecebeControleInicio", "wait 2.7");
		Sent();
	}

	[Fact]
	public void ServerStartsAfterTheHandshakeWithItsControlsAndNamesBySide()
	{
		// On the server, the offline Jogo and CamMove are off and names follow each side. The
		// opponent's team is on side 2, the ball shows on BolaAndroid and the puck is hidden. The
		// handshake is resent until the opponent's arrives.
		Online(-1);
		Assert.False(Get<Jogo>("Bola").enabled);
		Assert.False(Get<CamMove>("Main Camera").enabled);
		Assert.Equal("Me", Text("NGUINomeGCP1"));
		Assert.Equal("Rival", Text("NGUINomeGCP2"));
		Assert.Equal("Espanha", Jogo.pinos2.textures["_MainTex"].name);
		Assert.Equal("bola3", Get<Renderer>("BolaAndroid").material.textures["_MainTex"].name);
		Assert.False(Get<Renderer>("puck").enabled);
		Run("wait 1");
		Assert.Contains("RecebeControleInicio", Sent());
		Assert.Equal(1, Scale("Loading"));
		Assert.Equal(0, Scale("NGUIchute"));
		Begin();
		Assert.DoesNotContain("RecebeControleInicio", Sent());
		Assert.True(Scale("NGUIchute") > 0.9f);
		Assert.Equal(0, Scale("tempoChuteOP"));
		Assert.Equal(0, Scale("Loading"));
	}

	[Fact]
	public void ClientWaitsWithTheOpponentsShotBarAndNamesSwapped()
	{
		// The client loads the opponent's Noite scene with names and sides swapped. It waits on
		// the opponent's shot bar, and its own Chute sends nothing.
		Online(100000);
		Assert.Equal("Noite", Application.loadedLevelName);
		Assert.Equal("Rival", Text("NGUINomeGCP1"));
		Assert.Equal("TIME-Espanha", Jogo.NGUIflag1.spriteName);
		Assert.Equal("Espanha", Jogo.pinos1.textures["_MainTex"].name);
		Begin();
		Assert.Equal(0, Scale("NGUIchute"));
		Assert.True(Scale("tempoChuteOP") > 0.9f);
		Run("send Bola Chute");
		Assert.Empty(Sent());
	}

	[Fact]
	public void TheShooterSendsItsStateAndItsFireThenPassesTheTurn()
	{
		// The shooter streams Jogo state. A 140 shot sends AdicionaFogo then "140", read back in
		// that order. After 4 s it sends Vira and passes the turn, and then stops streaming state.
		Online(-1);
		Begin();
		Run("wait 0.1");
		Assert.Contains("Jogo", Sent());
		Jogo.forca = 140;
		Run("send Bola Chute");
		var fogo = new UnitySerializer(GPGMultiplayer.outbox.Last());
		Assert.Equal("AdicionaFogo", fogo.DeserializeString());
		Assert.Equal("140", fogo.DeserializeString());
		Assert.True(Get<Rigidbody>("Bola").velocity.z > 0);
		Run("wait 4");
		Assert.Contains("Vira", Sent());
		Assert.Equal(2, Jogo.jogador);
		Run("wait 2.5");
		Assert.True(Scale("tempoChuteOP") > 0.9f);
		Run("wait 0.1");
		Assert.DoesNotContain("Jogo", Sent());
	}

	[Fact]
	public void AfterAnOwnGoalTheShooterKeepsTheTurn()
	{
		// An own goal in Gol1 scores for player 2 and sends GolContra "1". Player 1 keeps the
		// turn.
		Online(-1);
		Begin();
		Run("send Bola Chute", "trigger Gol1");
		Assert.Equal(1, Jogo.golsP2);
		Run("wait 3.5");
		var sent = GPGMultiplayer.outbox.Select(m => new UnitySerializer(m)).First(m => m.DeserializeString() == "GolContra");
		Assert.Equal("1", sent.DeserializeString());
		Assert.Equal(1, Jogo.jogador);
	}

	[Fact]
	public void TheWaitingSideMirrorsTheShooterAndAViraGivesItTheTurn()
	{
		Online(100000, "skill2=0");
		Begin();
		// Rotation (0,1,0,0) is a half turn about y, so the camera's yaw is 180°. The state also
		// carries the camera position, t = 42, the opponent bar at 0.25 and the ball position.
		Run("room message s:Jogo q:0,1,0,0 v:1,2,3 f:42 f:0.25 v:4,0.1,5 q:0,0,0,1");
		Assert.Equal(new Vector3(1, 2, 3).ToString(), Obj("Main Camera").transform.position.ToString());
		Assert.Equal(180, Obj("Main Camera").transform.eulerAngles.y, 1);
		Assert.Equal(new Vector3(4, 0.1f, 5).ToString(), Obj("Bola").transform.position.ToString());
		Assert.Equal(42, Jogo.t);
		Assert.Equal(0.25f, Jogo.barraTempoChuteOP.fillAmount);
		Run("room message s:Som s:0.3");
		Assert.Equal(0.3f, Jogo.audioBate.volume);
		Run("room message s:AdicionaFogo s:149");
		Assert.Equal(1, Jogo.fogoCopia.GetComponent<ParticleSystem>().plays);
		Assert.Equal(0, Scale("tempoChuteOP"));
		// After the opponent's own goal, this side keeps waiting until Vira hands it the turn. Its
		// shot then goes toward −z and it sends Vira back.
		Run("trigger Gol1", "room message s:GolContra s:1", "wait 3.5");
		Assert.Equal(1, Jogo.jogador);
		Run("room message s:Vira", "wait 0.6");
		Assert.Equal(2, Jogo.jogador);
		Assert.True(Scale("NGUIchute") > 0.9f);
		Jogo.forca = 149;
		Run("send Bola Chute");
		Assert.Contains("AdicionaFogo", Sent());
		Assert.True(Get<Rigidbody>("Bola").velocity.z < 0);
		Run("wait 4");
		Assert.Contains("Vira", Sent());
		Assert.Equal(1, Jogo.jogador);
	}

	[Fact]
	public void GoalsGoldenGoalAndTheEndPayThePrizeAndPoints()
	{
		// A goal adds to golsFavor. On Acabou, the winner echoes it and is paid: 100 → 110 coins
		// and 120 → 140 points. The points go to the board and a PinHockey snapshot.
		Online(-1);
		Begin();
		Run("send Bola Chute", "trigger Gol2");
		Assert.Equal(1, Jogo.golsP1);
		Assert.Equal(1, P31Prefs.getInt("golsFavor"));
		Run("wait 3.5", "room message s:Golden", "wait 0.5");
		Assert.Equal(1, Jogo.goldenGoal);
		Assert.True(Scale("NGUIgoldenGoal") > 0);
		Run("room message s:Acabou", "wait 3");
		Assert.Contains("Acabou", Sent());
		Assert.True(Scale("promptWin") > 0.9f);
		Assert.Equal("110", Saved("moedas"));
		Assert.Equal("140", Saved("pontos"));
		Assert.Equal(140, PlayGameServices.boards["LEADERBOARD_POINTS_ID"]["me"]);
		Assert.True(PlayGameServices.snapshots.ContainsKey("PinHockey"));
		Assert.Equal(1, P31Prefs.getInt("partidasGanhasMP"));
		Assert.Contains("ACHIEVEMENT_HOCKEY05_ID", PlayGameServices.achievements);
	}

	/// <summary>
	/// A loss costs 10 coins (100 → 90) and 10 points: 120 → 110, while 5 stops at 0.
	/// </summary>
	[Theory]
	[InlineData(120, "110")]
	[InlineData(5, "0")]
	public void ALossTakesPointsButNeverBelowZero(int points, string left)
	{
		Online(100000, "pontos=" + points);
		Begin();
		Run("trigger Gol2", "wait 3.5", "room message s:Acabou", "wait 3");
		Assert.True(Scale("promptLose") > 0.9f);
		Assert.Equal(left, Saved("pontos"));
		Assert.Equal("90", Saved("moedas"));
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidasMP"));
	}

	[Fact]
	public void ADrawAtFullTimeSendsTheGoldenGoal()
	{
		// With 0.2 s left at 0–0, full time makes the server send Golden instead of ending.
		Online(-1);
		Begin();
		Jogo.t = 0.2f;
		Run("send Bola Chute", "wait 4");
		Assert.Contains("Golden", Sent());
		Assert.Equal(1, Jogo.goldenGoal);
		Assert.Equal(0, Jogo.acabou);
	}

	[Fact]
	public void AChallengeEndsWithNoPrizeOrPoints()
	{
		// The invite path sends a challenge: a win is counted but pays no coins or points.
		Start(With("moedas=100", "pontos=120", "time1=Italia"), "nomeGC=Me");
		Run("signin me", "menu MenuOnlineDivision", "send ConvidaAmigoVS Convida", "room connected",
			"room message i:-1 i:0 s:Brasil i:1 i:1 i:1 i:1 s:Amigo s:Dia", "wait 6");
		Begin();
		Run("send Bola Chute", "trigger Gol2", "wait 3.5", "room message s:Acabou", "wait 3");
		Assert.True(Scale("promptWin") > 0.9f);
		Assert.Equal(0, Scale("PrizeWinVS"));
		Assert.Equal("100", Saved("moedas"));
		Assert.Equal("120", Saved("pontos"));
		Assert.Equal(1, P31Prefs.getInt("partidasGanhasMP"));
	}

	[Fact]
	public void WhenTheOpponentLeavesItIsAWin()
	{
		// When the opponent disconnects, this side wins with the left banner. The win flags show
		// both teams, and it is paid 10 coins.
		Online(100000);
		Begin();
		Run("room disconnected", "wait 3");
		Assert.Equal(1, Scale("NGUIHasLeft"));
		Assert.True(Scale("promptWin") > 0.9f);
		Assert.Equal("Rival", Text("NGUINomeGCP1Win"));
		Assert.Equal("TIME-Espanha", Jogo.NGUIflagWin1.spriteName);
		Assert.Equal("TIME-Italia", Jogo.NGUIflagWin2.spriteName);
		Assert.Equal("110", Saved("moedas"));
		Assert.Equal(1, Jogo.acabou);
	}

	[Fact]
	public void LeavingTheAppWhileBehindIsALossAndTheMenuOnReturn()
	{
		// Escape in an online match stops neither time nor audio. Leaving while 0–1 behind counts
		// one loss, sends leaveRoom and costs 10 points. On return it lands in the menu without
		// counting the loss again.
		Online(-1);
		Begin();
		Run("key Escape", "wait 0.6");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Run("trigger Gol1", "wait 1", "pause", "room disconnected");
		Assert.Equal("110", Saved("pontos"));
		Assert.Equal("leaveRoom", GPGMultiplayer.requests.Last());
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidasMP"));
		Run("resume");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal("110", Saved("pontos"));
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidasMP"));
	}
}
