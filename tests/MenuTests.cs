// The menu scene, each menu from the start.
using System.Linq;
using System.Reflection;
using DeadMosquito.AndroidGoodies;
using Heyzap;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Covers the menu scene: launch, first-launch tutorial, menu switching, the shops, stats, division
/// and ads, each from a fresh save.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Yellow, the colour a lit skill marker is expected to have.
	/// </summary>
	static readonly Color Lit = new Color(1, 1, 0, 1);

	[Fact]
	public void LaunchOpensTheMainMenuWithTheSavedCoins()
	{
		// The coins label shows the saved 120. The notification badge shows the qtdAchievements
		// pref of 2, and the permission prompt stays hidden.
		Start(With("moedas=120"), "qtdAchievements=2");
		Host.Wait(1);
		Assert.Equal(1, Scale("MenuInicialBotao1"), 2);
		Assert.Equal("120", Text("AtualizaMoedas"));
		Assert.Equal("2", Text("MenuInicialTextoNotif"));
		Assert.Equal(0, Scale("Permissao"));
	}

	[Fact]
	public void RefusedStoragePermissionShowsThePermissionPrompt()
	{
		// With storage read permission refused, the permission prompt shows and the coins label
		// stays empty. Dispose clears the revoked list for the next test.
		AGPermissions.revoked.Add("android.permission.READ_EXTERNAL_STORAGE");
		Start(With("moedas=120"));
		Host.Wait(1);
		Assert.Equal(1, Scale("Permissao"), 2);
		Assert.Equal("", Text("AtualizaMoedas"));
	}

	[Fact]
	public void FirstLaunchWritesTheStartingSaveAndRunsTheMenuTutorial()
	{
		// No tags means no save file, so launch writes the starting values without a compra tag.
		// The tutorial then leaves only menu button 2 clickable and walks through Tutorial1,
		// Tutorial2 and Tutorial5.
		Start(new string[0]);
		Assert.Equal("1", Saved("bolaEmUso"));
		Assert.Equal("NENHUMA", Saved("CopaAtual"));
		Assert.Equal("10", Saved("DivisaoAtual"));
		Assert.False(ES2.Exists("pinhockey.txt?tag=compra"));
		Host.Wait(1.5f);
		Assert.Equal(Localization.Get("Tutorial1"), Text("FraseTutorial"));
		Assert.Equal(1, Scale("Tutorial"), 2);
		Assert.True(ColliderOn("MenuInicialBotao2"));
		Assert.False(ColliderOn("MenuInicialBotao1"));
		Run("menu MenuCopas", "wait 1");
		Assert.Equal(0, Scale("MenuCopasBack"));
		Assert.False(ColliderOn("MenuCopasBotao2"));
		Assert.False(ColliderOn("MenuCopasBotao3"));
		Assert.True(Scale("MaoTutorial") > 0.9f);
		Run("menu MenuCopaBrasil", "wait 1");
		Assert.Equal(Localization.Get("Tutorial2"), Text("FraseTutorial"));
		Run("menu MenuInicial", "send MenuInicial Tutorial2", "wait 1.5");
		Assert.Equal(Localization.Get("Tutorial5"), Text("FraseTutorial"));
		Assert.True(ColliderOn("MenuInicialBotao1"));
	}

	/// <summary>
	/// Reads the scale of the first public GameObject field on a menu's first script, used here as
	/// a sign of whether that menu is open.
	/// </summary>
	static float FirstWidget(string menu)
	{
		var script = Obj(menu).GetComponents<MonoBehaviour>()[0];
		var field = script.GetType().GetFields().First(f => f.FieldType == typeof(GameObject));
		return ((GameObject)field.GetValue(script)).transform.localScale.x;
	}

	[Fact]
	public void MenuSwitchingClosesTheMenuShownAndOpensTheNewOne()
	{
		Start(Played);
		// Tracks the menu last opened. Each switch must open the new menu and shrink the one
		// before it to 0.
		string shown = "MenuInicial";
		foreach (var menu in new[] { "MenuCopas", "MenuCopaBrasil", "MenuCopaEuropa", "MenuCopaMundo", "MenuCompraEuropa", "MenuCompraMundo", "MenuBolas",
			"MenuSkills", "MenuStats", "MenuOnlineDivision", "MenuConfig", "MenuMoreGold", "MenuUpgrades", "MenuFreeGold", "MenuInicial" })
		{
			Run("menu " + menu, "wait 1.2");
			Assert.True(FirstWidget(menu) > 0.9f, menu);
			Assert.Equal(0, FirstWidget(shown));
			shown = menu;
		}
		// PromptMenu also closes the main menu.
		Run("menu PromptMenu", "wait 1");
		Assert.Equal(0, FirstWidget("MenuInicial"));
	}

	[Fact]
	public void CupsMenuBadgesTheCupUnderWayWithItsRound()
	{
		// A EUROPA cup at round 4 puts a badge on the Europe entry with "4", and none on Brazil.
		Start(With("CopaAtual=EUROPA", "Round=4"));
		Run("menu MenuCopas", "wait 1");
		Assert.Equal(1, Scale("notifEuropa"));
		Assert.Equal("4", Text("roundEuropa"));
		Assert.Equal(0, Scale("notifBrasil"));
	}

	[Fact]
	public void CupUnderWayLoadsTheCupScene()
	{
		// With a Brazil cup under way, opening its menu loads the Copa scene directly.
		Start(With("CopaAtual=BRASIL"));
		Run("menu MenuCopas", "menu MenuCopaBrasil");
		Assert.Equal("Copa", Application.loadedLevelName);
	}

	/// <summary>
	/// Eleven saved teams, with the count tag first and set to 11.
	/// </summary>
	static readonly string[] TenTeams = { "contagemTimes=11", "time1=Brasil", "time2=Argentina", "time3=Uruguai", "time4=Alemanha", "time5=Espanha",
		"time6=Franca", "time7=Italia", "time8=Inglaterra", "time9=Portugal", "time10=Holanda", "time11=Atlantida" };

	[Fact]
	public void CupTeamsUnlockWithMoreThanNineSavedTeams()
	{
		// Italy, the seventh saved team, is usable and its lock sprite is off. Japan is not saved
		// and stays unusable.
		Start(With(TenTeams));
		Run("menu MenuCopaEuropa", "wait 1");
		Assert.Equal(1, Get<EscolheTime>("ItaliaTOUR").usar);
		Assert.False(Obj("ItaliaTOUR").transform.Cast<Transform>().Single().GetComponent<UISprite>().enabled);
		Assert.Equal(0, Get<EscolheTime>("JapaoTOUR").usar);
		// Take(10) keeps the count tag and time1–time9. The appended contagemTimes=9 wins as the
		// later tag, so Italy, though saved, is no longer usable.
		Start(With(TenTeams.Take(10).Append("contagemTimes=9").ToArray()));
		Run("menu MenuCopaMundo", "wait 1");
		Assert.Equal(0, Get<EscolheTime>("ItaliaTOUR").usar);
	}

	[Fact]
	public void TeamShopsMarkTheBoughtTeams()
	{
		// Holanda is owned, so its button is off, its price hidden and its bought mark on. Japao
		// is not owned and stays clickable.
		Start(With(TenTeams));
		Run("menu MenuCompraMundo", "wait 1");
		Assert.False(ColliderOn("Holanda"));
		var children = Obj("Holanda").transform.Cast<Transform>().ToList();
		Assert.Equal(0, children.Single(c => c.name == "TimeValor").localScale.x);
		Assert.True(children.Single(c => c.name == "Comprado").GetComponent<UISprite>().enabled);
		Assert.True(ColliderOn("Japao"));
	}

	[Fact]
	public void BallShopHidesOwnedPricesAndMarksTheBallInUse()
	{
		// Balls 2 and 4 are owned and 4 is in use. The prices of both owned balls are hidden, ball
		// 1's price shows, and only ball 4 gets the in-use mark.
		Start(With("contagemBolas=2", "bola1=2", "bola2=4", "bolaEmUso=4"));
		Run("menu MenuBolas", "wait 1.5");
		var menu = Get<MenuBolas>("MenuBolas");
		Assert.Equal(0, menu.MenuBolasValor2.transform.localScale.x);
		Assert.Equal(0, menu.MenuBolasValor4.transform.localScale.x);
		Assert.True(menu.MenuBolasValor1.transform.localScale.x > 0.9f);
		Assert.False(Get<UISprite>("CompradoBola2").enabled);
		Assert.True(Get<UISprite>("CompradoBola4").enabled);
	}

	[Fact]
	public void SkillsMenuLightsALevelsMarkersAndPricesTheNextLevel()
	{
		// Skill 1 at level 2 lights S1B2 but not S1B3, and its next level costs 290. Skill 4 at 1
		// costs 110, and unset skill 3 costs 80. At level 5, skill 2's buy control is hidden.
		Start(With("skill1=2", "skill2=5", "skill4=1"));
		Run("menu MenuSkills", "wait 1.5");
		Assert.Equal(Lit, Get<UISprite>("S1B2").color);
		Assert.NotEqual(Lit, Get<UISprite>("S1B3").color);
		Assert.Equal("290", Get<UILabel>("botaoValor1").text);
		Assert.Equal(290, Get<CompraSkill>("botaoSkill1").valorInicial);
		Assert.Equal("110", Get<UILabel>("botaoValor4").text);
		Assert.Equal("80", Get<UILabel>("botaoValor3").text);
		Assert.Equal(80, Get<CompraSkill>("botaoSkill3").valorInicial);
		Assert.Equal(0, Scale("MenuSkillCompra2"));
		Assert.True(Scale("MenuSkillCompra1") > 0.9f);
	}

	[Theory]
	[InlineData(1, "1st")]
	[InlineData(2, "2nd")]
	[InlineData(3, "3rd")]
	[InlineData(4, "4th")]
	public void StatsMenuShowsTheWorldRank(int rank, string shown)
	{
		// Posts rank − 1 rival scores of 999, 998 and so on, all above the player's. For rank 3
		// the player comes third and "3rd" shows. Opening MenuOnlineDivision first puts the
		// player's points on the board.
		Start(With("pontos=250", "DivisaoAtual=8"), "partidasGanhasMP=3", "golsFavor=9");
		Run("signin me");
		for (int i = 1; i < rank; i++) Run("score LEADERBOARD_POINTS_ID rival" + i + " " + (1000 - i));
		Run("menu MenuOnlineDivision", "menu MenuStats", "wait 0.1");
		Assert.Equal(shown, Text("WorldRanking"));
		Assert.Equal("250", Text("TotalPoints"));
		Assert.Equal("8", Text("HigherDivision"));
		Assert.Equal("3", Text("MPVictories"));
		Assert.Equal("9", Text("GoalsScored"));
	}

	[Fact]
	public void StatsMenuShowsNoRankWhenSignedOut()
	{
		// Signed out, the rank shows "-".
		Start(Played);
		Run("menu MenuStats", "wait 0.1");
		Assert.Equal("-", Text("WorldRanking"));
	}

	[Fact]
	public void OnlineDivisionMenuPromotesOnceAndSubmitsThePoints()
	{
		// 350 points promote from division 10 to 7. The seal colour is cores[6], and the bar sits
		// at x = −3 − 350 × 4.78 = −1676. tutorial moves 2 → 3, with one particle burst, the
		// division-7 achievement and 350 submitted.
		Start(With("pontos=350", "tutorial=2", "time1=Italia"));
		Run("signin me", "menu MenuOnlineDivision", "wait 1.2");
		Assert.Equal("TIME-Italia", Get<UISprite>("MenuDivisionEscudo").spriteName);
		Assert.Equal("7", Text("MenuDisivionSeloNumero"));
		Assert.Equal(new CoresDivisions().cores[6], Get<UISprite>("MenuDisivionSeloCor").color);
		Assert.Equal(-3 - 350 * 4.78f, Obj("MenuDisivionDivisoes").transform.localPosition.x, 1);
		Assert.Equal("7", Saved("DivisaoAtual"));
		Assert.Equal("3", Saved("tutorial"));
		Assert.Equal(1, Get<ParticleEmitter>("particulas").emitted);
		Assert.Equal(new[] { "ACHIEVEMENT_ID_DIVISION_7" }, PlayGameServices.achievements);
		Assert.Equal(350, PlayGameServices.boards["LEADERBOARD_POINTS_ID"]["me"]);
		// Reopening the menu does not repeat the promotion effects.
		Run("menu MenuInicial", "menu MenuOnlineDivision", "wait 1.2");
		Assert.Equal(1, Get<ParticleEmitter>("particulas").emitted);
		Assert.Equal(1, P31Prefs.getInt("qtdAchievements"));
		// 1200 points reach division 1, which Stats also shows as the highest division.
		Start(With("pontos=1200"));
		Run("menu MenuOnlineDivision", "wait 1.2");
		Assert.Equal("1", Text("MenuDisivionSeloNumero"));
		Run("menu MenuStats", "wait 0.1");
		Assert.Equal("1", Text("HigherDivision"));
	}

	[Theory]
	[InlineData(1, "SoundsOn")]
	[InlineData(0, "SoundsOff")]
	public void SettingsShowTheSoundState(int som, string key)
	{
		Start(Played);
		// Set after launch; the settings text still follows the current value.
		PlayerPrefs.SetInt("Som", som);
		Run("menu MenuConfig");
		Assert.Equal(Localization.Get(key), Text("MenuConfigTexto2"));
	}

	[Fact]
	public void GoldMenusGrowInAndFreeGoldFetchesARewardedAd()
	{
		Start(Played);
		// Counted before the menus open, so the check sees only the fetch made by MenuFreeGold.
		int fetches = HZIncentivizedAd.fetches;
		Run("menu MenuMoreGold", "wait 1", "menu MenuUpgrades", "wait 1");
		Assert.Equal(0, Scale("MenuMoreGoldBotao1"));
		Assert.True(Scale("MenuUpgradesFreeGold") > 0.9f);
		Run("menu MenuFreeGold", "wait 1");
		Assert.True(Scale("MenuFreeGoldBotao4") > 0.9f);
		Assert.Equal(fetches + 1, HZIncentivizedAd.fetches);
	}

	[Fact]
	public void CoinGiftAddsFiftyTwoSecondsLaterAndTheBadgeShowsAchievements()
	{
		Start(With("moedas=120"));
		// The 50-coin gift lands between 1.9 and 2.1 s, taking 120 to 170 and saving it. The badge
		// is hidden with no achievements and shows once qtdAchievements is 3.
		Run("send MenuInicial DaMoedas", "wait 1.9");
		Assert.Equal("120", Text("AtualizaMoedas"));
		Run("wait 0.2");
		Assert.Equal("170", Text("AtualizaMoedas"));
		Assert.Equal("170", Saved("moedas"));
		Assert.Equal(0, Scale("MenuInicialNotificacoes"));
		P31Prefs.setInt("qtdAchievements", 3);
		Run("send MenuInicial AtualizaAchievements", "wait 0.5");
		Assert.Equal(1, Scale("MenuInicialNotificacoes"), 2);
		Assert.Equal("3", Text("MenuInicialTextoNotif"));
	}

	/// <summary>
	/// Returning from a match shows an interstitial only with Ads=3, no compra tag and an ad
	/// available. It shows between 0.9 and 1.1 s, and MostraAds is cleared in every case.
	/// </summary>
	[Theory]
	[InlineData(3, false, true, 1)]
	[InlineData(2, false, true, 0)]
	[InlineData(3, true, true, 0)]
	[InlineData(3, false, false, 0)]
	public void InterstitialShowsAfterAMatchOnlyWhenNothingWasBought(int ads, bool bought, bool available, int shows)
	{
		Start(With("Ads=" + ads).Concat(bought ? new[] { "compra=1" } : new string[0]).ToArray());
		HZInterstitialAd.available = available;
		Opcoes.MostraAds = true;
		Run("menu MenuCopas", "menu MenuInicial", "wait 0.9");
		Assert.Equal(0, HZInterstitialAd.shows);
		Run("wait 0.2");
		Assert.Equal(shows, HZInterstitialAd.shows);
		Assert.False(Opcoes.MostraAds);
	}

	[Fact]
	public void InterstitialListenerMutesAndGivesTheVolumeBackOnlyWithSoundOn()
	{
		// An ad showing or starting audio sets volume to 0, and hiding restores 1. With Som turned
		// off, finishing, failing or hiding leaves it at 0.
		Start(With("Ads=3"));
		Opcoes.MostraAds = true;
		Run("menu MenuCopas", "menu MenuInicial", "wait 1.1", "ad show");
		Assert.Equal(0, AudioListener.volume);
		Run("ad hide");
		Assert.Equal(1, AudioListener.volume);
		Run("ad audio_starting");
		Assert.Equal(0, AudioListener.volume);
		PlayerPrefs.SetInt("Som", 0);
		Run("ad audio_finished", "ad fetched_failed", "ad hide");
		Assert.Equal(0, AudioListener.volume);
	}
}
