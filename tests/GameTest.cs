// Shared setup: each test starts the game from the start's menu scene on a save folder of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "save-" + Guid.NewGuid());
	protected readonly List<string> output = new List<string>();

	/// <summary>A player past the tutorial, with the values a first launch writes.</summary>
	protected static readonly string[] Played = { "contagemBolas=1", "bola1=1", "bolaEmUso=1", "Round=1", "CopaAtual=NENHUMA", "contagemTimes=1",
		"time1=Brasil", "timeEmUso=1", "DivisaoAtual=10", "tutorial=4", "moedas=500" };

	protected GameTest() { Host.print = output.Add; UnityEngine.Random.source = new System.Random(7); }

	/// <summary>Writes the save's tags (later ones win) and the prefs, then starts; no tags: a first launch.</summary>
	protected void Start(string[] tags, params string[] prefs)
	{
		Directory.CreateDirectory(dir);
		if (tags.Length > 0)
			File.WriteAllLines(Path.Combine(dir, "pinhockey.txt"), tags.GroupBy(t => t.Split('=')[0]).Select(g => g.Last()));
		File.WriteAllLines(Path.Combine(dir, "PlayerPrefs.txt"), prefs.Concat(new[] { "Som=1" }));
		Host.Start(dir);
		Host.Wait(0.1f);
	}

	protected static string[] With(params string[] tags) { return Played.Concat(tags).ToArray(); }
	protected static void Run(params string[] lines) { foreach (var l in lines) Host.Run(l); }
	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : class { return Obj(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static float Scale(string name) { return Obj(name).transform.localScale.x; }
	protected static bool ColliderOn(string name) { return Get<Collider>(name).enabled; }
	protected static string Saved(string tag) { return ES2.Load<string>("pinhockey.txt?tag=" + tag); }
	protected static OpcoesDeJogo Opcoes { get { return OpcoesDeJogo.Instance; } }

	public void Dispose() { Engine.Reset(); DeadMosquito.AndroidGoodies.AGPermissions.revoked.Clear(); Directory.Delete(dir, true); }
}
