// Stand-in for the game's server: guests and their points, missions, withdrawals, ranking, WeChat binding, invite codes and the remote config (/v1/kv); users kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace CreditServer
{
    /// <summary>
    /// A user: points in hundredths, and per mission or withdraw option its uses.
    /// </summary>
    class User
    {
        public string id;
        public string nickname;
        public string wxNickname = "";
        public string wechatId = "";
        public string inviteCode;
        public long coin;
        public string signDay = "";
        /// <summary>
        /// The id of the user whose invite code this user bound; empty until then.
        /// </summary>
        public string inviter = "";
        public Dictionary<string, Uses> uses = new Dictionary<string, Uses>();
    }

    class Uses
    {
        public string day = "";
        public int today;
        public int total;
    }

    /// <summary>
    /// Answers POST requests with a JSON body naming the user ("userId") with
    /// {"code":0,"msg":..,"coin":points,...}, or code 1 and the reason; GET /v1/kv/{app}/{channel}/{key}
    /// with the value from values.json. One request at a time; one line printed per request. The users are read from
    /// the file named by the second argument (if any) at the start, and written to it after each request that changes one.
    /// </summary>
    static class Program
    {
        static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, IncludeFields = true };
        static readonly Random s_Random = new Random();
        static Dictionary<string, User> s_Users = new Dictionary<string, User>();
        static JsonNode s_Values;
        static string s_UsersFile;
        static string s_SavedUsers;

        static string Today
        {
            get { return DateTime.Now.ToString("yyyyMMdd"); }
        }

        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "5080";
            s_Values = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "values.json")));
            s_UsersFile = args.Length > 1 ? args[1] : null;
            if (s_UsersFile != null && File.Exists(s_UsersFile))
            {
                s_SavedUsers = File.ReadAllText(s_UsersFile);
                s_Users = JsonSerializer.Deserialize<Dictionary<string, User>>(s_SavedUsers, s_Json);
            }
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("CreditServer on http://127.0.0.1:" + port + "/");
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                int status;
                string answer;
                try
                {
                    var fields = body.Length > 0 ? JsonNode.Parse(body).AsObject() : new JsonObject();
                    answer = Handle(request.HttpMethod, request.Url.AbsolutePath, fields, out status);
                }
                catch (Exception)
                {
                    status = 400;
                    answer = Fail("参数错误");
                }
                SaveUsers();
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                try
                {
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException)
                {
                    // The client went away; only this answer is lost.
                    answer += " (not delivered: " + e.Message + ")";
                }
                Console.WriteLine("{0:HH:mm:ss} {1} {2} {3} -> {4} {5}", DateTime.Now, request.HttpMethod, request.Url.AbsolutePath, body, status, answer);
            }
        }

        /// <summary>
        /// Writes the users to the file when they differ from what it holds.
        /// </summary>
        static void SaveUsers()
        {
            string users = JsonSerializer.Serialize(s_Users, s_Json);
            if (s_UsersFile != null && users != s_SavedUsers)
            {
                File.WriteAllText(s_UsersFile, users);
                s_SavedUsers = users;
            }
        }

        static string Handle(string method, string path, JsonObject fields, out int status)
        {
            status = 200;
            if (method == "GET" && path.StartsWith("/v1/kv/"))
            {
                string[] parts = path.Substring(7).Split('/');
                JsonNode value = parts.Length == 3 && parts[0] == (string)s_Values["app"] ? s_Values["kv"][parts[1]]?[parts[2]] : null;
                status = value == null ? 404 : 200;
                return value == null ? "" : value.ToJsonString(s_Json);
            }
            string userId = (string)fields["userId"];
            if (method != "POST" || (path != "/app_login/api/v1/register" && string.IsNullOrEmpty(userId)))
            {
                status = 404;
                return "";
            }
            switch (path)
            {
                case "/app_login/api/v1/register":
                    return Ok(NewUser(null, (string)fields["wechatId"]), null);
                case "/app_login/api/v1/user_info":
                    return Ok(GetUser(userId), null);
                case "/app_login/api/v1/bind":
                    return Bind(GetUser(userId), (string)fields["code"]);
                case "/mission/api/v1/get_info":
                    return MissionInfo(GetUser(userId));
                case "/mission/api/v1/submit":
                    return Submit(GetUser(userId), (string)fields["missionId"], (long)fields["amount"]);
                case "/withdraw/api/v1/get_info":
                    return Ok(GetUser(userId), new JsonObject { ["options"] = s_Values["withdraw"].DeepClone() });
                case "/withdraw/api/v1/request_wxpay_withdraw":
                    return Withdraw(GetUser(userId), (string)fields["missionId"]);
                case "/invitation/api/v1/bind_invitation_code":
                    return BindInvite(GetUser(userId), (string)fields["inviteCode"]);
                case "/app_login/api/v1/user_ranking":
                    return Ranking(GetUser(userId), (int)fields["count"], (bool)fields["withSelf"], (string)fields["rankBy"]);
            }
            status = 404;
            return "";
        }

        /// <summary>
        /// A user id it does not know (its users file was deleted) becomes a new guest with that id.
        /// </summary>
        static User GetUser(string id)
        {
            User user;
            return s_Users.TryGetValue(id, out user) ? user : NewUser(id, null);
        }

        static User NewUser(string id, string wechatId)
        {
            while (id == null || s_Users.ContainsKey(id))
            {
                id = s_Random.Next(10000000, 100000000).ToString();
            }
            const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            string code = new string(Enumerable.Range(0, 6).Select(i => letters[s_Random.Next(letters.Length)]).ToArray());
            var user = new User { id = id, nickname = "游客" + id, inviteCode = code, wechatId = wechatId ?? "" };
            s_Users[id] = user;
            return user;
        }

        static string Bind(User user, string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return Fail("参数错误");
            }
            user.wechatId = "openid_" + code;
            user.wxNickname = "微信用户" + user.id.Substring(user.id.Length - 4);
            return Ok(user, null);
        }

        /// <summary>
        /// Binds the user, once, to the user who holds the invite code and pays the remote config's invitation bonus.
        /// </summary>
        static string BindInvite(User user, string code)
        {
            var inviter = s_Users.Values.FirstOrDefault(u => u.inviteCode == code);
            if (inviter == null)
            {
                return Fail("邀请码不存在");
            }
            if (inviter == user)
            {
                return Fail("不能填写自己的邀请码");
            }
            if (user.inviter != "")
            {
                return Fail("已经填写过邀请码啦");
            }
            long bonus = (long)s_Values["kv"]["all"]["invitation"]["bonus"];
            user.inviter = inviter.id;
            user.coin += bonus;
            return Ok(user, new JsonObject { ["msg"] = "绑定成功,获得新人红包", ["amount"] = bonus });
        }

        static string MissionInfo(User user)
        {
            var missions = new JsonArray();
            foreach (var pair in user.uses.Where(p => p.Value.total > 0))
            {
                missions.Add(new JsonObject { ["missionId"] = pair.Key, ["today"] = UsesOf(user, pair.Key).today, ["total"] = pair.Value.total });
            }
            return Ok(user, new JsonObject { ["missions"] = missions });
        }

        /// <summary>
        /// Adds amount, or when 0 the mission's own amount from values.json ("id_n" is mission "id");
        /// "daily" missions count once a day, "global" ones once, sign-ins once a day in all.
        /// </summary>
        static string Submit(User user, string missionId, long amount)
        {
            var missions = s_Values["missions"];
            string key = missionId;
            if (missions[key] == null && key.Contains('_') && int.TryParse(key.Substring(key.LastIndexOf('_') + 1), out _))
            {
                key = key.Substring(0, key.LastIndexOf('_'));
            }
            var mission = missions[key];
            Uses uses = UsesOf(user, key);
            string type = mission == null ? "" : (string)mission["type"];
            bool sign = missionId.StartsWith("sign_");
            if (amount < 0)
            {
                return Fail("参数错误");
            }
            if (sign && user.signDay == Today)
            {
                return Fail("今天已经签过到啦,请勿重复签到");
            }
            if ((type == "daily" && uses.today > 0) || (type == "global" && uses.total > 0))
            {
                return Fail(type == "daily" ? "当前奖励超出每日领取次数上限" : "这个任务奖励已经领取过啦");
            }
            if (amount == 0 && mission != null)
            {
                amount = (long)mission["amount"];
            }
            uses.today++;
            uses.total++;
            user.signDay = sign ? Today : user.signDay;
            user.coin += amount;
            return Ok(user, new JsonObject { ["amount"] = amount });
        }

        /// <summary>
        /// Pays an option of values.json "withdraw" to the bound WeChat account, at most its times a day.
        /// </summary>
        static string Withdraw(User user, string missionId)
        {
            var option = s_Values["withdraw"].AsArray().FirstOrDefault(o => (string)o["missionId"] == missionId);
            if (option == null)
            {
                return Fail("参数错误");
            }
            long amount = (long)option["amount"];
            Uses uses = UsesOf(user, missionId);
            if (user.wechatId == "")
            {
                return Fail("请先绑定微信");
            }
            if (uses.today >= (int)option["times"])
            {
                return Fail("今日提现次数已用完");
            }
            if (user.coin < amount)
            {
                return Fail("余额不足");
            }
            uses.today++;
            uses.total++;
            user.coin -= amount;
            return Ok(user, new JsonObject { ["amount"] = amount });
        }

        static string Ranking(User user, int count, bool withSelf, string rankBy)
        {
            if (rankBy != "coin")
            {
                return Fail("参数错误");
            }
            var sorted = s_Users.Values.OrderByDescending(u => u.coin).ToList();
            var rows = new JsonArray();
            foreach (var u in sorted.Take(count))
            {
                rows.Add(new JsonObject { ["id"] = u.id, ["name"] = u.wxNickname != "" ? u.wxNickname : u.nickname, ["coin"] = u.coin });
            }
            return Ok(user, new JsonObject { ["data"] = rows, ["selfRank"] = withSelf ? sorted.IndexOf(user) + 1 : 0 });
        }

        static Uses UsesOf(User user, string key)
        {
            Uses uses;
            if (!user.uses.TryGetValue(key, out uses))
            {
                uses = user.uses[key] = new Uses();
            }
            if (uses.day != Today)
            {
                uses.day = Today;
                uses.today = 0;
            }
            return uses;
        }

        /// <summary>
        /// Success: the user's fields and points, then the extra fields.
        /// </summary>
        static string Ok(User user, JsonObject extra)
        {
            var answer = new JsonObject
            {
                ["code"] = 0,
                ["msg"] = "操作成功",
                ["coin"] = user.coin,
                ["userId"] = user.id,
                ["nickname"] = user.nickname,
                ["wxNickname"] = user.wxNickname,
                ["headImgUrl"] = "",
                ["wechatId"] = user.wechatId,
                ["inviteCode"] = user.inviteCode,
            };
            foreach (var pair in extra ?? new JsonObject())
            {
                answer[pair.Key] = pair.Value?.DeepClone();
            }
            return answer.ToJsonString(s_Json);
        }

        static string Fail(string msg)
        {
            return new JsonObject { ["code"] = 1, ["msg"] = msg }.ToJsonString(s_Json);
        }
    }
}
