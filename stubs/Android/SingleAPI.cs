// Stand-in for the Android device: the community SDK com.joymeng.gamecenter.sdk.offline.api.SingleAPI, the
// game's server (sign-in, scores, ranks, activities, lottery). A plain stand-in, not a rebuild: it keeps
// what the game sends, in memory, and answers in the JSON shapes the game's parsers read. Callbacks go to
// the receiver object through UnityPlayer.UnitySendMessage one engine frame later (as a network reply
// would come); URLs it hands out point at CommunityServer on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using com.unity3d.player;
using UnityEngine;

namespace com.joymeng.gamecenter.sdk.offline.api
{
	public sealed class CommittedScore
	{
		public int Score, Type;
	}

	public static class SingleAPI
	{
		// The GameObject that holds the game's JavaInterface, which every callback is sent to.
		public const string Receiver = "JavaInterface";
		public const int Uid = 10001;
		public const string Nickname = "游客10001";

		internal static readonly object sync = new object();
		static readonly List<CommittedScore> scores = new List<CommittedScore>();
		static readonly List<string> consumes = new List<string>();
		static readonly List<string> calls = new List<string>();
		static string lastCommit;
		static int avatarVersion;

		// What the game sent: committed scores, commitConsumeScore reports, and every call as
		// "name(arg, ...)". Copies, safe to read at any time.
		public static IReadOnlyList<CommittedScore> Scores { get { lock (sync) return scores.ToArray(); } }
		public static IReadOnlyList<string> Consumes { get { lock (sync) return consumes.ToArray(); } }
		public static IReadOnlyList<string> Calls { get { lock (sync) return calls.ToArray(); } }
		// The player's team on the server (getUserInfo's tearmId); 0 = in no team. showMyTeam joins one. The
		// player is the only member this server knows, so his team-room scores make his team's score.
		static int TeamId;
		// Test-only: while set, the server cannot be reached: every callback answers {"status":-1}, no score
		// is kept, and CommunityServer's URLs answer 503.
		public static bool Offline;

		// Test-only: forgets everything kept (the HTTP listener stays up).
		public static void ResetForTest()
		{
			lock (sync) { scores.Clear(); consumes.Clear(); calls.Clear(); lastCommit = null; avatarVersion = 0; }
			TeamId = 0;
			Offline = false;
		}

		// ---- calls that only start something or open a native page: recorded, one log line ----
		public static void initAPI(AndroidJavaObject activity, int appId, int gameId, int mode) { Record("initAPI", appId, gameId, mode); }
		public static void quickReg() { Page("quickReg"); }
		public static void enterCommunity() { Page("enterCommunity"); }
		public static void viewScoreDetail() { Page("viewScoreDetail"); }
		public static void showPlaneActivityPage() { Page("showPlaneActivityPage"); }
		public static void showMoreGame() { Page("showMoreGame"); }
		public static void showAwardPage(int type) { Page("showAwardPage", type); }
		public static void showSharePage(int score) { Page("showSharePage", score); }
		public static void downloadGamebox() { Page("downloadGamebox"); }
		public static void showTeamDetail(int warId) { Page("showTeamDetail", warId); }
		public static void showGetAwardPage() { Page("showGetAwardPage"); }
		public static void showAwardDetailPage(int type) { Page("showAwardDetailPage", type); }
		public static void showHalfAdDialog() { Page("showHalfAdDialog"); }
		public static void hideHalfDialog() { Page("hideHalfDialog"); }
		public static string ShowAward() { Page("ShowAward"); return null; }
		public static string ShowShare() { Page("ShowShare"); return Json(new { status = 1 }); }

		public static void sendLog(int type) { Record("sendLog", type); }
		public static void commitConsumeScore(string info) { Record("commitConsumeScore", info); lock (sync) consumes.Add(info); }

		// ---- plain return values ----
		public static bool isInstallGamebox() { Record("isInstallGamebox"); return false; }
		public static int getUpdateInfoFlag() { Record("getUpdateInfoFlag"); return 0; }
		// 1 once a score was committed (and answered), 0 before.
		public static int getCommitResult() { Record("getCommitResult"); lock (sync) return lastCommit != null ? 1 : 0; }
		public static string getRankUrl() { Record("getRankUrl"); return CommunityServer.Url("rank"); }
		public static string getCommitUrl() { Record("getCommitUrl"); return CommunityServer.Url("commit"); }
		public static string getInitLotteryURL() { Record("getInitLotteryURL"); return CommunityServer.Url("lottery/init"); }
		public static string getLotteryURL() { Record("getLotteryURL"); return CommunityServer.Url("lottery/draw"); }

		public static string getCurrentAccountJson()
		{
			Record("getCurrentAccountJson");
			int v;
			lock (sync) v = avatarVersion;
			return Json(new { uid = Uid, nickname = Nickname, avatar = CommunityServer.Url("img/avatar.png?v=" + v) });
		}

		// ---- calls answered through a callback ----
		public static void commitScore(int score, string uuid, string singing, int boss, int plane, int type)
		{
			Record("commitScore", score, uuid, singing, boss, plane, type);
			if (Offline) { Answer("commitScoreCallback", null); return; }
			string reply;
			lock (sync)
			{
				scores.Add(new CommittedScore { Score = score, Type = type });
				// Ranked on its own board, where the player here is the only one (see PlayerRanks).
				dynamic myrank = PlayerRanks(Board(type), 1).myrank;
				reply = Json(new
				{
					status = 1,
					data = new
					{
						msg = new[] { "积分上传成功!\n本次积分:" + score + " 当前排名:第" + myrank.rank + "名" },
						url = (string)null,
						myrank = myrank,
					},
				});
				lastCommit = reply;
			}
			Answer("commitScoreCallback", reply);
		}

		public static string getRankData(int type, int limit, string callback)
		{
			Record("getRankData", type, limit, callback);
			Answer(callback, Json(new { status = 1, data = RankData(type, limit) }));
			return null;
		}

		public static string getPlanData(string callback)
		{
			Record("getPlanData", callback);
			Answer(callback, Json(new { status = 1, data = Rooms() }));
			return null;
		}

		public static string getUserInfo(string callback)
		{
			Record("getUserInfo", callback);
			Answer(callback, Json(new { status = 1, data = new { tearmId = TeamId, uid = Uid, nickname = Nickname } }));
			return null;
		}

		// The native rank page opened; its callback reads status (-1 = network failure).
		public static void showWarRankPage(int type, string callbackName)
		{
			Page("showWarRankPage", type, callbackName);
			Answer(callbackName, Json(new { status = 1 }));
		}

		// The native item page opened (param is {"money","level"}); its callback reads status. The player
		// starts the challenge there, and the page sends StartChallenge with the item it showed.
		public static void showItemDetailPage(string param, string callbackName)
		{
			Page("showItemDetailPage", param, callbackName);
			Answer(callbackName, Json(new { status = 1 }));
			if (!Offline) Answer("StartChallenge", param);
		}

		// The native own-team page, where a player joins a team: a player in no team joins the first.
		public static void showMyTeam()
		{
			Page("showMyTeam");
			if (!Offline && TeamId == 0) TeamId = Teams[0].id;
		}

		// The native avatar page: the new avatar gets a new URL, then the game is told to re-read the account.
		public static void uploadAvatarFromWeb()
		{
			Page("uploadAvatarFromWeb");
			lock (sync) avatarVersion++;
			Answer("EditUserInfoCallback", "");
		}

		// ---- answers ----
		// Type 4 is the team rank, any other type the player rank of the scores committed on that board.
		internal static object RankData(int type, int limit)
		{
			var (rank, myrank) = Ranks(type, limit);
			return new { rank = rank, myrank = myrank, starttime = WeekElapsed(), endtime = Week };
		}
		internal static (object[] rank, object myrank) Ranks(int type, int limit)
		{
			if (type != 4) return PlayerRanks(type, limit);
			// A team's score is its members' best team-room (type 5) scores added up; a player in no team adds nothing.
			int mine = Math.Max(0, Best(t => Array.Exists(RoomList, r => r.type == 5 && r.id == t)));
			var teams = Teams.Select(t => (t.id, t.name, score: t.id == TeamId ? mine : 0)).OrderByDescending(t => t.score).Take(Math.Max(0, limit)).ToArray();
			object[] rows = new object[teams.Length];
			object myteam = new { };
			for (int i = 0; i < teams.Length; i++)
			{
				var (id, name, score) = teams[i];
				rows[i] = new { ranking = i + 1, uid = id, nickname = name, score = score, pigUrl = AwardIcon(i + 1) };
				if (id == TeamId) myteam = new { rank = i + 1, score = score, uid = id, name = name };
			}
			return (rows, myteam);
		}

		// The board a score was committed on: the endless scores (minus the level index) rank on the endless
		// room's (1), a room's scores on its id. One row per player with his best score; the player here is
		// the only one (Uid), so he ranks first once he has a score on the board.
		static int Board(int type) { return type < 0 ? 1 : type; }
		static (object[] rank, object myrank) PlayerRanks(int board, int limit)
		{
			int best = Best(t => Board(t) == board);
			if (best < 0) return (new object[0], new { });
			object[] rank = limit < 1 ? new object[0] : new object[] { new { ranking = 1, uid = Uid, nickname = Nickname, score = best, pigUrl = AwardIcon(1) } };
			return (rank, new { rank = 1, score = best, uid = Uid, name = Nickname });
		}
		// The player's best score of the types given, -1 if he has none.
		static int Best(Predicate<int> type)
		{
			int best = -1;
			lock (sync) foreach (CommittedScore s in scores) if (type(s.Type) && s.Score > best) best = s.Score;
			return best;
		}

		internal static string LastCommit() { lock (sync) return lastCommit; }

		static readonly (int id, string name)[] Teams = { (1, "雷霆战团"), (2, "苍穹之翼"), (3, "蓝天卫士") };

		// id, type (1 endless, 5 team), entry fee, level needed, open flag, text.
		static readonly (int id, int type, int money, int level, int open, string content)[] RoomList =
		{
			(1, 1, 100, 0, 1, "无尽挑战 报名费100金币"),
			(2, 2, 200, 3, 1, "限时挑战 报名费200金币 需完成关卡3"),
			(3, 5, 300, 5, 1, "战团争霸 报名费300金币 需完成关卡5"),
			(4, 2, 500, 10, 0, "王者挑战 敬请期待"),
		};

		static object[] Rooms()
		{
			object[] list = new object[RoomList.Length];
			for (int i = 0; i < RoomList.Length; i++)
			{
				var r = RoomList[i];
				int best = Math.Max(0, Best(t => Board(t) == r.id));
				list[i] = new { id = r.id, type = r.type, money = r.money, level = r.level, open = r.open, image = CommunityServer.Url("img/room" + r.id + ".png"), content = r.content, score = best };
			}
			return list;
		}

		internal static string AwardIcon(int ranking) { return ranking <= 3 ? CommunityServer.Url("img/award" + ranking + ".png") : null; }

		// The prize payout countdown: seconds since this week began (Monday 00:00 UTC) and the week's length.
		const int Week = 7 * 24 * 3600;
		static int WeekElapsed()
		{
			DateTime now = DateTime.UtcNow;
			int days = ((int)now.DayOfWeek + 6) % 7;
			return Math.Max(1, (int)(now - now.Date.AddDays(-days)).TotalSeconds);
		}

		// Sent one engine frame later, by a coroutine on the receiver; at once if there is no receiver.
		static void Answer(string method, string json)
		{
			if (string.IsNullOrEmpty(method)) return;
			if (Offline) json = Json(new { status = -1 });
			GameObject go = GameObject.Find(Receiver);
			MonoBehaviour mb = go == null ? null : go.GetComponent<MonoBehaviour>();
			if (mb == null || mb.StartCoroutine(Later(method, json)) == null) UnityPlayer.UnitySendMessage(Receiver, method, json);
		}
		static IEnumerator Later(string method, string json)
		{
			yield return null;
			UnityPlayer.UnitySendMessage(Receiver, method, json);
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		internal static string Json(object value) { return JsonSerializer.Serialize(value, options); }

		static void Record(string name, params object[] args)
		{
			lock (sync) calls.Add(name + "(" + string.Join(", ", Array.ConvertAll(args, a => a == null ? "null" : a.ToString())) + ")");
		}
		static void Page(string name, params object[] args)
		{
			Record(name, args);
			Debug.Log("SingleAPI: " + name + (args.Length > 0 ? " " + string.Join(" ", args) : ""));
		}
	}
}
