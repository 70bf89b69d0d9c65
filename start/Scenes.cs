// The start's scene layout, as the Unity editor's scenes would hold it: each script on the object named as
// the code finds it, every inspector reference filled (shared objects by name, shared scripts by type,
// the rest new objects named after their fields), and the inspector values the scenes set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>The teams with a shop button and a tournament button in the menu scene.</summary>
	public static readonly string[] Teams = { "Brasil", "Argentina", "Uruguai", "Alemanha", "Espanha", "Franca", "Italia", "Inglaterra", "Portugal", "Holanda", "Japao", "Mexico" };
	public static readonly string[] Matches = { "Dia", "Noite", "Chuva" };
	static readonly Type[] Widget = { typeof(UISprite), typeof(UILabel), typeof(Collider), typeof(Renderer), typeof(AudioSource), typeof(ParticleSystem) };
	/// <summary>
	/// Holds every script Obj adds for the level being laid out; Menu and Match start it anew, so
	/// Fill touches only this scene's scripts.
	/// </summary>
	static List<MonoBehaviour> made;

	public static void LayOut(string level)
	{
		// Only "Menu" and the names in Matches get a layout; any other level name lays out nothing
		// here.
		if (level == "Menu") Engine.Loading(Menu);
		else if (Matches.Contains(level)) Engine.Loading(Match);
	}

	/// <summary>A UI object: sprite, label, collider, renderer and sound, plus the scripts given.</summary>
	public static GameObject Obj(string name, params Type[] scripts)
	{
		var g = new GameObject(name);
		foreach (var t in Widget) g.AddComponent(t);
		// Only scripts go into made, so Fill fills the fields of scripts and leaves the widgets as
		// they are.
		foreach (var t in scripts) made.Add((MonoBehaviour)g.AddComponent(t));
		return g;
	}

	static GameObject Child(GameObject parent, string name)
	{
		var g = Obj(name);
		g.transform.parent = parent.transform;
		return g;
	}

	static void Menu()
	{
		made = new List<MonoBehaviour>();
		Obj("Opcoes", typeof(OpcoesDeJogo));
		Obj("AtualizaMoedas", typeof(AtualizaMoedas));
		Obj("AtualizaPontos", typeof(AtualizaPontos));
		Obj("AtualizaNomeGC", typeof(AtualizaNomeGC));
		Obj("Loading", typeof(Loading)).transform.localScale = Vector3.zero;
		Obj("ControlaMenus", typeof(ControlaMenus));
		Obj("AnimaPrompts", typeof(AnimaPrompts));
		foreach (var t in new[] { typeof(MenuInicial), typeof(MenuCopas), typeof(MenuCopaBrasil), typeof(MenuCopaEuropa), typeof(MenuCopaMundo),
			typeof(MenuCompraEuropa), typeof(MenuCompraMundo), typeof(MenuBolas), typeof(MenuSkills), typeof(MenuStats), typeof(MenuOnlineDivision),
			typeof(MenuConfig), typeof(MenuMoreGold), typeof(MenuUpgrades), typeof(MenuFreeGold), typeof(ProcuraOD), typeof(ProcuraVS),
			typeof(CancelaBuscaOD), typeof(ConvidaAmigoVS), typeof(OponenteDesconectou) })
			Obj(t.Name, t);
		// Find comes first because OponenteDesconectou was already made with the menu scripts
		// above; only PromptMenu starts at full size, and the others start at zero scale.
		foreach (var name in new[] { "PromptMenu", "Permissao", "ConectarGC", "OponenteDesconectou", "Tutorial", "SelecionaTime" })
			(GameObject.Find(name) ?? Obj(name)).transform.localScale = name == "PromptMenu" ? Vector3.one : Vector3.zero;
		foreach (var name in new[] { "FraseTutorial", "Musica", "Scroll View", "TeamTexto", "TeamPlayer1", "BarraMaisResources" }) Obj(name);
		Obj("MaoTutorial0").transform.localScale = Vector3.zero;
		var grid = Obj("UIGrid");
		for (int i = 1; i <= 3; i++) Child(grid, "Amigo" + i);
		var bolas = GameObject.Find("MenuBolas").GetComponent<MenuBolas>();
		for (int i = 1; i <= 5; i++)
		{
			Obj("CompradoBola" + i).GetComponent<UISprite>().enabled = false;
			typeof(MenuBolas).GetField("MenuBolasValor" + i).SetValue(bolas, Obj("Bola" + i + "Valor"));
			// Makes two objects for each pair of skill and ball, such as S2B3 and S2B3P2 for skill
			// 2 of ball 3, which is forty objects for the five balls.
			for (int s = 1; s <= 4; s++) { Obj("S" + s + "B" + i); Obj("S" + s + "B" + i + "P2"); }
		}
		foreach (var name in new[] { "MenuStatsSeloCor", "MenuDisivionSeloCor", "SeloOP" }) Obj(name, typeof(CoresDivisions));
		// Skill button i costs precos[i - 1], so botaoSkill3 gets valorInicial 80 and the label
		// botaoValor3 shows "80".
		int[] precos = { 60, 70, 80, 50 };
		for (int i = 1; i <= 4; i++)
		{
			Obj("botaoSkill" + i, typeof(CompraSkill)).GetComponent<CompraSkill>().valorInicial = precos[i - 1];
			Obj("botaoValor" + i).GetComponent<UILabel>().text = precos[i - 1].ToString();
		}
		foreach (var team in Teams)
		{
			// For Brasil this makes Brasil with the children TimeValor and Comprado, Comprado's
			// sprite off, and BrasilTOUR with a Cadeado child.
			var shop = Obj(team);
			Child(shop, "TimeValor");
			Child(shop, "Comprado").GetComponent<UISprite>().enabled = false;
			Child(Obj(team + "TOUR", typeof(EscolheTime)), "Cadeado");
		}
		// Fill runs once every named object exists, so fields resolve to these objects rather than
		// to new ones of the same name.
		Fill();
		// None of these names is made above, so Hide must follow Fill, which makes objects for
		// scripts' fields.
		Hide("notifBrasil", "notifEuropa", "notifMundo", "promptBusca", "promptRetry", "promptSkillsAdversario", "promptEsperaInicio");
	}

	/// <summary>What the scene shows only when the game scales it in.</summary>
	static void Hide(params string[] names)
	{
		foreach (var name in names) GameObject.Find(name).transform.localScale = Vector3.zero;
	}

	static void Match()
	{
		made = new List<MonoBehaviour>();
		Obj("Loading", typeof(Loading)).transform.localScale = Vector3.zero;
		Obj("AtualizaMoedas", typeof(AtualizaMoedas));
		// The camera carries both the CPU and the online camera script, and the ball carries both
		// Jogo and JogoVS, so either kind of match finds its scripts on the same objects.
		var cam = Obj("Main Camera", typeof(CamMove), typeof(CamMoveVS));
		cam.AddComponent<Camera>();
		var bola = Obj("Bola", typeof(Jogo), typeof(JogoVS));
		bola.AddComponent<Rigidbody>();
		Child(bola, "puck");
		Obj("BolaAndroid", typeof(SegueBolaAndroid)).GetComponent<SegueBolaAndroid>().bola = bola.transform;
		// Set by hand because Fill would give objectToFollow a new object of that name instead of
		// the ball.
		Obj("Sombra", typeof(Sombra)).GetComponent<Sombra>().objectToFollow = bola.transform;
		var ui = Obj("UI Root", typeof(GameplayNGUI), typeof(PauseNGUI));
		ui.GetComponent<GameplayNGUI>().precoExtratime = 50;
		ui.GetComponent<GameplayNGUI>().precoContinue = 100;
		ui.GetComponent<GameplayNGUI>().promptPerdeu = Obj("promptLose");
		ui.GetComponent<GameplayNGUI>().promptGanhou = Obj("promptWin");
		foreach (var name in new[] { "BotaoNext", "BotaoQuit", "BotaoExtratime", "BotaoContinue", "BotaoCampeao" }) Obj(name, typeof(GameplayNGUIControle));
		Obj("TravaCamera", typeof(TravaCamera));
		Obj("Torcida", typeof(Torcida)).tag = "Torcida";
		Obj("Fora").tag = "Fora";
		foreach (var name in new[] { "torcidaSom", "CubeSaida", "TimeP1CCPU", "TacaCCPU", "FraseTutorial" }) Obj(name);
		// Set before Fill, which keeps fields that are already set; left empty, cam would get an
		// object named cam rather than Main Camera.
		bola.GetComponent<Jogo>().cam = cam.transform;
		bola.GetComponent<JogoVS>().cam = cam.transform;
		Fill();
		Hide("promptWin", "promptLose", "promptCampeao", "promptSemDinheiro", "promptPause", "lentePrompt", "fundoPrompt", "NGUIgoldenGoal", "NGUIgoal", "NGUIfora", "frasePerdeu", "promptTutorial");
	}

	/// <summary>Fills each script's unset references: an object of that name if the scene has one, a script of
	/// that type if one is there, else a new object named after the field.</summary>
	static void Fill()
	{
		// Loops by index rather than foreach because Obj below can append new scripts to made
		// while the loop runs, and those scripts get filled in turn.
		for (int i = 0; i < made.Count; i++)
		{
			var script = made[i];
			foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				var current = f.GetValue(script);
				// A Unity object counts as set only while it is alive, by its bool conversion; any
				// other value counts as set when it is not null.
				if (current is UnityEngine.Object o ? (bool)o : current != null) continue;
				var t = f.FieldType;
				if (t == typeof(Material) || t == typeof(UIAtlas)) f.SetValue(script, Activator.CreateInstance(t));
				else if (t == typeof(GameObject)) f.SetValue(script, Named(f.Name));
				else if (typeof(MonoBehaviour).IsAssignableFrom(t))
					f.SetValue(script, made.FirstOrDefault(m => m && t.IsInstanceOfType(m)) ?? Obj(f.Name, t).GetComponent(t));
				else if (typeof(Component).IsAssignableFrom(t))
				{
					var g = Named(f.Name);
					f.SetValue(script, g.GetComponent(t) ?? g.AddComponent(t));
				}
			}
		}
	}

	static GameObject Named(string name)
	{
		// Tries the exact name first, then a live object whose name matches ignoring case, so a
		// field named bola finds Bola; failing both, it makes a new object.
		return GameObject.Find(name) ?? Engine.objects.FirstOrDefault(g => g && string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase)) ?? Obj(name);
	}
}
