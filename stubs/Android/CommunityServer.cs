// Stand-in for the Android device: the community server behind the URLs that SingleAPI hands the game
// (rank and commit URLs, lottery award list and draw, avatar and icon images) and behind the community
// pages that NetworkManager names (the award icon list), which the example points here. One HttpListener
// on the address that the setting COMMUNITY_SERVER_URL names (e.g. http://127.0.0.1:8100/), else on
// http://127.0.0.1:<free port>/, started on first need. Unknown paths get 404 with {"status":-1}; while
// SingleAPI.Offline is set, every path gets 503 with {"status":-1}.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace com.joymeng.gamecenter.sdk.offline.api
{
	internal static class CommunityServer
	{
		static readonly object gate = new object();
		static HttpListener listener;
		static string root;

		// A 1x1 PNG, served for every image.
		static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

		// The lottery's prizes, itemId being the game's ItemType, listed in ItemType order from 1.
		static readonly (string name, int num, string desc)[] Awards =
		{
			("金币", 500, "500金币"),
			("J22战机", 1, "战机J22"),
			("SU47战机", 1, "战机SU47"),
			("J20战机", 1, "战机J20"),
			("护盾", 2, "护盾技能2次"),
			("死亡宣判", 2, "死亡宣判技能2次"),
			("裂变", 2, "裂变技能2次"),
			("自愈", 2, "自愈技能2次"),
		};

		internal static string Url(string path)
		{
			lock (gate)
			{
				if (listener == null) Start();
				return root + path;
			}
		}

		static void Start()
		{
			string url = Environment.GetEnvironmentVariable("COMMUNITY_SERVER_URL");
			for (int attempt = 0; ; attempt++)
			{
				string prefix = url;
				if (string.IsNullOrEmpty(url))
				{
					TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
					probe.Start();
					prefix = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
					probe.Stop();
				}
				HttpListener l = new HttpListener();
				l.Prefixes.Add(prefix);
				try { l.Start(); }
				catch (HttpListenerException) { l.Close(); if (attempt < 10 && string.IsNullOrEmpty(url)) continue; throw; }
				listener = l;
				root = prefix;
				new Thread(Serve) { IsBackground = true, Name = "CommunityServer" }.Start();
				return;
			}
		}

		static void Serve()
		{
			while (true)
			{
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); }
				catch (Exception) { return; }
				try { Handle(ctx); }
				catch (Exception e) { UnityEngine.Engine.Log("CommunityServer: " + e.Message); }
				finally { try { ctx.Response.Close(); } catch (Exception) { } }
			}
		}

		static void Handle(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath.Trim('/');
			if (SingleAPI.Offline) { Send(ctx, 503, "application/json", Encoding.UTF8.GetBytes("{\"status\":-1}")); return; }
			if (path.StartsWith("img/") && path.EndsWith(".png")) { Send(ctx, 200, "image/png", Png); return; }
			string json = null;
			switch (path)
			{
				case "rank":
					var (rank, myrank) = SingleAPI.Ranks(1, 30);
					json = SingleAPI.Json(new { status = 1, rank = rank, myrank = myrank });
					break;
				case "commit": json = SingleAPI.LastCommit(); break;
				// NetworkManager.AwardIconUrl (type=1): the URLs of the award icons, a JSON array.
				case "community/getNotic":
					if (ctx.Request.QueryString["type"] == "1") json = SingleAPI.Json(new[] { SingleAPI.AwardIcon(1), SingleAPI.AwardIcon(2), SingleAPI.AwardIcon(3) });
					break;
				case "lottery/init": json = SingleAPI.Json(new { status = 1, data = AwardList() }); break;
				case "lottery/draw":
					object[] list = AwardList();
					json = SingleAPI.Json(new { status = 1, data = new { reward_data = list[UnityEngine.Random.Range(0, list.Length)] } });
					break;
			}
			if (json == null) Send(ctx, 404, "application/json", Encoding.UTF8.GetBytes("{\"status\":-1}"));
			else Send(ctx, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
		}

		static object[] AwardList()
		{
			object[] list = new object[Awards.Length];
			for (int i = 0; i < Awards.Length; i++)
				list[i] = new { itemName = Awards[i].name, itemId = i + 1, num = Awards[i].num, iconUrl = Url("img/item" + (i + 1) + ".png"), itemDesc = Awards[i].desc };
			return list;
		}

		static void Send(HttpListenerContext ctx, int status, string type, byte[] body)
		{
			ctx.Response.StatusCode = status;
			ctx.Response.ContentType = type;
			ctx.Response.ContentLength64 = body.Length;
			ctx.Response.OutputStream.Write(body, 0, body.Length);
		}
	}
}
