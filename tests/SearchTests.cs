// The online division search, the friend challenge and the opponent-left prompt.
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class SearchTests : GameTest
{
	/// <summary>
	/// Template for a scripted opponent room message. {0} is the opponent's draw value and {1} its
	/// stage name, so each test decides which side wins the stadium draw.
	/// </summary>
	const string Opponent = "room message i:{0} i:350 s:Espanha i:3 i:0 i:0 i:2 s:Rival s:photo7 s:{1}";

	/// <summary>
	/// Starts a profile with a sign-in name, opens the online division menu and presses search.
	/// Every search test starts here, and its room request is what later "room connected" steps
	/// answer.
	/// </summary>
	void Search()
	{
		Start(With("moedas=100", "pontos=120", "skill1=2", "skill4=5", "time1=Italia"), "nomeGC=Me");
		Run("menu MenuOnlineDivision", "send ProcuraOD IniciaBuscaIOS");
	}

	/// <summary>
	/// Takes the single queued outgoing message, failing on zero or several, and clears the outbox
	/// so the next call sees only newer sends. The serializer must be read in write order.
	/// </summary>
	static UnitySerializer Sent()
	{
		var m = GPGMultiplayer.outbox.Single();
		GPGMultiplayer.outbox.Clear();
		return new UnitySerializer(m);
	}

	[Fact]
	public void DivisionSearchExchangesProfilesAndTheClientLoadsTheServersStadium()
	{
		Search();
		Assert.Equal("room", GPGMultiplayer.requests.Last());
		// The countdown starts at 60, so 2.9 seconds left shows 3.
		Run("wait 57.1");
		Assert.Equal("3", Text("tempoBusca"));
		Run("room connected");
		// The profile is read in write order: draw value, points, team, four skills, sign-in name,
		// a "-" field and a stadium taken from the match scenes.
		var profile = Sent();
		Assert.Equal(Opcoes.SorteioServer, profile.DeserializeInt());
		Assert.Equal(120, profile.DeserializeInt());
		Assert.Equal("Italia", profile.DeserializeString());
		Assert.Equal(new[] { 2, 0, 0, 5 }, Enumerable.Range(0, 4).Select(i => profile.DeserializeInt()));
		Assert.Equal("Me", profile.DeserializeString());
		Assert.Equal("-", profile.DeserializeString());
		Assert.Contains(profile.DeserializeString(), Scenes.Matches);
		// Connecting costs 10 of the 100 coins, both saved and shown.
		Assert.Equal("90", Saved("moedas"));
		Assert.Equal("90", Text("AtualizaMoedas"));
		// The opponent's draw of 100000 beats this client's, so this side is not server and takes
		// the opponent's stage.
		Run(string.Format(Opponent, 100000, "Noite"));
		Assert.False(Opcoes.SERVER);
		Assert.Equal("7", Text("divisaoTextoOP"));
		Assert.Equal("TIME-Espanha", Get<UISprite>("escudoTimeOP").spriteName);
		Assert.Equal(new Color(1, 1, 0, 1), Get<UISprite>("S1B3P2").color);
		Assert.NotEqual(new Color(1, 1, 0, 1), Get<UISprite>("S2B1P2").color);
		Assert.Equal("Rival", Text("nomeGCP2"));
		Assert.Equal(2, Opcoes.skillOP4);
		// After 4.6 more seconds the start countdown shows 1 after four beeps and with the music
		// lowered, while the search countdown stays frozen at 3.
		Run("wait 4.6");
		Assert.Equal("1", Text("tempoBuscaInicio"));
		Assert.True(Scale("promptEsperaInicio") > 0.9f);
		Assert.Equal(4, Get<AudioSource>("beep").plays);
		Assert.True(Get<AudioSource>("Musica").volume < 0.5f);
		Assert.Equal("3", Text("tempoBusca"));
		Run("wait 1");
		Assert.Equal("Noite", Application.loadedLevelName);
		Assert.True(Opcoes.MULTIPLAYER);
	}

	/// <summary>
	/// A draw of -1 loses, so this client becomes server. A draw of 100000 wins but names a stage
	/// outside the match scenes. Both cases load the stadium this client drew.
	/// </summary>
	[Theory]
	[InlineData(-1, "Chuva", true)]
	[InlineData(100000, "Lua", false)]
	public void ServerOrAnUnknownStageLoadsTheStadiumDrawnHere(int draw, string stage, bool server)
	{
		Search();
		Run("room connected");
		var profile = Sent();
		// Skips the eight fields that precede the drawn stadium.
		profile.DeserializeInt(); profile.DeserializeInt(); profile.DeserializeString();
		for (int i = 0; i < 4; i++) profile.DeserializeInt();
		profile.DeserializeString(); profile.DeserializeString();
		string drawn = profile.DeserializeString();
		Run(string.Format(Opponent, draw, stage), "wait 6");
		Assert.Equal(server, Opcoes.SERVER);
		Assert.Equal(drawn, Application.loadedLevelName);
	}

	[Fact]
	public void SearchTimesOutToRetryWhichSearchesAgainAndCancelStops()
	{
		Search();
		// At 60 seconds the countdown hits 0, and a second later the retry prompt replaces the
		// search prompt.
		Run("wait 60");
		Assert.Equal("0", Text("tempoBusca"));
		Run("wait 1");
		Assert.Equal(1, Scale("promptRetry"), 2);
		Assert.Equal(0, Scale("promptBusca"));
		// Retry makes a second room request and restarts the countdown. Cancel then freezes it,
		// and a later connection sends no profile.
		Run("send CancelaBuscaOD Retry", "wait 1");
		Assert.Equal(2, GPGMultiplayer.requests.Count(r => r == "room"));
		Assert.Equal("59", Text("tempoBusca"));
		Assert.Equal(0, Scale("promptRetry"));
		Run("send CancelaBuscaOD CancelaBusca", "wait 3");
		Assert.Equal("59", Text("tempoBusca"));
		Run("room connected");
		Assert.Empty(GPGMultiplayer.outbox);
	}

	[Fact]
	public void DisconnectionShowsThePromptAndSearchesAgainWithOneCountdown()
	{
		Search();
		// The room drops two seconds after the opponent's message, when only one beep has played.
		Run("room connected", string.Format(Opponent, 100000, "Dia"), "wait 2", "room disconnected");
		Assert.Equal(1, Get<AudioSource>("beep").plays);
		Run("wait 1");
		Assert.Equal(1, Scale("OponenteDesconectou"), 2);
		Assert.Equal(2, GPGMultiplayer.requests.Count(r => r == "room"));
		// The new match runs a single start countdown, showing 4 two seconds after the message.
		Run("room connected", string.Format(Opponent, 100000, "Dia"), "wait 2");
		Assert.Equal("4", Text("tempoBuscaInicio"));
		Run("wait 4");
		Assert.Equal("Dia", Application.loadedLevelName);
	}

	[Fact]
	public void LeavingTheAppAfterAMatchWasFoundCountsALoss()
	{
		Search();
		// Pausing while still searching counts no loss. Pausing once connected counts one loss and
		// closes the division menu, and a further pause adds nothing.
		Run("pause");
		Assert.Equal(0, P31Prefs.getInt("partidasPerdidasMP"));
		Run("room connected", "pause", "wait 1");
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidasMP"));
		Assert.Equal(0, Scale("MenuDisivionSelo"));
		Run("pause");
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidasMP"));
		GPGMultiplayer.outbox.Clear();
		// A new search sends a nonzero draw value, charges another 10 coins and counts a second
		// loss on pause.
		Run("menu MenuInicial", "menu MenuOnlineDivision", "send ProcuraOD IniciaBuscaIOS", "room connected");
		Assert.NotEqual(0, Sent().DeserializeInt());
		Assert.Equal("80", Saved("moedas"));
		Run("pause");
		Assert.Equal(2, P31Prefs.getInt("partidasPerdidasMP"));
	}

	[Fact]
	public void FriendChallengeAsksToSignInFirst()
	{
		Start(Played);
		Run("send ConvidaAmigoVS Convida", "wait 1");
		Assert.Equal(1, Scale("ConectarGC"), 2);
		Assert.False(Opcoes.CHALLENGE);
	}

	[Fact]
	public void FriendChallengeRunsFromRoomConnectedToTheStadium()
	{
		Start(With("pontos=40", "skill3=4", "time1=Japao"), "nomeGC=Me");
		// A signed-in challenge asks for the player selector instead of a room and disables team
		// selection.
		Run("signin me", "menu MenuOnlineDivision", "send ConvidaAmigoVS Convida");
		Assert.Equal("playerSelector", GPGMultiplayer.requests.Last());
		Assert.True(Opcoes.CHALLENGE);
		Assert.Equal(0, Scale("teamSelect"));
		Assert.False(ColliderOn("botaoTeamSelect"));
		Run("room connected");
		Assert.True(Opcoes.MULTIPLAYER && !Opcoes.CPU);
		Assert.Empty(Obj("UIGrid").transform.Cast<Transform>().Where(c => c));
		// Unlike the division profile, the stadium follows the sign-in name directly, with no "-"
		// field.
		var profile = Sent();
		profile.DeserializeInt();
		Assert.Equal(40, profile.DeserializeInt());
		Assert.Equal("Japao", profile.DeserializeString());
		Assert.Equal(new[] { 0, 0, 4, 0 }, Enumerable.Range(0, 4).Select(i => profile.DeserializeInt()));
		Assert.Equal("Me", profile.DeserializeString());
		Assert.Contains(profile.DeserializeString(), Scenes.Matches);
		// The friend's message has no photo field. Its winning draw loads the friend's stadium.
		Run("room message i:100000 i:0 s:Brasil i:1 i:1 i:1 i:1 s:Amigo s:Chuva", "wait 1");
		Assert.Equal("Amigo", Opcoes.nomeGCOP);
		Assert.Equal("10", Text("divisaoTextoOP"));
		Run("wait 5");
		Assert.Equal("Chuva", Application.loadedLevelName);
	}

	[Fact]
	public void FriendChallengeFailureGoesToThePromptMenuAndLeavingCountsALoss()
	{
		Start(Played);
		// A failed room closes the division menu without sending anything. A later connection and
		// pause still count one loss.
		Run("signin me", "menu MenuOnlineDivision", "send ConvidaAmigoVS Convida", "room failed", "wait 1");
		Assert.Equal(0, Scale("MenuDisivionSelo"));
		Assert.Empty(GPGMultiplayer.outbox);
		Run("room connected", "pause", "resume");
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidasMP"));
		Assert.Equal(new[] { "Menu", "Menu" }, Host.levels);
	}

	[Fact]
	public void OpponentLeftPromptButtonClosesItForThePromptMenu()
	{
		Start(Played);
		Run("wait 1");
		// Raises the opponent-left prompt directly. Its button then hides the prompt together with
		// the first main menu button.
		AnimaPrompts.Instance.qualPrompt = "OponenteDesconectou";
		AnimaPrompts.Instance.PoePrompt();
		Run("wait 1", "send OponenteDesconectou Desconectou", "wait 1");
		Assert.Equal(0, Scale("OponenteDesconectou"));
		Assert.Equal(0, Scale("MenuInicialBotao1"));
	}
}
