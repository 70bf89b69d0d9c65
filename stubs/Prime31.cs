// Stand-in for Prime31's Play Games plugin (sign-in, achievements, leaderboards, cloud save, real-time
// multiplayer), a sign-in and game-server service: signed out until the host signs in; achievements and
// snapshots recorded; scores kept per leaderboard and loaded back ranked; room requests recorded; sent
// messages kept in an outbox the host reads; the room events raised by the host as the server would.
// P31Prefs is kept with PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public enum GPGLeaderboardTimeScope { AllTime }
	public enum GPGSnapshotConflictPolicy { UseLongestPlaytime, MostRecentlyModified }
	public enum GPGRoomUpdateStatus { Ok, Failed }

	public class GPGPlayerInfo { public string playerId, name; }
	public class GPGScore { public string playerId; public long rank, value; }
	public class GPGRoom { }

	public static class P31Prefs
	{
		public static int getInt(string key) { return PlayerPrefs.GetInt(key); }
		public static void setInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
		public static bool hasKey(string key) { return PlayerPrefs.HasKey(key); }
	}

	public static class PlayGameServices
	{
		/// <summary>The signed-in player, or null; set by the host.</summary>
		public static GPGPlayerInfo player;
		public static readonly List<string> achievements = new List<string>();
		public static readonly Dictionary<string, byte[]> snapshots = new Dictionary<string, byte[]>();
		/// <summary>Each leaderboard's best score per player.</summary>
		public static readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();

		public static bool isSignedIn() { return player != null; }
		public static GPGPlayerInfo getLocalPlayerInfo() { return player; }
		public static void unlockAchievement(string id, bool showsCompletionNotification) { if (isSignedIn()) achievements.Add(id); }
		public static void saveSnapshot(string name, bool updateMetadata, byte[] data, string description, GPGSnapshotConflictPolicy policy) { if (isSignedIn()) snapshots[name] = data; }

		public static void submitScore(string leaderboardId, long score, string tag)
		{
			if (!isSignedIn()) return;
			if (!boards.TryGetValue(leaderboardId, out var board)) boards[leaderboardId] = board = new Dictionary<string, long>();
			board[player.playerId] = board.TryGetValue(player.playerId, out var best) ? Math.Max(best, score) : score;
		}

		/// <summary>Answers on the next frame through GPGManager.loadScoresSucceededEvent, highest first.</summary>
		public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
		{
			var board = boards.TryGetValue(leaderboardId, out var b) ? b : new Dictionary<string, long>();
			var scores = board.OrderByDescending(p => p.Value).Select((p, i) => new GPGScore { playerId = p.Key, value = p.Value, rank = i + 1 }).ToList();
			Engine.Post(() => GPGManager.loadScoresSucceededEvent?.Invoke(scores));
		}
	}

	public static class GPGManager
	{
		public static Action<List<GPGScore>> loadScoresSucceededEvent;
	}

	public static class GPGMultiplayer
	{
		public static readonly List<string> requests = new List<string>();
		/// <summary>Messages sent to the other players, for the host to read.</summary>
		public static readonly List<byte[]> outbox = new List<byte[]>();

		public static void showPlayerSelector(int minPlayers, int maxPlayers, int variant) { requests.Add("playerSelector"); }
		public static void createRoomProgrammatically(int minAutoMatch, int maxAutoMatch, long exclusiveBitmask, int variant) { requests.Add("room"); }
		public static void leaveRoom() { requests.Add("leaveRoom"); }
		public static void sendReliableRealtimeMessageToAll(byte[] message) { outbox.Add(message); }
		public static void sendUnreliableRealtimeMessageToAll(byte[] message) { outbox.Add(message); }
	}

	/// <summary>The room's events; the host raises them.</summary>
	public static class GPGMultiplayerManager
	{
		public static Action<GPGRoom, GPGRoomUpdateStatus> onRoomConnectedEvent;
		public static Action<string, byte[]> onRealTimeMessageReceivedEvent;
		public static Action onDisconnectedFromRoomEvent;
	}
}
