// Stand-in for the application's backend and file hosts: a plain HttpListener server on 127.0.0.1 whose state lives in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Backend
{
	public class Server
	{
		public int Port;
		public string FilesDir;

		const string ApiHost = "test.backend.example";
		/// <summary>The files the data names, shipped beside data.json as files/HOST/PATH; a file of the same name in FilesDir wins.</summary>
		static readonly string Shipped = Path.Combine(AppContext.BaseDirectory, "files");
		const int PageSize = 8, ExpireNoticeId = 900000;
		static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
		static readonly string[] Libraries = { "3D虚拟婚礼展示", "婚礼作品图库", "婚礼视频库", "婚礼设计图库" };
		static readonly string[] StrKeys = { "name", "price", "image", "color", "style", "protuct_sur", "Product_people", "vr_img", "load_url", "load_pwd", "product_price", "category", "load_price", "keyword", "is_public_text", "status_text", "choice_text", "create_time_text", "vip", "content", "asset_name", "yun_url" };
		static readonly string[] IntKeys = { "id", "is_public", "status", "weigh", "create_time", "choice", "is_file", "load_integral", "is_collect", "user_collect_id", "is_vip1_down" };
		static readonly string[] ListKeys = { "video", "mp3_url", "images", "file_url", "file_url_mac", "file_url_mac_2", "file_url_android_2", "zan_men_bai_win", "zan_men_bai_and", "zan_men_bai_mac", "zan_men_bai_ios" };
		static readonly string[] FileKeys = { "fang_an", "wu_liao", "shipin" };
		static readonly string[] Filters = { "color", "style", "protuct_sur", "price", "Product_people" };

		readonly object gate = new object();
		readonly Dictionary<string, Func<P, JsonNode>> api = new Dictionary<string, Func<P, JsonNode>>();
		readonly Dictionary<string, (string Code, string Purpose)> codes = new Dictionary<string, (string, string)>();
		readonly List<User> users = new List<User>();
		readonly List<JsonObject> products = new List<JsonObject>();
		readonly Dictionary<int, int> owners = new Dictionary<int, int>();
		readonly List<Album> albums = new List<Album>();
		readonly List<Collect> collects = new List<Collect>();
		readonly List<Order> orders = new List<Order>();
		readonly List<Download> downloads = new List<Download>();
		readonly List<Material> materials = new List<Material>();
		readonly List<(int UserId, string Content)> feedback = new List<(int, string)>();
		readonly Random rnd = new Random();
		HttpListener listener;
		JsonObject data;
		int nextId = 1;

		class P
		{
			public Dictionary<string, string> D = new Dictionary<string, string>();
			public string this[string k] => D.TryGetValue(k, out string v) && v != null ? v : "";
			public int I(string k) => Int(this[k]);
		}

		class Fail : Exception
		{
			public int Code;
			public JsonNode Body;
			public Fail(int code, string msg, JsonNode data = null) : base(msg) { Code = code; Body = data; }
		}

		class User
		{
			public int Id, Score, Logins, PlanId, PlanDays, DayLimit, MonthLimit;
			public string Mobile, Password, Username, Channel, CdKey, Token, Avatar = "", Company = "", CompanyMobile = "", InvitedBy = "", Status = "hidden", VipTwo = "no", PlanName = "", PlanMoney = "";
			public double Currency;
			public DateTime Expire, VipSince;
			public bool PopupShown;
			public List<DateTime> Signs = new List<DateTime>();
			public List<JsonObject> ScoreLog = new List<JsonObject>();
			public HashSet<int> Hidden = new HashSet<int>(), Dismissed = new HashSet<int>();
			public Dictionary<int, bool> Coupons = new Dictionary<int, bool>();
		}

		class Album { public int Id, UserId; public string Type, Name; }
		class Collect { public int Id, UserId, Cid, AlbumId; public string Type; }
		class Order { public int UserId, RefId, CouponId, Score; public string Sn, Kind, Method, Name; public double Amount, Coin; public bool Paid; public DateTime Time; }
		class Download { public int Id, UserId, ProductId; public string Kind; public DateTime Time; }
		class Material { public int Id, ProductId, UserId; public string Name, Url, Type; }

		public static Server Start(int port, string dataFile = null, string filesDir = null)
		{
			Server s = new Server();
			if (port == 0)
			{
				TcpListener t = new TcpListener(IPAddress.Loopback, 0);
				t.Start();
				port = ((IPEndPoint)t.LocalEndpoint).Port;
				t.Stop();
			}
			s.Port = port;
			s.FilesDir = Path.GetFullPath(filesDir ?? Path.Combine(Path.GetTempPath(), "backend-files-" + Guid.NewGuid().ToString("N")));
			Directory.CreateDirectory(s.FilesDir);
			s.data = JsonNode.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
			foreach (JsonNode item in s.Arr("catalogue"))
			{
				s.products.Add(Product((JsonObject)item.DeepClone()));
			}
			s.Routes();
			s.listener = new HttpListener();
			// HttpListener matches prefixes against the Host header, so only "*" takes the .example hosts; Handle refuses non-loopback peers.
			s.listener.Prefixes.Add("http://*:" + port + "/");
			s.listener.Start();
			new Thread(s.Loop) { IsBackground = true }.Start();
			return s;
		}

		public void Stop()
		{
			listener.Close();
		}

		/// <summary>The verification code last issued for this mobile (null if none).</summary>
		public string LastCode(string mobile)
		{
			lock (gate)
			{
				return codes.TryGetValue(mobile, out var c) ? c.Code : null;
			}
		}

		public int UserId(string mobile)
		{
			lock (gate)
			{
				return users.FirstOrDefault(u => u.Mobile == mobile)?.Id ?? 0;
			}
		}

		/// <summary>The order number of the user's latest payment order (product, VIP or top-up), or null.</summary>
		public string LastOrder(string mobile)
		{
			lock (gate)
			{
				return orders.LastOrDefault(o => o.UserId == UserId(mobile))?.Sn;
			}
		}

		public List<string> FeedbackOf(string mobile)
		{
			lock (gate)
			{
				return feedback.Where(f => f.UserId == UserId(mobile)).Select(f => f.Content).ToList();
			}
		}

		/// <summary>Test hook: marks an order paid and applies it (product bought, VIP plan opened, currency added).</summary>
		public bool MarkPaid(string orderId)
		{
			lock (gate)
			{
				Order o = orders.FirstOrDefault(x => x.Sn == orderId);
				if (o == null || o.Paid)
				{
					return false;
				}
				o.Paid = true;
				User u = users.First(x => x.Id == o.UserId);
				u.Score -= Math.Min(u.Score, o.Score);
				u.Currency -= Math.Min(u.Currency, o.Coin);
				if (o.Kind == "vip")
				{
					JsonObject plan = Plan(o.RefId);
					SetVip(u.Id, Str(plan["type"]), Int(plan["time"]), Int(plan["load_max_num_day"]), Int(plan["load_max_num_month"]));
					u.PlanId = o.RefId;
					u.PlanMoney = Str(plan["money"]);
					u.PlanName = Str(plan["name"]);
					if (o.CouponId != 0)
					{
						u.Coupons[o.CouponId] = true;
					}
				}
				else if (o.Kind == "currency")
				{
					JsonObject c = Find(Arr("currency"), o.RefId);
					u.Currency += Dbl(c["money"]) + Dbl(c["handsel_money"]);
				}
				return true;
			}
		}

		/// <summary>Test hook: makes a user a VIP ("vip1" super VIP, "vip2" ordinary VIP) for some days, with daily/monthly download limits.</summary>
		public void SetVip(int userId, string status = "vip1", int days = 365, int dayLimit = 5, int monthLimit = 30, string vipTwo = "no")
		{
			lock (gate)
			{
				User u = users.First(x => x.Id == userId);
				DateTime from = Eff(u) == "hidden" ? DateTime.Now : u.Expire;
				u.Status = status;
				u.VipTwo = vipTwo;
				u.VipSince = DateTime.Now;
				u.Expire = from.AddDays(days);
				u.PlanDays = days;
				u.PlanId = 0;
				u.PlanMoney = "";
				u.PlanName = days >= 365 ? "12个月" : "月会员";
				u.DayLimit = dayLimit;
				u.MonthLimit = monthLimit;
			}
		}

		void Loop()
		{
			while (listener.IsListening)
			{
				HttpListenerContext c;
				try
				{
					c = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(c));
			}
		}

		void Handle(HttpListenerContext c)
		{
			HttpListenerRequest rq = c.Request;
			HttpListenerResponse rs = c.Response;
			try
			{
				if (!IPAddress.IsLoopback(rq.RemoteEndPoint.Address))
				{
					rs.StatusCode = 403;
					return;
				}
				// The request line arrives as Latin-1 chars; the client sends raw UTF-8 in it.
				string raw = rq.RawUrl.All(ch => ch < 256) ? Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(rq.RawUrl)) : rq.RawUrl;
				int q = raw.IndexOf('?');
				string path = Uri.UnescapeDataString(q < 0 ? raw : raw.Substring(0, q));
				MemoryStream ms = new MemoryStream();
				rq.InputStream.CopyTo(ms);
				byte[] body = ms.ToArray();
				if (rq.Url.Host == ApiHost)
				{
					P p = new P();
					Parse(q < 0 ? "" : raw.Substring(q + 1), p.D);
					if (rq.HttpMethod == "POST" && (rq.ContentType ?? "").StartsWith("application/x-www-form-urlencoded"))
					{
						Parse(Encoding.UTF8.GetString(body), p.D);
					}
					if (path == "/api/poster")
					{
						Poster(p["url"], rs);
						return;
					}
					string reply = Api(path, p);
					rs.StatusCode = reply == null ? 404 : 200;
					Send(rs, reply ?? "{\"code\":404,\"msg\":\"no such endpoint\"}", "application/json; charset=utf-8");
				}
				else
				{
					Files(rq.Url.Host, path, rq.HttpMethod, body, rs);
				}
			}
			catch (Exception e)
			{
				Console.WriteLine("[backend] " + e.Message);
				try
				{
					rs.StatusCode = 500;
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				try
				{
					rs.Close();
				}
				catch (Exception)
				{
				}
			}
		}

		static void Parse(string s, Dictionary<string, string> d)
		{
			foreach (string part in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int e = part.IndexOf('=');
				d[WebUtility.UrlDecode(e < 0 ? part : part.Substring(0, e))] = e < 0 ? "" : WebUtility.UrlDecode(part.Substring(e + 1));
			}
		}

		static void Send(HttpListenerResponse rs, string text, string type)
		{
			byte[] b = Encoding.UTF8.GetBytes(text);
			rs.ContentType = type;
			rs.ContentLength64 = b.Length;
			rs.OutputStream.Write(b, 0, b.Length);
		}

		string Api(string path, P p)
		{
			if (path.StartsWith("/api/sync/filelist/") || path.StartsWith("/api/sync/threedfile/"))
			{
				p.D["type"] = path.Substring(path.LastIndexOf('/') + 1);
				path = "/api/sync/filelist";
			}
			if (!api.TryGetValue(path, out var h))
			{
				return null;
			}
			lock (gate)
			{
				try
				{
					return h(p).ToJsonString(JsonOut);
				}
				catch (Fail f)
				{
					JsonObject r = O("code", f.Code, "msg", f.Message);
					if (f.Body != null)
					{
						r["data"] = f.Body;
					}
					return r.ToJsonString(JsonOut);
				}
			}
		}

		void Files(string host, string path, string method, byte[] body, HttpListenerResponse rs)
		{
			string key = string.Join("/", path.Split('/').Where(s => s != "" && s != ".." && s != "."));
			string file = Path.Combine(FilesDir, host, key);
			if (method == "PUT" || method == "POST")
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, body);
				Send(rs, "{\"hash\":\"" + Convert.ToHexString(SHA1.HashData(body)).ToLowerInvariant() + "\",\"key\":\"" + key + "\"}", "application/json");
				return;
			}
			if (key == "" || !File.Exists(file = Hosted(file)))
			{
				rs.StatusCode = 404;
				rs.ContentLength64 = 0;
				return;
			}
			byte[] b = File.ReadAllBytes(file);
			rs.ContentType = "application/octet-stream";
			rs.ContentLength64 = b.Length;
			if (method != "HEAD")
			{
				rs.OutputStream.Write(b, 0, b.Length);
			}
		}

		/// <summary>The invitation poster: the picture stored at url (on the stand-in's file hosts), as PNG.</summary>
		void Poster(string url, HttpListenerResponse rs)
		{
			Uri u = Uri.TryCreate(url, UriKind.Absolute, out Uri x) ? x : null;
			string file = u == null ? null : Hosted(Path.Combine(FilesDir, u.Host, string.Join("/", u.LocalPath.Split('/').Where(s => s != "" && s != ".." && s != "."))));
			if (file == null || !File.Exists(file))
			{
				rs.StatusCode = 404;
				return;
			}
			StbImageSharp.ImageResult img = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(file), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			MemoryStream png = new MemoryStream();
			new StbImageWriteSharp.ImageWriter().WritePng(img.Data, img.Width, img.Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, png);
			rs.ContentType = "image/png";
			rs.ContentLength64 = png.Length;
			png.WriteTo(rs.OutputStream);
		}

		// ---- JSON helpers ----

		static JsonObject O(params object[] kv)
		{
			JsonObject o = new JsonObject();
			for (int i = 0; i < kv.Length; i += 2)
			{
				o[(string)kv[i]] = N(kv[i + 1]);
			}
			return o;
		}

		static JsonNode N(object v)
		{
			switch (v)
			{
				case null: return null;
				case JsonNode n: return n.Parent == null ? n : n.DeepClone();
				case string s: return JsonValue.Create(s);
				case int i: return JsonValue.Create(i);
				case long l: return JsonValue.Create(l);
				case double d: return JsonValue.Create(d);
				case bool b: return JsonValue.Create(b);
				case IEnumerable<string> e: return new JsonArray(e.Select(x => (JsonNode)x).ToArray());
				case IEnumerable<int> e: return new JsonArray(e.Select(x => (JsonNode)x).ToArray());
				case IEnumerable<JsonNode> e: return new JsonArray(e.Select(N).ToArray());
				default: throw new ArgumentException(v.GetType().Name);
			}
		}

		static JsonObject Ok(object d, string msg = "ok") => d == null ? O("code", 200, "msg", msg) : O("code", 200, "msg", msg, "data", d);

		static string Str(JsonNode n) => n == null ? "" : n is JsonValue v && v.TryGetValue(out string s) ? s : n.ToJsonString(JsonOut);

		static int Int(string s) => int.TryParse(s, out int i) ? i : (int)Dbl(s);

		static int Int(JsonNode n)
		{
			if (n is JsonValue v)
			{
				if (v.TryGetValue(out int i)) return i;
				if (v.TryGetValue(out double d)) return (int)d;
				if (v.TryGetValue(out bool b)) return b ? 1 : 0;
			}
			return n == null ? 0 : Int(Str(n));
		}

		static double Dbl(string s) => double.TryParse(s, NumberStyles.Float, Inv, out double d) ? d : 0;

		static double Dbl(JsonNode n) => Dbl(Str(n));

		static long Unix(DateTime t) => new DateTimeOffset(t).ToUnixTimeSeconds();

		static string Time(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss", Inv);

		static JsonObject Typed(JsonObject o, string[] strs, string[] ints)
		{
			foreach (string k in strs) o[k] = Str(o[k]);
			foreach (string k in ints) o[k] = Int(o[k]);
			return o;
		}

		static JsonArray Strs(JsonNode n) => N(n is JsonArray a ? a.Select(Str) : Str(n).Split(',', StringSplitOptions.RemoveEmptyEntries)) as JsonArray;

		static JsonObject SyncFile(JsonNode n)
		{
			JsonObject o = Typed((JsonObject)(n?.DeepClone() ?? new JsonObject()), new[] { "name", "url", "md5", "folder", "url_load", "key" }, new[] { "id" });
			o["isNewUp"] = false;
			return o;
		}

		/// <summary>Fills every field of the client's DescriptionOfAProduct with a value of its type.</summary>
		static JsonObject Product(JsonObject o)
		{
			o["status"] ??= 1;
			o["is_public"] ??= 1;
			o["create_time"] ??= Unix(DateTime.Now);
			Typed(o, StrKeys, IntKeys);
			foreach (string k in ListKeys) o[k] = Strs(o[k]);
			foreach (string k in FileKeys) o[k] = N((o[k] as JsonArray ?? new JsonArray()).Select(x => (JsonNode)SyncFile(x)).ToList());
			return o;
		}

		IEnumerable<JsonNode> Arr(string key) => data[key] as JsonArray ?? new JsonArray();

		static JsonObject Find(IEnumerable<JsonNode> list, int id) => list.OfType<JsonObject>().FirstOrDefault(x => Int(x["id"]) == id);

		JsonObject Find(int id) => Find(products, id);

		JsonObject Plan(int id) => Typed((JsonObject)Find(Arr("vip_plans"), id)?.DeepClone() ?? throw new Fail(0, "套餐不存在"),
			new[] { "money", "type", "name", "content_1", "content_2" },
			new[] { "id", "time", "loadNum", "createtime", "loadNum_1", "loadNum_2", "loadNum_3", "loadNum_4", "load_max_num_day", "load_max_num_month" });

		JsonObject Coupon(JsonNode c, User u)
		{
			JsonObject o = Typed((JsonObject)c.DeepClone(), new[] { "name", "image", "description", "status" }, new[] { "id", "weigh", "createtime", "type" });
			o["money"] = Dbl(c["money"]);
			o["use_money"] = Dbl(c["use_money"]);
			o["user_id"] = u?.Id ?? 0;
			o["is_use"] = u != null && u.Coupons.TryGetValue(Int(c["id"]), out bool used) && used ? 1 : 0;
			return o;
		}

		JsonObject Notice(JsonNode n)
		{
			JsonObject o = Typed((JsonObject)n.DeepClone(), new[] { "title", "content", "type_name", "category", "image", "create_time", "gan_sha" }, new[] { "id", "type", "createtime", "updatetime" });
			if (Int(o["createtime"]) == 0 && DateTime.TryParse(Str(o["create_time"]), Inv, DateTimeStyles.None, out DateTime t))
			{
				o["createtime"] = (int)Unix(t);
			}
			return o;
		}

		static JsonObject PageOf(List<JsonObject> all, int page, int size) =>
			O("allNum", all.Count, "num", Math.Min(size, Math.Max(0, all.Count - (Math.Max(page, 1) - 1) * size)), "page", Math.Max(page, 1).ToString(), "list", all.Skip((Math.Max(page, 1) - 1) * size).Take(size));

		// ---- users ----

		User Opt(P p)
		{
			if (p["accessToken"] != "")
			{
				return users.FirstOrDefault(x => x.Token == p["accessToken"]) ?? throw new Fail(201, "accessToken已过期");
			}
			if (p["user_id"] != "")
			{
				return users.FirstOrDefault(x => x.Id.ToString() == p["user_id"]) ?? throw new Fail(201, "用户不存在");
			}
			return null;
		}

		User Req(P p) => Opt(p) ?? throw new Fail(201, "请先登录");

		static string Eff(User u) => u.Status != "hidden" && u.Expire > DateTime.Now ? u.Status : "hidden";

		void CheckCode(string mobile, string purpose, string code)
		{
			if (!codes.TryGetValue(mobile, out var c) || c.Purpose != purpose || c.Code != code)
			{
				throw new Fail(0, "验证码错误");
			}
			codes.Remove(mobile);
		}

		string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();

		JsonObject UserJson(User u)
		{
			bool vip = Eff(u) != "hidden";
			long since = vip ? Unix(u.VipSince) : 0;
			return O("mobile", u.Mobile, "username", u.Username, "avatar", u.Avatar, "score", u.Score, "status", Eff(u),
				"expire_time", u.Status == "hidden" ? "" : Time(u.Expire), "user_company_mobile", u.CompanyMobile, "user_company", u.Company,
				"usertime_id", u.PlanId, "vip", vip ? 1 : 0, "flow_size", Int(data["limits"]?["flow_size"]), "flow_size_use", FlowUsed(u),
				"is_sign", SignedToday(u) ? 1 : 0, "is_phone", 1, "vip_two", vip ? u.VipTwo : "no", "channel", u.Channel, "my_cdKey", u.CdKey,
				"usertime", O("id", vip ? u.PlanId : 0, "money", vip ? u.PlanMoney : "", "time", vip ? u.PlanDays : 0, "loadNum", vip ? u.MonthLimit : 0, "createtime", (int)since, "type", vip ? u.Status : "", "name", vip ? u.PlanName : ""),
				"usertimeAll", O("id", u.PlanId, "money", u.PlanMoney, "time", u.PlanDays, "loadNum", u.MonthLimit, "createtime", u.VipSince == default ? 0 : (int)Unix(u.VipSince), "type", u.Status == "hidden" ? "" : u.Status,
					"name", u.PlanName, "content_1", "", "content_2", "", "loadNum_1", u.DayLimit, "loadNum_2", 0, "loadNum_3", 0, "loadNum_4", u.MonthLimit));
		}

		/// <summary>Bytes of the stored files that the user's uploads and materials point at.</summary>
		long FlowUsed(User u)
		{
			IEnumerable<string> urls = materials.Where(m => m.UserId == u.Id).Select(m => m.Url)
				.Concat(products.Where(x => Owner(x) == u.Id).SelectMany(x => new[] { Str(x["image"]) }.Concat(new[] { "images", "video", "file_url", "mp3_url" }.SelectMany(k => x[k].AsArray().Select(Str)))));
			return urls.Select(Stored).Where(f => f != null).Sum(f => new FileInfo(f).Length);
		}

		/// <summary>The stored file a URL on one of the file hosts points at, or null.</summary>
		string Stored(string url)
		{
			string key = string.Join("/", (url.Contains("://") ? url.Substring(url.IndexOf("://") + 3) : "/" + url).Split('/').Skip(1).Where(s => s != "" && s != ".."));
			return key == "" ? null : new[] { FilesDir, Shipped }.Where(Directory.Exists).SelectMany(Directory.GetDirectories).Select(h => Path.Combine(h, key)).FirstOrDefault(File.Exists);
		}

		/// <summary>A file under FilesDir, or the shipped one of that name when the run holds none.</summary>
		string Hosted(string file) => File.Exists(file) ? file : Path.Combine(Shipped, Path.GetRelativePath(FilesDir, file));

		bool SignedToday(User u) => u.Signs.Any(d => d == DateTime.Today);

		int Streak(User u)
		{
			int n = 0;
			for (DateTime d = SignedToday(u) ? DateTime.Today : DateTime.Today.AddDays(-1); u.Signs.Contains(d); d = d.AddDays(-1)) n++;
			return n;
		}

		// ---- catalogue ----

		int Owner(JsonObject x) => owners.TryGetValue(Int(x["id"]), out int o) ? o : 0;

		int Used(User u, string kind, bool today) => downloads.Count(d => d.UserId == u.Id && d.Kind == kind && (today ? d.Time.Date == DateTime.Today : d.Time.Year == DateTime.Now.Year && d.Time.Month == DateTime.Now.Month));

		bool OverQuota(User u, string kind) => u.DayLimit > 0 ? Used(u, kind, true) >= u.DayLimit : Used(u, kind, false) >= u.MonthLimit;

		bool Owned(User u, int id) => orders.Any(o => o.UserId == u.Id && o.Kind == "product" && o.RefId == id && o.Paid) || downloads.Any(d => d.UserId == u.Id && d.ProductId == id && d.Kind == "vip");

		JsonObject Quota(User u, string kind) => O("loadNum", u.MonthLimit, "userLoadNum", Used(u, kind, false), "useNum", Used(u, kind, true), "useDayNum", Used(u, kind, true),
			"load_max_num_day", u.DayLimit, "useMonthNum", Used(u, kind, false), "load_max_num_month", u.MonthLimit);

		/// <summary>A product as this user sees it: favourite, hidden state, materials and construction-file quota.</summary>
		JsonObject Serve(JsonObject x, User u)
		{
			JsonObject o = (JsonObject)x.DeepClone();
			int id = Int(o["id"]);
			Collect c = u == null ? null : collects.FirstOrDefault(k => k.UserId == u.Id && k.Cid == id);
			o["is_collect"] = c == null ? 0 : 1;
			o["user_collect_id"] = c?.AlbumId ?? 0;
			if (u != null && u.Hidden.Contains(id))
			{
				o["status"] = 0;
			}
			foreach (Material m in materials.Where(m => m.ProductId == id))
			{
				o[FileKeys[Int(m.Type) - 1]].AsArray().Add(O("id", m.Id, "name", m.Name, "url", m.Url, "md5", "", "folder", "", "url_load", m.Url, "isNewUp", false));
			}
			// Download links stay blank until bought; the construction-file link is a super VIP's, unlocked by one of the month's downloads.
			int limit = Int(data["limits"]?["shigong_month"]), used = u == null ? 0 : Used(u, "shigong", false);
			bool unlocked = u != null && downloads.Any(d => d.UserId == u.Id && d.ProductId == id && d.Kind == "shigong");
			o["loadData"] = O("yun_url", u != null && Eff(u) == "vip1" ? Str(o["yun_url"]) : "", "loadStatus", unlocked ? 1 : 0, "useNum", used, "max_num", limit, "last_num", Math.Max(0, limit - used));
			o.Remove("yun_url");
			if (u == null || !Owned(u, id))
			{
				o["load_url"] = "";
				o["load_pwd"] = "";
			}
			return o;
		}

		JsonObject CatalogPage(List<JsonObject> all, int page, List<JsonObject> lib)
		{
			page = Math.Max(page, 1);
			List<JsonObject> list = all.Skip((page - 1) * PageSize).Take(PageSize).ToList();
			Func<string, List<string>> distinct = k => lib.Select(x => Str(x[k])).Where(s => s != "").Distinct().ToList();
			JsonObject colors = new JsonObject();
			foreach (string c in distinct("color"))
			{
				colors[c] = Str(data["colors"]?[c]) is string s && s != "" ? s : "#FFFFFF";
			}
			long week = Unix(DateTime.Now.AddDays(-7));
			return Ok(O("allNum", all.Count, "num", list.Count, "page", page.ToString(), "zuixin_count", all.Count(x => Int(x["create_time"]) >= week),
				"style", distinct("style"), "color", distinct("color"), "color2", colors, "price", distinct("price"), "protuct_sur", distinct("protuct_sur"),
				"Product_people", distinct("Product_people"), "list", list, "data", list));
		}

		Album DefaultAlbum(User u, string type)
		{
			Album a = albums.FirstOrDefault(x => x.UserId == u.Id && x.Type == type && x.Name == "默认");
			if (a == null)
			{
				albums.Add(a = new Album { Id = nextId++, UserId = u.Id, Type = type, Name = "默认" });
			}
			return a;
		}

		Album MyAlbum(User u, int id) => albums.FirstOrDefault(x => x.Id == id && x.UserId == u.Id) ?? throw new Fail(0, "收藏夹不存在");

		JsonObject MyProduct(User u, P p)
		{
			JsonObject o = Find(p.I("product_id") != 0 ? p.I("product_id") : p.I("id"));
			return o != null && Owner(o) == u.Id ? o : throw new Fail(0, "作品不存在");
		}

		JsonObject NewOrder(User u, string kind, int refId, string name, double amount, P p, int couponId = 0)
		{
			Order o = new Order { UserId = u.Id, Kind = kind, RefId = refId, Name = name, Amount = Math.Max(0, amount), Method = p["method"], CouponId = couponId, Time = DateTime.Now };
			// Points and balance offset the price as the client shows it; they are taken only when the order is paid.
			if (p["use_score"] == "1") o.Amount -= o.Score = (int)Math.Min(u.Score, o.Amount);
			if (p["use_currency"] == "1") o.Amount -= o.Coin = Math.Min(u.Currency, o.Amount);
			o.Sn = o.Time.ToString("yyyyMMddHHmmss") + (orders.Count + 1).ToString("D4");
			orders.Add(o);
			string nonce = Guid.NewGuid().ToString("N"), ts = Unix(o.Time).ToString(), amt = o.Amount.ToString("0.00", Inv);
			Console.WriteLine($"[backend] order {o.Sn} ({kind} {refId}, {amt}) for user {u.Id}: unpaid");
			// Flat reply, unpaid: nothing here is paid until a test calls MarkPaid.
			return O("qrcodeUrl", "", "score", o.Score, "total_amount", amt, "order_sn", o.Sn, "appid", "", "partnerid", "", "prepayid", o.Sn, "package", "Sign=WXPay",
				"noncestr", nonce, "timestamp", ts, "sign", Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(o.Sn + nonce + ts))).ToLowerInvariant(),
				"data", $"out_trade_no={o.Sn}&total_amount={amt}&subject={name}");
		}

		JsonNode Vip1Check(P p)
		{
			User u = Req(p);
			int id = p.I("id");
			if (Eff(u) != "vip1")
			{
				throw new Fail(0, "您还不是超级VIP");
			}
			if (downloads.Any(d => d.UserId == u.Id && d.ProductId == id && d.Kind == "vip1" && d.Time.Date == DateTime.Today))
			{
				throw new Fail(0, "今天已下载此作品");
			}
			// The check shows what is left; the record refuses once the quota is used up.
			return O("code", 1, "msg", "ok", "data", O("useNum", Used(u, "vip1", true), "vip1_max_load_num", u.DayLimit, "useMonthNum", Used(u, "vip1", false), "load_max_num_month", u.MonthLimit));
		}

		JsonObject SaveProduct(P p, bool edit)
		{
			User u = Req(p);
			JsonObject o = edit ? MyProduct(u, p) : null;
			if (o == null)
			{
				int id = products.Select(x => Int(x["id"])).DefaultIfEmpty(0).Max() + 1;
				products.Add(o = Product(new JsonObject { ["id"] = id }));
				owners[id] = u.Id;
			}
			string cid = p["cid"];
			if (p["category"] == "" && cid != "")
			{
				p.D["category"] = Int(cid) >= 1 && Int(cid) <= 4 ? Libraries[Int(cid) - 1] : cid;
			}
			foreach (var kv in p.D.Where(kv => kv.Key != "accessToken" && kv.Key != "id" && kv.Key != "product_id" && kv.Key != "cid"))
			{
				o[kv.Key] = ListKeys.Contains(kv.Key) ? Strs(kv.Value) : IntKeys.Contains(kv.Key) ? Int(kv.Value) : kv.Value;
			}
			return O("code", "200", "msg", edit ? "修改成功" : "上传成功", "data", Serve(o, u));
		}

		// ---- endpoints (paths of the VELDELIX_* constants: src/ZaltaDor/VELDELIX_NetURL.cs) ----

		void Routes()
		{
			// Account
			api["/api/verification/send"] = p =>
			{
				string m = p["mobile"];
				bool exists = users.Any(x => x.Mobile == m);
				if (m == "") throw new Fail(0, "请输入手机号");
				if (p["password_key"] == "regist" && exists) throw new Fail(0, "该手机号已注册");
				if (p["password_key"] != "regist" && !exists) throw new Fail(0, "用户不存在");
				string code = rnd.Next(100000, 1000000).ToString();
				codes[m] = (code, p["password_key"] == "regist" ? "regist" : "forget");
				Console.WriteLine($"[backend] verification code for {m} ({codes[m].Purpose}): {code}");
				return Ok(null, "验证码已发送");
			};
			api["/api/user/register"] = p =>
			{
				string m = p["mobile"];
				if (m == "" || p["password"] == "") throw new Fail(0, "手机号和密码必须填写");
				if (p["password"] != p["password_confirm"]) throw new Fail(0, "两次输入的密码不一致");
				if (users.Any(x => x.Mobile == m)) throw new Fail(0, "该手机号已注册");
				CheckCode(m, "regist", p["_code"]);
				User inviter = p["cdKey"] == "" ? null : users.FirstOrDefault(x => x.CdKey == p["cdKey"]) ?? throw new Fail(0, "邀请码无效");
				User u = new User { Id = nextId++, Mobile = m, Password = p["password"], Username = p["username"], Company = p["username"], InvitedBy = p["cdKey"] };
				u.CdKey = "YQ" + u.Id.ToString("D6");
				u.Channel = p["channel"] != "" ? p["channel"] : inviter?.Channel ?? Str(Arr("channels").FirstOrDefault()?["channel"]);
				users.Add(u);
				return Ok(O("user_id", u.Id), "注册成功");
			};
			api["/api/user/login"] = p =>
			{
				User u = users.FirstOrDefault(x => x.Mobile == p["mobile"]) ?? throw new Fail(0, "用户不存在");
				if (u.Password != p["password"]) throw new Fail(0, "密码错误");
				u.Token = NewToken();
				u.Logins++;
				return Ok(O("user_id", u.Id, "accessToken", u.Token, "mobile", u.Mobile, "username", u.Username), "登录成功");
			};
			api["/api/user/authcode"] = p =>
			{
				User u = users.FirstOrDefault(x => x.Mobile == p["mobile"]) ?? throw new Fail(0, "用户不存在");
				if (int.TryParse(p["user_id"], out int id) && id != u.Id) throw new Fail(0, "用户不存在");
				if (u.Token == null) throw new Fail(201, "请先登录");
				return Ok(O("accessToken", u.Token, "user_id", u.Id));
			};
			api["/api/user/forget"] = p =>
			{
				User u = users.FirstOrDefault(x => x.Mobile == p["mobile"]) ?? throw new Fail(0, "用户不存在");
				if (p["password"] == "" || p["password"] != p["password_confirm"]) throw new Fail(0, "两次输入的密码不一致");
				CheckCode(u.Mobile, "forget", p["_code"]);
				u.Password = p["password"];
				u.Token = null;
				return Ok(null, "密码已重置");
			};
			api["/api/user/changepwd"] = p =>
			{
				User u = Req(p);
				if (u.Password != p["oldpassword"]) throw new Fail(0, "原密码错误");
				if (p["password"] == "" || p["password"] != p["password_confirm"]) throw new Fail(0, "两次输入的密码不一致");
				u.Password = p["password"];
				return Ok(null, "密码修改成功");
			};
			api["/api/user/show"] = p => Ok(UserJson(Req(p)));
			api["/api/user/edit"] = p =>
			{
				User u = Req(p);
				// The client sends the uploaded key's path; the avatar is served from the upload host.
				if (p["avatar"] != "") u.Avatar = p["avatar"].StartsWith("/") ? "https://files.example" + p["avatar"] : p["avatar"];
				if (p["username"] != "") u.Username = p["username"];
				if (p["user_company"] != "") u.Company = p["user_company"];
				if (p["user_company_mobile"] != "") u.CompanyMobile = p["user_company_mobile"];
				return Ok(null, "修改成功");
			};
			api["/api/upload_token"] = p => Ok(O("token", "upload:" + Req(p).Id + ":" + NewToken()));
			api["/api/user/get_company_data"] = p => Ok(Typed((JsonObject)(data["company"]?.DeepClone() ?? new JsonObject()),
				new[] { "company_name", "company_url", "company_phone", "weixin_code", "weixin_text", "kefu_code", "kefu_text" }, new[] { "id" }));
			api["/api/upversion"] = p => Ok(Typed((JsonObject)(data["version"]?.DeepClone() ?? new JsonObject()),
				new[] { "version", "remark", "url", "url_mac", "channel", "image", "url_win32" }, new[] { "id" }));
			api["/api/user/login_limit"] = p =>
			{
				User u = Req(p);
				JsonNode l = data["limits"];
				return Ok(O("userLoginNum", u.Logins, "loginnumPhone", u.Logins, "userLoginNumLimit", Int(l?["login_limit"]), "userLoginPhoneNumLimit", Int(l?["login_limit"]),
					"userPageNum_1", Str(l?["pages"]?[0]), "userPageNum_2", Str(l?["pages"]?[1]), "userPageNum_3", Str(l?["pages"]?[2]), "userPageNum_4", Str(l?["pages"]?[3])));
			};

			// Channels and invitations
			Func<string, JsonObject> channel = name =>
			{
				JsonObject c = Arr("channels").OfType<JsonObject>().FirstOrDefault(x => name == "" || Str(x["channel"]) == name) ?? throw new Fail(0, "渠道不存在");
				return Typed((JsonObject)c.DeepClone(), new[] { "channel", "image", "name", "phone" }, new[] { "id", "createtime", "admin_id" });
			};
			api["/api/channel/qrcode"] = p => Ok(channel(p["channel"]));
			api["/api/channel/by_invite"] = p => Ok(channel((users.FirstOrDefault(x => x.CdKey == p["code"]) ?? throw new Fail(0, "邀请码无效")).Channel));
			api["/api/user/invite_popup"] = p =>
			{
				User u = Req(p);
				string show = u.PopupShown ? "2" : "1";
				u.PopupShown = true;
				return Ok(new JsonNode[] { O("invite_mobile", show) });
			};
			api["/api/user/invites"] = p =>
			{
				User u = Req(p);
				List<User> inv = users.Where(x => x.InvitedBy == u.CdKey).ToList();
				Func<User, int> consume = x => orders.Count(o => o.UserId == x.Id && o.Paid);
				return Ok(O("list", inv.Select(x => (JsonNode)O("username", x.Username, "mobile", x.Mobile, "user_company", x.Company, "user_company_mobile", x.CompanyMobile,
					"status", "1", "is_lock", "0", "cdKey", x.CdKey, "channel", x.Channel, "consume", consume(x), "jointime", "", "lock_text", "")),
					"count", inv.Count, "inviteNumAll", inv.Count, "inviteNumSuccess", inv.Count, "inviteNumReview", 0, "inviteNumReject", 0, "inviteNumConsume", inv.Count(x => consume(x) > 0)));
			};

			// Content configuration, notices, keywords, synced files
			api["/api/aitem"] = p =>
			{
				JsonObject it = data["items"]?[p["name"]] as JsonObject;
				JsonObject d = O("id", Int(it?["id"]), "url", Str(it?["url"]), "title", Str(it?["title"]), "name", p["name"], "createtime", Int(it?["createtime"]));
				if (it?["PictureUrl"] != null) d["PictureUrl"] = Str(it["PictureUrl"]);
				JsonObject r = it == null ? O("code", 0, "msg", "没有此项", "data", d) : Ok(d);
				foreach (var kv in it?["top"] as JsonObject ?? new JsonObject()) r[kv.Key] = kv.Value?.DeepClone();
				return r;
			};
			api["/api/notice/list"] = p =>
			{
				User u = Opt(p);
				return Ok(Arr("notices").Where(n => u == null || !u.Dismissed.Contains(Int(n["id"]))).Select(n => (JsonNode)Notice(n)));
			};
			api["/api/notice/dismiss"] = p =>
			{
				Req(p).Dismissed.Add(p.I("notice_id"));
				return Ok(null, "ok");
			};
			api["/api/notice/messages"] = p => Ok(PageOf(Arr("notices").Select(Notice).ToList(), p.I("page"), 10));
			api["/api/expire_notice"] = p =>
			{
				User u = Req(p);
				List<JsonNode> list = new List<JsonNode>();
				if (u.Status != "hidden" && u.Expire - DateTime.Now < TimeSpan.FromDays(7) && !u.Dismissed.Contains(ExpireNoticeId))
				{
					list.Add(Notice(O("id", ExpireNoticeId, "title", "会员到期提醒", "content", "您的会员" + (u.Expire < DateTime.Now ? "已于" : "将于") + u.Expire.ToString("yyyy-MM-dd") + "到期",
						"type", 2, "type_name", "续费提醒", "category", "vip", "image", "", "create_time", Time(DateTime.Now))));
				}
				return Ok(list);
			};
			api["/api/getkeywords"] = p => Ok(Arr("keywords").Select(Str));
			api["/api/sync/filelist"] = p => Ok((data["sync_files"]?[p["type"]] as JsonArray ?? new JsonArray()).Select(x =>
			{
				JsonObject o = SyncFile(x);
				string file = Stored(Str(o["url"]));
				o["md5"] = file == null ? "" : Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLowerInvariant();
				return (JsonNode)o;
			}));
			api["/api/product/code"] = p => data["codes"]?[p["code"]] is JsonNode n ? Ok(Str(n)) : throw new Fail(0, "不存在");

			// Catalogue
			api["/api/product/index"] = p =>
			{
				User u = Opt(p);
				bool mine = p["personal"] == "1";
				if (mine && u == null) throw new Fail(201, "请先登录");
				Func<int, List<JsonObject>> library = owner => products.Where(x => Owner(x) == owner && (p["category"] == "" || Str(x["category"]) == p["category"])).ToList();
				List<JsonObject> lib = library(mine ? u.Id : 0);
				List<JsonObject> all = lib.Where(x => (p["name"] == "" || Str(x["name"]).Contains(p["name"]) || Str(x["keyword"]).Contains(p["name"]))
						&& (p["choice"] != "1" || Int(x["choice"]) == 1) && Filters.All(k => p[k] == "" || Str(x[k]) == p[k])
						&& (p["status"] == "0") == (u != null && u.Hidden.Contains(Int(x["id"]))))
					.OrderByDescending(x => Int(x["create_time"])).Select(x => Serve(x, u)).ToList();
				// The filter lists are the public library's: a member's own works are given those values.
				return CatalogPage(all, p.I("page"), mine ? library(0) : lib);
			};
			api["/api/product/show"] = p =>
			{
				User u = Opt(p);
				JsonObject o = Serve(Find(p.I("id")) ?? throw new Fail(0, "作品不存在"), u);
				int id = Int(o["id"]);
				Action<string, string> def = (k, v) => o[k] = o[k] == null ? v : Str(o[k]);
				o["Product_uid"] = id.ToString();
				o["is_collected"] = Int(o["is_collect"]) == 1 ? "true" : "false";
				o["yishenqing"] = u != null && Owned(u, id) ? "true" : "false";
				def("source_type", Str(o["category"]));
				def("file_mb", "");
				def("protuct_people", Str(o["Product_people"]));
				def("productype", "");
				def("productype_name", Str(o["category"]));
				def("yushou_price", Str(o["price"]));
				def("style_name", Str(o["style"]));
				def("logo", Str(o["image"]));
				def("logo_sm", Str(o["image"]));
				def("file", o["file_url"].AsArray().Select(Str).FirstOrDefault() ?? "");
				o["protuct_sur_name"] ??= N(new JsonNode[] { O("id", 1, "name", Str(o["protuct_sur"])) });
				o["user_application_id"] = Owner(o);
				o["product_hot"] ??= new JsonArray();
				o["collect_category_list"] = N(collects.Where(c => u != null && c.UserId == u.Id && c.Cid == id).GroupBy(c => c.AlbumId).Select(g => (JsonNode)O(
					"category_name", albums.First(a => a.Id == g.Key).Name, "collect_detail", g.Select(c => (JsonNode)O("id", c.Id, "user_id", c.UserId, "cid", c.Cid, "user_collect_id", c.AlbumId))))
					.ToList());
				return Ok(o);
			};
			api["/api/product/getDatsIds"] = p => Ok(Arr("dats_ids"));
			Func<JsonNode, JsonNode> model = x => Typed((JsonObject)x.DeepClone(), new[] { "level_one", "level_two", "type", "name", "image", "dat_url", "imploded_dat", "remark", "vip",
				"level_one_text", "level_two_text", "user_collect_name", "mac_dat_url", "imploded_mac_dat", "url5" }, new[] { "id", "is_collect", "user_collect_id" });
			api["/api/copys"] = p => Ok(Arr("models").Where(x => Int(x["level_one"]) == p.I("one") && (p.I("two") <= 0 || Int(x["level_two"]) == p.I("two"))
				&& (p["name"] == "" || Str(x["name"]).Contains(p["name"]))).Select(model));
			api["/api/materials/name"] = p => Ok(Arr("models").Where(x => (p["name"] != "" && Str(x["name"]) == p["name"]) || (p["type"] != "" && Str(x["type"]) == p["type"])).Select(model));

			// Favourites (type "1".."4" = the four libraries)
			api["/api/user/collect"] = p =>
			{
				User u = Req(p);
				int cid = p.I("cid");
				if (Find(cid) == null) throw new Fail(0, "作品不存在");
				if (collects.RemoveAll(c => c.UserId == u.Id && c.Cid == cid && c.Type == p["type"]) > 0) return Ok(null, "取消收藏成功");
				Album a = albums.FirstOrDefault(x => x.Id == p.I("user_collect_id") && x.UserId == u.Id && x.Type == p["type"]) ?? DefaultAlbum(u, p["type"]);
				collects.Add(new Collect { Id = nextId++, UserId = u.Id, Cid = cid, Type = p["type"], AlbumId = a.Id });
				return Ok(null, "收藏成功");
			};
			api["/api/user/collect_category"] = p =>
			{
				User u = Req(p);
				DefaultAlbum(u, p["type"]);
				return Ok(albums.Where(a => a.UserId == u.Id && a.Type == p["type"])
					.Select(a => (JsonNode)O("id", a.Id, "user_id", u.Id, "name", a.Name, "category_name", a.Name, "num", collects.Count(c => c.AlbumId == a.Id))));
			};
			api["/api/user/collect_category/add"] = p =>
			{
				User u = Req(p);
				if (p["name"] == "") throw new Fail(0, "名称不能为空");
				DefaultAlbum(u, p["type"]);
				albums.Add(new Album { Id = nextId++, UserId = u.Id, Type = p["type"], Name = p["name"] });
				return Ok(null, "添加成功");
			};
			api["/api/user/collect_category/delete"] = p =>
			{
				Album a = MyAlbum(Req(p), p.I("id"));
				if (a.Name == "默认") throw new Fail(0, "默认收藏夹不能删除");
				albums.Remove(a);
				collects.RemoveAll(c => c.AlbumId == a.Id);
				return Ok(null, "删除成功");
			};
			api["/api/user/collect_category/edit"] = p =>
			{
				Album a = albums.FirstOrDefault(x => x.Id == p.I("id")) ?? throw new Fail(0, "收藏夹不存在");
				if (p["name"] == "" || a.Name == "默认") throw new Fail(0, "不能修改");
				a.Name = p["name"];
				return Ok(null, "修改成功");
			};
			api["/api/user/uncollect"] = p =>
			{
				User u = Req(p);
				Album to = MyAlbum(u, p.I("move_to_user_collect_id"));
				Collect c = collects.FirstOrDefault(x => x.UserId == u.Id && x.Cid == p.I("cid") && x.AlbumId == p.I("user_collect_id")) ?? throw new Fail(0, "未收藏此作品");
				c.AlbumId = to.Id;
				c.Type = to.Type;
				return Ok(null, "移动成功");
			};
			api["/api/user/collect_category_detail"] = p =>
			{
				User u = Req(p);
				List<JsonObject> all = collects.Where(c => c.UserId == u.Id && c.Type == p["type"] && (p["user_collect_id"] == "" || c.AlbumId == p.I("user_collect_id")))
					.Where(c => Find(c.Cid) != null).Select(c =>
					{
						JsonObject o = Serve(Find(c.Cid), u);
						o["user_collect_id"] = c.AlbumId;
						return o;
					}).ToList();
				return CatalogPage(all, p.I("page"), all);
			};

			// Hiding and the user's own uploads
			api["/api/product/status"] = p =>
			{
				User u = Req(p);
				int id = Int(Find(p.I("product_id"))?["id"] ?? throw new Fail(0, "作品不存在"));
				if (p["status"] == "0") u.Hidden.Add(id);
				else u.Hidden.Remove(id);
				return Ok(null, p["status"] == "0" ? "已隐藏" : "已显示");
			};
			api["/api/product/add"] = p => SaveProduct(p, false);
			api["/api/product/edit"] = p => SaveProduct(p, true);
			api["/api/product/del"] = p =>
			{
				JsonObject o = MyProduct(Req(p), p);
				int id = Int(o["id"]);
				products.Remove(o);
				owners.Remove(id);
				materials.RemoveAll(m => m.ProductId == id);
				collects.RemoveAll(c => c.Cid == id);
				return Ok(null, "删除成功");
			};
			api["/api/material/add"] = p =>
			{
				User u = Req(p);
				JsonObject o = MyProduct(u, p);
				if (Int(p["type"]) < 1 || Int(p["type"]) > 3) throw new Fail(0, "类型错误");
				Material m = new Material { Id = nextId++, ProductId = Int(o["id"]), UserId = u.Id, Name = p["name"], Url = p["url"], Type = p["type"] };
				materials.Add(m);
				return Ok(O("vid", m.Id), "添加成功");
			};
			api["/api/material/remove"] = p =>
			{
				User u = Req(p);
				return materials.RemoveAll(m => m.Id == p.I("vid") && m.UserId == u.Id) > 0 ? Ok(null, "删除成功") : throw new Fail(0, "物料不存在");
			};

			// Downloads and quotas
			api["/api/download_url"] = p =>
			{
				User u = Req(p);
				JsonObject x = Find(p.I("id")) ?? throw new Fail(0, "作品不存在");
				bool owned = Owned(u, Int(x["id"]));
				JsonObject d = O("vip_status", Eff(u), "vip", Quota(u, "vip"), "name", Str(x["name"]), "price", Str(x["price"]), "load_price", Str(x["load_price"]),
					"load_url", owned ? Str(x["load_url"]) : "", "load_pwd", owned ? Str(x["load_pwd"]) : "", "pay_status", owned ? 1 : 0);
				if (!owned && Eff(u) != "hidden" && OverQuota(u, "vip")) throw new Fail(0, "您的下载次数已达上限", d);
				return O("code", 1, "msg", "ok", "data", d);
			};
			api["/api/vipdownurl"] = p =>
			{
				User u = Req(p);
				JsonObject x = Find(p.I("id")) ?? throw new Fail(0, "作品不存在");
				int id = Int(x["id"]);
				if (Eff(u) == "hidden") throw new Fail(0, "您还不是VIP");
				if (!Owned(u, id))
				{
					if (OverQuota(u, "vip")) throw new Fail(0, "您的下载次数已达上限");
					downloads.Add(new Download { Id = nextId++, UserId = u.Id, ProductId = id, Kind = "vip", Time = DateTime.Now });
				}
				return Ok(O("vip_status", Eff(u), "vip", Quota(u, "vip"), "name", Str(x["name"]), "price", Str(x["price"]), "load_price", Str(x["load_price"]),
					"load_url", Str(x["load_url"]), "load_pwd", Str(x["load_pwd"]), "pay_status", 1));
			};
			api["/api/vip1/download_check"] = Vip1Check;
			api["/api/vip1/design_download_check"] = Vip1Check;
			api["/api/vip1/download_record"] = p =>
			{
				Vip1Check(p);
				if (OverQuota(Req(p), "vip1")) throw new Fail(0, "您的下载次数已达上限");
				downloads.Add(new Download { Id = nextId++, UserId = Req(p).Id, ProductId = p.I("id"), Kind = "vip1", Time = DateTime.Now });
				return Ok(null, "记录成功");
			};
			api["/api/vip1/construction"] = p =>
			{
				User u = Req(p);
				int id = Int((Find(p.I("serial")) ?? throw new Fail(0, "作品不存在"))["id"]);
				if (Eff(u) != "vip1") throw new Fail(0, "您还不是超级VIP");
				if (!downloads.Any(d => d.UserId == u.Id && d.ProductId == id && d.Kind == "shigong"))
				{
					if (Used(u, "shigong", false) >= Int(data["limits"]?["shigong_month"])) throw new Fail(0, "本月下载次数已经用完");
					downloads.Add(new Download { Id = nextId++, UserId = u.Id, ProductId = id, Kind = "shigong", Time = DateTime.Now });
				}
				return Ok(null, "ok");
			};
			api["/api/vip1/construction_log"] = p =>
			{
				User u = Req(p);
				Download d = downloads.LastOrDefault(x => x.UserId == u.Id && x.ProductId == p.I("serial") && x.Kind == "shigong");
				JsonObject x = d == null ? null : Find(d.ProductId);
				return x == null ? Ok(new JsonArray()) : Ok(O("product_uid", d.ProductId.ToString(), "name", Str(x["name"]), "logo", Str(x["image"]), "createtime", Unix(d.Time)));
			};
			api["/api/user/download_log"] = p =>
			{
				User u = Req(p);
				List<JsonObject> all = downloads.Where(d => d.UserId == u.Id).Reverse<Download>().Select(d =>
				{
					JsonObject x = Find(d.ProductId) ?? new JsonObject();
					return O("id", d.Id, "product_id", d.ProductId, "product_uid", d.ProductId.ToString(), "name", Str(x["name"]), "logo", Str(x["image"]),
						"format", Path.GetExtension(Str(x["load_url"])).TrimStart('.'), "user_id", u.Id.ToString(), "quantity", 1, "createtime", Unix(d.Time), "expiretime", Unix(d.Time) + 86400,
						"create_time", Time(d.Time), "load_url", Str(x["load_url"]), "load_pwd", Str(x["load_pwd"]));
				}).ToList();
				JsonObject page = PageOf(all, p.I("page"), 10);
				page["data"] = page["list"].DeepClone();
				return Ok(page);
			};

			// Check-in and points
			api["/api/user/report"] = p =>
			{
				User u = Req(p);
				return O("code", 200, "msg", "ok", "time", Time(DateTime.Now), "data", O("days", u.Signs.Where(d => d.Year == DateTime.Today.Year && d.Month == DateTime.Today.Month).Select(d => d.Day),
					"is_sign", SignedToday(u) ? 1 : 0, "userInfo", O("username", u.Username, "avatar", u.Avatar, "score", u.Score, "status", Eff(u)), "rule", Str(data["limits"]?["sign_rule"])));
			};
			api["/api/user/report_integral"] = p =>
			{
				User u = Req(p);
				int reward = 0;
				if (!SignedToday(u))
				{
					reward = Int(data["limits"]?["sign_reward"]);
					u.Signs.Add(DateTime.Today);
					u.ScoreLog.Add(O("id", nextId++, "user_id", u.Id, "score", reward, "before", u.Score, "after", u.Score + reward, "memo", "签到奖励", "createtime", Time(DateTime.Now)));
					u.Score += reward;
				}
				return O("msg", reward > 0 ? "签到成功" : "今天已经签到过了", "reward", reward, "max_sign", DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month),
					"month_sign_num", u.Signs.Count(d => d.Year == DateTime.Today.Year && d.Month == DateTime.Today.Month));
			};
			api["/api/user/report_detail"] = p =>
			{
				User u = Req(p);
				return O("code", 200, "msg", "ok", "time", Time(DateTime.Now), "data", O("length", u.Signs.Count, "extra_total", 0, "lianxu", Streak(u)));
			};
			api["/api/user/show_score"] = p => Ok(Req(p).ScoreLog.AsEnumerable().Reverse().Skip((Math.Max(p.I("page"), 1) - 1) * 10).Take(10));
			api["/api/user/score"] = p => Ok(new JsonNode[] { O("score", Req(p).Score) });

			// Payment: every order answers unpaid; only MarkPaid (a test) pays one.
			api["/api/pay"] = p =>
			{
				User u = Req(p);
				JsonObject x = Find(p.I("id")) ?? throw new Fail(0, "作品不存在");
				return NewOrder(u, "product", Int(x["id"]), Str(x["name"]), Dbl(x["load_price"]), p);
			};
			api["/api/vippay"] = p =>
			{
				User u = Req(p);
				JsonObject plan = Plan(p.I("id"));
				double price = Dbl(plan["money"]);
				JsonNode c = Find(Arr("coupons"), p.I("coupon_id"));
				bool useCoupon = c != null && u.Coupons.TryGetValue(p.I("coupon_id"), out bool used) && !used && Dbl(c["use_money"]) <= price;
				return NewOrder(u, "vip", Int(plan["id"]), Str(plan["name"]), price - (useCoupon ? Dbl(c["money"]) : 0), p, useCoupon ? p.I("coupon_id") : 0);
			};
			api["/api/currencypay"] = p =>
			{
				User u = Req(p);
				JsonObject c = Find(Arr("currency"), p.I("id")) ?? throw new Fail(0, "充值项不存在");
				return NewOrder(u, "currency", p.I("id"), "充值", Dbl(c["money"]), p);
			};
			api["/api/pay/back"] = p =>
			{
				Order o = orders.FirstOrDefault(x => x.Sn == p["order_sn"]) ?? throw new Fail(0, "订单不存在");
				return o.Paid ? Ok(null, "支付成功") : throw new Fail(0, "未支付");
			};
			api["/api/qrcodr_vip_pay"] = p =>
			{
				Req(p);
				return Ok(Arr("vip_plans").Where(x => p["type"] == "" || Str(x["type"]) == p["type"]).Select(x => (JsonNode)Plan(Int(x["id"]))));
			};
			api["/api/user/order_log"] = p =>
			{
				User u = Req(p);
				return Ok(orders.Where(o => o.UserId == u.Id).Reverse<Order>().Skip((Math.Max(p.I("page"), 1) - 1) * 10).Take(10).Select(o => (JsonNode)O("id", orders.IndexOf(o) + 1, "user_id", u.Id,
					"out_trade_no", o.Sn, "trade_no", o.Paid ? o.Sn : "", "method", o.Method, "notify_time", "", "total_amount", o.Amount.ToString("0.00", Inv), "status", o.Paid ? 1 : 0,
					"create_time", Time(o.Time), "update_time", Time(o.Time), "remark", o.Kind, "openid", "", "order_sn", o.Sn, "prodect_id", o.Kind == "product" ? o.RefId : 0,
					"usertime_id", o.Kind == "vip" ? o.RefId : 0, "name", o.Name)));
			};
			api["/api/user/currency_list"] = p =>
			{
				User u = Req(p);
				return Ok(O("userCurrency", u.Currency.ToString("0.##", Inv), "currencyList", Arr("currency").Select(x => (JsonNode)Typed((JsonObject)x.DeepClone(),
					new[] { "money", "handsel_money" }, new[] { "id", "weigh" }))));
			};

			// Coupons
			api["/api/coupon/list"] = p => Ok(Arr("coupons").Where(c => p["type"] == "" || Int(c["type"]) == p.I("type")).Select(c => (JsonNode)Coupon(c, null)));
			api["/api/coupon/get"] = p =>
			{
				User u = Req(p);
				JsonNode c = Find(Arr("coupons"), p.I("coupon_id")) ?? throw new Fail(0, "优惠券不存在");
				if (u.Coupons.ContainsKey(Int(c["id"]))) throw new Fail(0, "已经领取过了");
				u.Coupons[Int(c["id"])] = false;
				return Ok(null, "领取成功");
			};
			api["/api/coupon/own"] = p =>
			{
				User u = Req(p);
				return Ok(Arr("coupons").Where(c => u.Coupons.ContainsKey(Int(c["id"])) && (p["type"] == "" || Int(c["type"]) == p.I("type"))).Select(c => (JsonNode)Coupon(c, u)));
			};

			api["/api/feedback"] = p =>
			{
				User u = Req(p);
				if (p["content"].Trim() == "") throw new Fail(0, "反馈内容不能为空");
				feedback.Add((u.Id, p["content"]));
				Console.WriteLine($"[backend] feedback from user {u.Id}: {p["content"]}");
				return Ok(null, "感谢您的反馈");
			};
		}
	}
}
