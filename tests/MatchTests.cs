// The match scene against the CPU, from the start: options as a cup leaves them.
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs offline matches against the CPU in the match scene. Every scenario enters the match from
/// the cups menu, and assertions read live scene objects by name.
/// </summary>
public class MatchTests : GameTest
{
	/// <summary>
	/// Looked up anew on each access, so it finds the Bola of whichever scene is loaded now,
	/// including after a second Match call in the same test.
	/// </summary>
	static Jogo Jogo { get { return Get<Jogo>("Bola"); } }
	static Rigidbody Ball { get { return Get<Rigidbody>("Bola"); } }

	/// <summary>
	/// Played plus a EUROPA cup at round 3. Start keeps only the last value per key, so a caller's
	/// "Round=9" overrides the Round=3 here. The wait of 3 seconds lets the match scene finish its
	/// opening.
	/// </summary>
	void Match(params string[] tags)
	{
		Start(With(new[] { "CopaAtual=EUROPA", "Round=3" }.Concat(tags).ToArray()));
		Run("menu MenuCopas", "match Dia Brasil Italia", "wait 3");
	}

	/// <summary>
	/// Writing forca just before Chute fixes the shot's power instead of taking whatever value the
	/// swinging bar holds at that moment.
	/// </summary>
	void Shoot(int power)
	{
		Jogo.forca = power;
		Run("send Bola Chute");
	}

	/// <summary>
	/// Loads the Noite scene straight from the save, without the menu, so bolaEmUso=2 and skill1=5
	/// reach the match as saved.
	/// </summary>
	[Fact]
	public void MatchStartsWithBothTeamsTheBallInUseAndTheSkills()
	{
		Start(With("CopaAtual=EUROPA", "bolaEmUso=2", "skill1=5"));
		Run("match Noite Brasil Italia", "wait 1");
		// One second in, the loading cover is still up and the shot button is not yet shown. Both
		// flip by 3.2 seconds.
		Assert.Equal(1, Scale("Loading"));
		Assert.Equal(0, Scale("NGUIchute"));
		Assert.Equal("Brasil", Jogo.pinos1.textures["_MainTex"].name);
		Assert.Equal("Italia-B", Jogo.pinos2goleiro.textures["_MainTex"].name);
		Assert.Equal("TIME-Italia", Jogo.NGUIflag2.spriteName);
		Assert.Equal("Brasil", Text("NGUINomeP1"));
		Assert.Equal("bola2", Get<Renderer>("puck").material.textures["_MainTex"].name);
		// With skill1 at 5, the expected power rate is 110.
		Assert.Equal(110, Jogo.taxaForca);
		// The offline match has no BolaAndroid; the online side shows its ball on that object
		// instead.
		Assert.Null(Obj("BolaAndroid"));
		Run("wait 2.2");
		Assert.True(Scale("NGUIchute") > 0.9f && Scale("NGUIpause") > 0.9f);
		Assert.Equal(0, Scale("Loading"));
		Assert.Equal(0.7f, Get<AudioSource>("torcidaSom").volume, 2);
	}

	[Fact]
	public void PowerBarSwingsBetweenTenAndOneFiftyWhileTheBallRests()
	{
		Match();
		// Samples the power bar 100 times, 0.02 s apart, covering 2 seconds of swinging. The
		// ranges allow for the last step overshooting 150 or undershooting 10.
		var seen = Enumerable.Range(0, 100).Select(i => { Run("wait 0.02"); return Jogo.forca; }).ToList();
		Assert.InRange(seen.Max(), 150, 156);
		Assert.InRange(seen.Min(), 4, 10);
		Assert.True(Ball.IsSleeping());
	}

	/// <summary>
	/// The ball's forward speed is power × 1.25, so 149 gives 186.25 on z. The fire plays at 149
	/// but not at 135, and the trail shows at 135 and 149 but not at 100.
	/// </summary>
	[Theory]
	[InlineData(149, 1, true)]
	[InlineData(135, 0, true)]
	[InlineData(100, 0, false)]
	public void ChuteShootsAlongTheCameraByPowerTier(int power, int fire, bool trail)
	{
		Match();
		Shoot(power);
		Assert.Equal(power * 1.25f, Ball.velocity.z, 1);
		Assert.Equal(0, Ball.velocity.x, 2);
		Assert.Equal(fire, Jogo.fogoCopia.GetComponent<ParticleSystem>().plays);
		Assert.Equal(trail, Jogo.trail.enabled);
	}

	[Fact]
	public void ChuteOffTurnDoesNothingAndAFullShotTimerShootsByItself()
	{
		Match();
		// Player 2 is the CPU's turn, so a Chute then must leave the ball at rest.
		Jogo.jogador = 2;
		Run("send Bola Chute");
		Assert.True(Ball.IsSleeping());
		Jogo.jogador = 1;
		// With the player's turn back, no shot happens within 12 s. An automatic shot has fired by
		// 13 s and a second by 23 s, and the turn and the shot button stay with player 1.
		Run("wait 12");
		Assert.Equal(0, Get<AudioSource>("audioChute").plays);
		Run("wait 1");
		Assert.Equal(1, Get<AudioSource>("audioChute").plays);
		Run("wait 10");
		Assert.Equal(2, Get<AudioSource>("audioChute").plays);
		Assert.Equal(1, Jogo.jogador);
		Assert.True(ColliderOn("NGUIchute"));
	}

	[Fact]
	public void WhenTheBallStopsTheTurnPassesAndTheCpuShootsTwoSecondsLater()
	{
		Match();
		// A 60-power shot runs 75 along z. By 1.5 s the turn has gone to the CPU and the camera
		// faces −z. The CPU's shot comes between 3.4 and 4 s, with power in 132–149 and the ball
		// moving toward −z.
		Shoot(60);
		Run("wait 1.5");
		Assert.Equal(2, Jogo.jogador);
		Assert.True(Obj("Main Camera").transform.forward.z < -0.99f);
		Run("wait 1.9");
		Assert.True(Ball.IsSleeping());
		Assert.True(Scale("NGUIchute") < 0.1f);
		Run("wait 0.6");
		Assert.InRange(Jogo.forca, 132, 149);
		Assert.True(Ball.velocity.z < 0);
	}

	[Fact]
	public void GoalsCountWithEffectsAchievementsAndTheBallBackInTheCentre()
	{
		Match();
		// Signing in lets goal achievements reach PlayGameServices.achievements.
		Run("signin me");
		Shoot(60);
		// A goal in Gol2 counts for player 1. Time slows to 0.55 and returns to 1 after a second.
		Run("trigger Gol2");
		Assert.Equal(1, Jogo.golsP1);
		Assert.Equal(0.55f, Time.timeScale);
		Run("wait 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("1  0", Text("NGUIplacar"));
		Assert.Equal(1, Get<AudioSource>("horn").plays);
		Run("wait 0.8");
		Assert.True(Scale("estrela1") > 0);
		Run("wait 2.3");
		// Positions are compared as text, so they match to the precision Vector3.ToString prints.
		Assert.Equal(new Vector3(0, 0.08f, 0).ToString(), Obj("Bola").transform.position.ToString());
		// Five more goals, each given 4 s to finish its sequence, bring player 1 to 6. By then
		// three achievements have been recorded, in order, and counted in qtdAchievements.
		for (int i = 0; i < 5; i++) Run("trigger Gol2", "wait 4");
		Assert.Equal(6, Jogo.golsP1);
		Assert.Equal(new[] { "ACHIEVEMENT_ID_HOCKEY02", "ACHIEVEMENT_ID_HOCKEY03", "ACHIEVEMENT_ID_HOCKEY04" }, PlayGameServices.achievements);
		Assert.Equal(3, P31Prefs.getInt("qtdAchievements"));
		// A goal in Gol1 counts for player 2 and raises golsContra.
		Run("trigger Gol1");
		Assert.Equal(1, Jogo.golsP2);
		Assert.Equal(1, P31Prefs.getInt("golsContra"));
	}

	[Fact]
	public void AnOutTakesTheBallToTheNearestCorner()
	{
		Match();
		// From (−3, 0.1, −5), the expected restart spot is the corner on the −x, −z side.
		Obj("Bola").transform.position = new Vector3(-3, 0.1f, -5);
		Run("trigger Fora");
		Assert.True(Get<UILabel>("NGUIfora").enabled);
		Run("wait 2.1");
		Assert.Equal(new Vector3(-8.85f, 0.38f, -12.85f).ToString(), Obj("Bola").transform.position.ToString());
		Assert.Equal(1, Jogo.iniciado);
	}

	[Fact]
	public void AFullMatchWonEndsWithTheRoundSavedAndNextPaysAndLoadsTheCup()
	{
		// Starts with 100 coins. The win's +50 is only paid on Next, giving 150, while Round 3 → 4
		// is saved at full time. The 330-second wait runs the clock out.
		Match("moedas=100");
		Shoot(60);
		Run("trigger Gol2", "wait 330");
		Assert.Equal(1, Jogo.acabou);
		Assert.True(Scale("promptWin") > 0.9f);
		Assert.Equal("+50", Text("NGUIPrize"));
		Assert.Equal("4", Saved("Round"));
		Assert.Equal(1, P31Prefs.getInt("partidasGanhas"));
		Assert.Equal(1, P31Prefs.getInt("hockey05"));
		Run("send BotaoNext NextGanhou");
		// The Next button's collider is off once pressed. The cup scene loads about 4 s later.
		Assert.False(ColliderOn("BotaoNext"));
		Assert.Equal("150", Saved("moedas"));
		Assert.Equal("150", Text("AtualizaMoedas"));
		Run("wait 4.1");
		Assert.Equal("Copa", Application.loadedLevelName);
	}

	/// <summary>
	/// Forces a score and leaves 0.1 s on the clock t. It then shoots and waits 3.5 s for full time
	/// to be reached and its result shown.
	/// </summary>
	void EndWith(int golsP1, int golsP2)
	{
		Jogo.golsP1 = golsP1;
		Jogo.golsP2 = golsP2;
		Jogo.t = 0.1f;
		Shoot(60);
		Run("wait 3.5");
	}

	/// <summary>
	/// At 1–1, full time starts a golden goal instead of ending the match. The banner leaves after
	/// 1.5 s, the clock reads GG, and the next goal ends the match.
	/// </summary>
	[Fact]
	public void ADrawAtFullTimeBringsTheGoldenGoal()
	{
		Match();
		EndWith(1, 1);
		Assert.Equal(1, Jogo.goldenGoal);
		Assert.Equal(0, Jogo.acabou);
		Assert.True(Scale("NGUIgoldenGoal") > 0.5f);
		Run("wait 1.5");
		Assert.Equal(0, Scale("NGUIgoldenGoal"));
		Assert.Equal("GG", Text("NGUItempoJogo"));
		Run("trigger Gol2", "wait 4");
		Assert.Equal(1, Jogo.acabou);
	}

	[Fact]
	public void WinningRoundNineIsTheTitle()
	{
		// Round=9 overrides Match's Round=3, so this win is the cup final. It pays 300: 10 → 310
		// coins. The cup is marked won, cleared to NENHUMA and round 1, and the game returns to
		// Menu.
		Match("CopaAtual=EUROPA", "Round=9", "moedas=10");
		EndWith(2, 1);
		Assert.True(Scale("promptCampeao") > 0.9f);
		Assert.Equal("+300", Text("NGUIPrizeCampeao"));
		Assert.Equal("1", Saved("CopaMundo"));
		Assert.Equal("COPAEUROPA", Get<UISprite>("TacaCCPU").spriteName);
		Assert.Equal(1, P31Prefs.getInt("hockey07"));
		Run("send BotaoCampeao NextCampeao");
		Assert.Equal("310", Saved("moedas"));
		Assert.Equal("NENHUMA", Saved("CopaAtual"));
		Assert.Equal("1", Saved("Round"));
		Run("wait 4.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ALossShowsTheLossScreenAndQuitClearsTheCup()
	{
		Match();
		// A 0–2 full time counts a loss at once. Quit then clears the cup and returns to the menu.
		EndWith(0, 2);
		Assert.True(Scale("promptLose") > 0.9f);
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidas"));
		Run("send BotaoQuit QuitPerdeu");
		Assert.Equal("NENHUMA", Saved("CopaAtual"));
		Run("wait 2.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void ExtraTimeTakesItsPriceAndPlayOnOrShowsTheNoMoneyPrompt()
	{
		// With 60 coins, buying extra time leaves 10, so the price is 50. It resets t to 30,
		// reopens the match and leaves no loss counted.
		Match("moedas=60");
		EndWith(0, 1);
		Run("send UI_Root EntraExtras", "wait 1");
		// EntraExtras slides the loss prompt off screen to x = −2200.
		Assert.Equal(-2200, Obj("promptLose").transform.localPosition.x);
		Run("send BotaoExtratime UsaExtratime");
		Assert.Equal("10", Saved("moedas"));
		Assert.Equal(30, Jogo.t);
		Assert.Equal(0, Jogo.acabou);
		Assert.Equal(0, P31Prefs.getInt("partidasPerdidas"));
		// Starts a fresh save with only 10 coins, below the 50 price. The no-money prompt shows,
		// coins stay 10, and Escape closes the prompt.
		Match("moedas=10");
		EndWith(0, 1);
		Run("send UI_Root Extratime", "wait 1");
		Assert.Equal(1, Scale("promptSemDinheiro"));
		Assert.Equal("10", Saved("moedas"));
		Run("key Escape", "wait 0.5");
		Assert.Equal(0, Scale("promptSemDinheiro"));
	}

	[Fact]
	public void ContinueTakesItsPriceAndLoadsTheCupOrShowsTheNoMoneyPrompt()
	{
		// 99 coins are not enough to continue. After writing 150 straight into the save, Continue
		// leaves 50, so the price is 100, and the cup scene loads.
		Match("moedas=99");
		EndWith(0, 1);
		Run("send UI_Root Continue", "wait 1");
		Assert.Equal(1, Scale("promptSemDinheiro"));
		ES2.Save(150, "pinhockey.txt?tag=moedas");
		Run("send UI_Root Continue");
		Assert.Equal("50", Saved("moedas"));
		Run("wait 4.1");
		Assert.Equal("Copa", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumeOrEscapeBringsThemBack()
	{
		Match();
		// Pausing stops time and audio, hides the shot button and disables Jogo. frasePerdeu stays
		// hidden because the player is not behind.
		Run("send UI_Root Pausa", "wait 0.6");
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, Scale("NGUIchute"));
		Assert.Equal(0, Scale("frasePerdeu"));
		Assert.False(Jogo.enabled);
		Run("key Escape", "wait 0.6");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Jogo.enabled);
		Assert.True(Scale("NGUIchute") > 0.5f);
		// After an app pause and resume, the game is left with time stopped.
		Run("pause", "resume");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void QuittingFromPauseWhileBehindCountsALossAndClearsTheCup()
	{
		Match();
		// A goal in Gol1 puts the player behind 0–1. Pausing then shows frasePerdeu, and quitting
		// from there counts a loss and clears the cup.
		Run("trigger Gol1", "send UI_Root Pausa");
		Assert.Equal(1, Scale("frasePerdeu"));
		Run("send UI_Root Quit", "wait 2.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("NENHUMA", Saved("CopaAtual"));
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidas"));
	}

	[Fact]
	public void TutorialMatchShowsItsPromptAndTerminaTutorialBringsTheControls()
	{
		// At tutorial=1, the match opens with the Tutorial3 prompt, a blocker at alpha 0.3, and no
		// shot button until TerminaTutorial.
		Match("tutorial=1");
		Assert.Equal(1, Scale("promptTutorial"), 2);
		Assert.Equal(Localization.Get("Tutorial3"), Text("textoTutorial"));
		Assert.Equal(0.3f, Get<UISprite>("NGUIbloqueio").alpha);
		Assert.Equal(0, Scale("NGUIchute"));
		Run("send Bola TerminaTutorial", "wait 0.6");
		Assert.True(Scale("NGUIchute") > 0.9f);
		Shoot(60);
		// Puts the ball at x = 1.7 moving slowly, then steps one 0.02 s frame. The P2 keeper's x
		// is expected at 1.7 × 0.02 × 1.5 = 0.051.
		Ball.velocity = new Vector3(0, 0, 2);
		Obj("Bola").transform.position = new Vector3(1.7f, 0, 15);
		Run("wait 0.02");
		Assert.Equal(1.7f * 0.02f * 1.5f, Jogo.goleiroP2.transform.position.x, 3);
	}

	[Fact]
	public void TheCameraLockStopsAimingByDrag()
	{
		Match();
		// With the lock on, a 30° drag leaves the camera's yaw at 0; unlocked, the same drag turns
		// it to 30°. A 75-speed shot along a 30° heading has x ≈ 37.5, above 30.
		Run("send TravaCamera Trava", "drag 30");
		Assert.Equal(0, Obj("Main Camera").transform.eulerAngles.y, 1);
		Run("send TravaCamera Destrava", "drag 30");
		Assert.Equal(30, Obj("Main Camera").transform.eulerAngles.y, 1);
		Shoot(60);
		Assert.True(Ball.velocity.x > 30);
	}

	[Fact]
	public void QuittingTheAppWhileBehindCountsALossAndClearsTheCup()
	{
		Match();
		// Quitting while level counts nothing. After a goal against, quitting counts a loss and
		// clears the cup. After the clock runs out on a 0–1 match, quitting shows the loss prompt
		// and the count reaches 2.
		Run("quit");
		Assert.Equal(0, P31Prefs.getInt("partidasPerdidas"));
		Shoot(60);
		Run("trigger Gol1", "quit");
		Assert.Equal(1, P31Prefs.getInt("partidasPerdidas"));
		Assert.Equal("NENHUMA", Saved("CopaAtual"));
		Run("wait 330", "quit");
		Assert.True(Scale("promptLose") > 0.9f);
		Assert.Equal(2, P31Prefs.getInt("partidasPerdidas"));
	}
}
