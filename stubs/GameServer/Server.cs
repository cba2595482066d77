// Stand-in for the game's web server (WebserviceHelper.serviceBaseURL): the calls under /api, in memory, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
	public class Server : IDisposable
	{
		class User { public int id; public string fullName, avatarUrl; public int resultShownWeek = -1; }
		class Game { public User user; public int week, score; public Dictionary<string, int> fields; }

		// Lowest weekly points of each league, Beginners (1) .. Legends (10), as League.pointMin/pointMax read.
		static readonly int[] leaguePointMin = { 0, 1000, 3000, 6000, 10000, 20000, 35000, 55000, 80000, 120000 };
		static readonly DateTime firstMonday = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		static readonly byte[] avatarPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNk+M9QDwADhgGAWjR9awAAAABJRU5ErkJggg==");

		// Moves the server's clock (tests play a past week this way).
		public TimeSpan clockShift;

		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, User> usersByAccessToken = new Dictionary<string, User>();
		readonly Dictionary<string, User> usersBySession = new Dictionary<string, User>();
		readonly List<Game> games = new List<Game>();

		public static Server Start(int port)
		{
			Server server = new Server();
			server.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			server.listener.Start();
			new Thread(server.Serve) { IsBackground = true }.Start();
			return server;
		}

		public static void Main(string[] args)
		{
			int port = int.Parse(args[Array.IndexOf(args, "--port") + 1]);
			Start(port);
			Console.WriteLine("Game server on http://127.0.0.1:" + port + "/api");
			Thread.Sleep(Timeout.Infinite);
		}

		public void Stop()
		{
			listener.Close();
		}

		public void Dispose()
		{
			Stop();
		}

		DateTime Now { get { return DateTime.UtcNow + clockShift; } }

		int Week { get { return (int)((Now - firstMonday).TotalDays / 7); } }

		void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); } catch (Exception) { return; }
				byte[] body;
				string contentType = "application/json";
				string path = context.Request.Url.AbsolutePath;
				if (path.StartsWith("/api/user/avatar/"))
				{
					body = avatarPng;
					contentType = "image/png";
				}
				else if (path == "/api/game/now")
				{
					body = Encoding.UTF8.GetBytes(Now.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
					contentType = "text/plain";
				}
				else
				{
					body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(context.Request, path)));
				}
				try
				{
					context.Response.ContentType = contentType;
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}
				catch (Exception) { } // the caller hung up, or Stop closed the listener meanwhile
			}
		}

		object Answer(HttpListenerRequest request, string path)
		{
			if (path == "/api/user/login")
				return Login(request.QueryString["accesstoken"], "http://" + request.Url.Authority + "/api");
			User me;
			if (!usersBySession.TryGetValue(request.Headers["token"] ?? request.QueryString["token"] ?? "", out me))
				return Error(8001, "Invalid session");
			switch (path)
			{
				case "/api/game/result":
					return Ok(new { gameInfo = new { weekScore = SubmitScore(me, HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd())) } });
				case "/api/leaderboard/weekly":
					return Ok(Weekly(me));
				case "/api/leaderboard/friends":
					return Ok(new { leaderboard = new[] { Row(me, Week, me) } });
				case "/api/leaderboard/top100":
					return Ok(new { leaderboard = Ranked(Week, 0).Take(100).Select(u => Row(u, Week, me)) });
			}
			return Error(404, "Not found");
		}

		static object Ok(object data)
		{
			return new { status = 1, data = data };
		}

		static object Error(int code, string message)
		{
			return new { status = 0, error = new { code = code, message = message } };
		}

		object Login(string accessToken, string baseUrl)
		{
			User user;
			bool isNewUser = !usersByAccessToken.TryGetValue(accessToken, out user);
			if (isNewUser)
			{
				int id = usersByAccessToken.Count + 1;
				user = new User { id = id, fullName = "Pilot " + id, avatarUrl = baseUrl + "/user/avatar/" + id };
				usersByAccessToken[accessToken] = user;
			}
			string token = Guid.NewGuid().ToString("N");
			usersBySession[token] = user;
			return Ok(new { token = token, isNewUser = isNewUser, id = user.id, fullName = user.fullName, avatarUrl = user.avatarUrl });
		}

		int SubmitScore(User me, System.Collections.Specialized.NameValueCollection form)
		{
			Dictionary<string, int> fields = form.AllKeys.ToDictionary(k => k, k => (int)long.Parse(form[k]));
			games.Add(new Game { user = me, week = Week, score = fields["killingScore"] + fields["travelScore"], fields = fields });
			return BestGame(me, Week).score;
		}

		object Weekly(User me)
		{
			int week = Week;
			int league = League(me, week);
			List<User> rows = Ranked(week, league);
			if (!rows.Contains(me))
				rows.Add(me);
			object lastWeekResult = null;
			List<User> lastRows = Ranked(week - 1, League(me, week - 1));
			int rank = lastRows.IndexOf(me) + 1;
			// last week's board as the game reads it: the top three, then the player's own row (again when among them);
			// four rows, so a result needs three pilots in the league
			if (rank > 0 && lastRows.Count >= 3 && me.resultShownWeek != week - 1)
			{
				me.resultShownWeek = week - 1;
				int group = rank <= 3 ? rank - 1 : rank <= 10 ? 3 : rank <= 30 ? 4 : 5;
				lastWeekResult = new
				{
					rank = rank,
					leaderboard = lastRows.Take(3).Concat(new[] { me }).Select(u => Row(u, week - 1, me)),
					reward = new { type = group < 3 ? 1 : 0, value = new[] { 30, 20, 10, 5000, 3000, 1000 }[group] * League(me, week - 1) }
				};
			}
			return new
			{
				leaderboard = rows.Select(u => Row(u, week, me)),
				currentLeague = league,
				timeLeft = (int)(firstMonday.AddDays(7 * (week + 1)) - Now).TotalMilliseconds,
				lastWeekResult = lastWeekResult
			};
		}

		Game BestGame(User user, int week)
		{
			return games.Where(g => g.user == user && g.week == week).OrderByDescending(g => g.score).FirstOrDefault();
		}

		// The league a user plays in during a week: set by the points of the last week the user played, Beginners before.
		int League(User user, int week)
		{
			Game last = games.Where(g => g.user == user && g.week < week).OrderBy(g => g.week).LastOrDefault();
			return last == null ? 1 : leaguePointMin.Count(p => BestGame(user, last.week).score >= p);
		}

		// Those who played in the week (in the given league; 0: all), best first.
		List<User> Ranked(int week, int league)
		{
			return games.Where(g => g.week == week).Select(g => g.user).Distinct()
				.Where(u => league == 0 || League(u, week) == league)
				.OrderByDescending(u => BestGame(u, week).score).ThenBy(u => u.id).ToList();
		}

		object Row(User user, int week, User me)
		{
			Game best = BestGame(user, week);
			Func<string, int> field = name => best == null ? 0 : best.fields[name];
			return new
			{
				fullName = user.fullName,
				avatarUrl = user.avatarUrl,
				weekScore = best == null ? 0 : best.score,
				shipId = field("shipId"),
				bulletLevel = field("bulletLevel"),
				firstDroneId = field("firstDroneId"),
				firstDroneLevel = field("firstDroneLevel"),
				secondDroneId = field("secondDroneId"),
				secondDroneLevel = field("secondDroneLevel"),
				me = user == me,
				currentLeague = League(user, week)
			};
		}
	}
}
