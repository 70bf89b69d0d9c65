// The start: a console host doing Unity's part for the game. It opens the menu scene, runs the frame loop at
// a fixed frame time, and turns typed commands, one a line, into the player's taps and the engine's and
// services' events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DeadMosquito.AndroidGoodies;
using Heyzap;
using Prime31;
using UnityEngine;

public static class Host
{
	public const float Frame = 0.02f;
	public static readonly List<string> levels = new List<string>();
	public static Action<string> print = Console.WriteLine;

	public static readonly string Help = string.Join("\n",
		"send OBJECT METHOD [ARG]   a tap or a scene button's message to an object's scripts (UI_Root: \"UI Root\");",
		"                           none where the object's collider is off",
		"menu NAME                  open a menu through ControlaMenus",
		"match LEVEL TEAM1 TEAM2    start a CPU match as the cup screen would",
		"wait SECONDS | key KEY | drag DEGREES",
		"show OBJECT[/CHILD]        an object's scale, position and widgets",
		"trigger OBJECT | hit OBJECT [SPEED]   the ball enters a trigger or hits an object",
		"pause | resume | quit      leave or come back to the app, or quit it",
		"signin ID NAME | signout | score BOARD PLAYER VALUE",
		"room connected|failed|disconnected | room message i:1 f:0.5 s:text ...",
		"sent                       the messages the game sent since the last look",
		"ad STATE | ad none | revoke PERMISSION   (ad STATE shows the sound volume after it)");
	static int adsShown, adsFetched;

	/// <summary>Opens the menu scene with the save and prefs files of the folder given.</summary>
	public static void Start(string saveFolder)
	{
		Engine.Reset();
		Application.persistentDataPath = saveFolder;
		PlayGameServices.player = null;
		PlayGameServices.boards.Clear();
		PlayGameServices.achievements.Clear();
		PlayGameServices.snapshots.Clear();
		GPGMultiplayer.outbox.Clear();
		GPGMultiplayer.requests.Clear();
		GPGMultiplayerManager.onRoomConnectedEvent = null;
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent = null;
		GPGMultiplayerManager.onDisconnectedFromRoomEvent = null;
		GPGManager.loadScoresSucceededEvent = null;
		HZInterstitialAd.available = true;
		HZInterstitialAd.shows = 0;
		HZInterstitialAd.listener = null;
		adsShown = 0;
		adsFetched = HZIncentivizedAd.fetches;
		OpcoesDeJogo.Instance = null;
		levels.Clear();
		Engine.layOut = level => { levels.Add(level); print("level " + level); Scenes.LayOut(level); };
		Application.LoadLevel("Menu");
		Engine.EndFrame();
	}

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds - 0.0001f; t += Frame) Engine.Step(Frame);
	}

	/// <summary>An object by name, or a child by path (BrasilTOUR/Cadeado).</summary>
	static GameObject Find(string name)
	{
		var path = name.Split('/');
		var g = GameObject.Find(path[0]) ?? GameObject.Find(path[0].Replace('_', ' '));
		foreach (var child in path.Skip(1)) g = g?.transform.Cast<Transform>().FirstOrDefault(c => c.name == child)?.gameObject;
		return g ?? throw new ArgumentException("no object named " + name);
	}

	/// <summary>A tap: the button's handler is the object's enabled script that has the method (a CPU match's
	/// Jogo, an online match's JogoVS); with none enabled, every script that has it.</summary>
	static void Send(GameObject g, string method, object arg)
	{
		var active = g.GetComponents<MonoBehaviour>().Where(m => m.enabled).ToList();
		if (!active.Any(m => Engine.Call(m, method, arg))) g.SendMessage(method, arg);
	}

	static void ToScripts(string method, object arg)
	{
		foreach (var m in Engine.objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>())) if (m) Engine.Call(m, method, arg);
	}

	/// <summary>Runs one command; what it shows goes to print.</summary>
	public static void Run(string line)
	{
		var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string rest = string.Join(" ", w.Skip(1));
		switch (w[0])
		{
			case "send":
				var target = Find(w[1]);
				if (target.GetComponent<Collider>() is Collider c && !c.enabled) print(target.name + ": collider off, the tap does nothing");
				else Send(target, w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
				break;
			case "menu": ControlaMenus.Instance.menuNovo = rest; ControlaMenus.Instance.TrocaMenus(); break;
			case "match":
				OpcoesDeJogo.Instance.TIMEP1 = w[2];
				OpcoesDeJogo.Instance.TIMECPU = w[3];
				OpcoesDeJogo.Instance.CPU = true;
				OpcoesDeJogo.Instance.MULTIPLAYER = false;
				Application.LoadLevel(w[1]);
				break;
			case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
			case "key": Input.keysUp.Add(Enum.Parse<KeyCode>(w[1])); Engine.Step(Frame); break;
			case "drag": Input.axes["Mouse X"] = float.Parse(w[1], CultureInfo.InvariantCulture); Engine.Step(Frame); break;
			case "show": print(Show(Find(rest))); break;
			case "trigger":
				Find("Bola").SendMessage("OnTriggerEnter", Touch(rest).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
				break;
			case "hit":
				var speed = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 10;
				Find("Bola").SendMessage("OnCollisionEnter", new Collision { gameObject = Touch(w[1]), relativeVelocity = new Vector3(0, 0, speed) }, SendMessageOptions.DontRequireReceiver);
				break;
			// The app is away: its frame ends only once it comes back, as a level asked for now loads then.
			case "pause": ToScripts("OnApplicationPause", true); return;
			case "resume": ToScripts("OnApplicationPause", false); break;
			case "quit": ToScripts("OnApplicationQuit", null); break;
			case "signin": PlayGameServices.player = new GPGPlayerInfo { playerId = w[1], name = w.Length > 2 ? w[2] : w[1] }; break;
			case "signout": PlayGameServices.player = null; break;
			case "score":
				if (!PlayGameServices.boards.ContainsKey(w[1])) PlayGameServices.boards[w[1]] = new Dictionary<string, long>();
				PlayGameServices.boards[w[1]][w[2]] = long.Parse(w[3]);
				break;
			case "room":
				if (w[1] == "connected" || w[1] == "failed") GPGMultiplayerManager.onRoomConnectedEvent?.Invoke(new GPGRoom(), w[1] == "connected" ? GPGRoomUpdateStatus.Ok : GPGRoomUpdateStatus.Failed);
				else if (w[1] == "disconnected") GPGMultiplayerManager.onDisconnectedFromRoomEvent?.Invoke();
				else GPGMultiplayerManager.onRealTimeMessageReceivedEvent?.Invoke("opponent", Message(w.Skip(2)));
				break;
			case "sent":
				foreach (var m in GPGMultiplayer.outbox) print("sent " + Describe(m));
				GPGMultiplayer.outbox.Clear();
				break;
			case "ad":
				if (w[1] == "none") HZInterstitialAd.available = false;
				else { HZInterstitialAd.listener?.Invoke(w[1], ""); print("volume " + AudioListener.volume); }
				break;
			case "revoke": AGPermissions.revoked.Add(w[1]); break;
			case "level": print("level " + Application.loadedLevelName); break;
			default: print(Help); break;
		}
		Engine.EndFrame();
		for (; adsShown < HZInterstitialAd.shows; adsShown++) print("interstitial ad shown");
		for (; adsFetched < HZIncentivizedAd.fetches; adsFetched++) print("rewarded ad fetched");
	}

	/// <summary>The object the ball touches; one the scene lacks is made, as a collider of that name.</summary>
	static GameObject Touch(string name) { return GameObject.Find(name) ?? Scenes.Obj(name); }

	/// <summary>Typed fields: i:INT f:FLOAT s:TEXT (s:a_b gives "a b"), v:X,Y,Z, q:X,Y,Z,W.</summary>
	public static byte[] Message(IEnumerable<string> fields)
	{
		var s = new UnitySerializer();
		foreach (var f in fields)
		{
			var v = f.Substring(2);
			float[] n = f[0] == 'v' || f[0] == 'q' ? v.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray() : null;
			switch (f[0])
			{
				case 'i': s.Serialize(int.Parse(v)); break;
				case 'f': s.Serialize(float.Parse(v, CultureInfo.InvariantCulture)); break;
				case 'v': s.Serialize(new Vector3(n[0], n[1], n[2])); break;
				case 'q': s.Serialize(new Quaternion(n[0], n[1], n[2], n[3])); break;
				default: s.Serialize(v.Replace('_', ' ')); break;
			}
		}
		return s.ByteArray;
	}

	/// <summary>A message's first field: the name the match messages start with, else the first number.</summary>
	public static string Describe(byte[] m)
	{
		int n = BitConverter.ToInt32(m, 0);
		return n > 0 && n < 40 && m.Length >= 4 + n && m.Skip(4).Take(n).All(b => b >= 32 && b < 127) ? Encoding.UTF8.GetString(m, 4, n) : n.ToString();
	}

	public static string Show(GameObject g)
	{
		var t = g.transform;
		var sb = new StringBuilder(g.name + ": scale " + t.localScale + " position " + t.localPosition);
		var label = g.GetComponent<UILabel>();
		var sprite = g.GetComponent<UISprite>();
		var collider = g.GetComponent<Collider>();
		if (label && label.text != "") sb.Append(" text \"" + label.text + "\"");
		if (sprite) sb.Append(" sprite " + (sprite.spriteName ?? "-") + (sprite.enabled ? "" : " (off)") + " " + sprite.color);
		if (collider) sb.Append(collider.enabled ? " collider on" : " collider off");
		foreach (var m in g.GetComponents<MonoBehaviour>()) sb.Append(" " + m.GetType().Name + (m.enabled ? "" : " (off)"));
		return sb.ToString();
	}
}
