// Stand-in for the game's HTTP server: a console program on 127.0.0.1 that keeps one player account
// in memory (account, token, balance, props, tasks with progress, withdrawals, config) and answers
// every route of the game's API with the code/data JSON its client reads.
// Request bodies arrive RSA-encrypted with the real server's public key, which this stand-in cannot
// read; it answers from the path, the bearer token and its own state. A figure that only a body
// carries is taken as one unit, the next in line: a balance change is +1 (10000 units), a prop
// add/cost is one of the first prop, a power or vitality update is +1, a score update is one right
// answer (progress +1 on every task), a withdrawal is for the lowest tier not yet withdrawn at that
// tier's amount, and a task query asks for the daily tasks of the config.
// Options: --port N (default 17800), --version N (the version it reports, default 100 = "1.0.0").
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

int port = 17800, version = 100;
for (int i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    else if (args[i] == "--version") version = int.Parse(args[i + 1]);
    else { Console.Error.WriteLine("usage: GameServer [--port N] [--version N]"); return 2; }
}
var server = new Server($"http://127.0.0.1:{port}/", version);
var listener = new HttpListener();
listener.Prefixes.Add(server.Base);
listener.Start();
Console.WriteLine($"game server stand-in listening on {server.Base} (version {version})");
while (true) server.Handle(listener.GetContext());

record Reply(int Status, object Body);

class Row : Dictionary<string, object>
{
    public Row() { }
    public Row(IDictionary<string, object> d) : base(d) { }
}

class Server
{
    public readonly string Base;
    static readonly JsonSerializerOptions Opt = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static string J(object o) => JsonSerializer.Serialize(o, Opt);
    static string Now() => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    static object Ok(object data) => new Row { ["code"] = 200, ["msg"] = "success", ["data"] = data };
    static object Fail(string msg) => new Row { ["code"] = 500, ["msg"] = msg };

    // withdraw tiers: tier, amount (1/10000), right answers needed, grade needed, times per tier
    static readonly (int Tier, int Amount, int Level, int Grade, int Limit)[] Tiers =
        { (10, 3000, 0, 0, 1), (20, 100000, 10, 0, 1), (30, 300000, 30, 2, 1), (40, 500000, 60, 3, 1), (50, 1000000, 100, 5, 1) };
    // daily tasks (task page and daily withdraw window) and lucky-draw gears: id, title, target, reward
    static readonly (int Id, string Title, int Num, int Reward)[] DayTasks =
        { (2101, "答对5道题", 5, 3000), (2102, "答对10道题", 10, 5000), (2103, "答对20道题", 20, 8000) };
    static readonly (int Id, string Title, int Num, int Reward)[] Gears =
        { (3101, "抽奖1", 3, 0), (3102, "抽奖2", 10, 0), (3103, "抽奖3", 20, 0), (3104, "抽奖4", 35, 0), (3105, "抽奖5", 50, 0), (3106, "抽奖6", 80, 0) };
    static readonly (int Id, string Name)[] Props = { (101, "提示卡"), (102, "复活卡") };
    static readonly (int Id, string Name, int Amount)[] Prizes = { (1, "0.1智力", 1000), (2, "0.5智力", 5000), (3, "1智力", 10000) };
    const int Unit = 10000;
    static readonly string[] Open = { "versionInfo", "user/find", "user/register", "user/token", "device/match", "device/report" };
    static readonly byte[] HeadPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

    // state of the one player account
    bool registered, bound;
    string uid = "100001", uuid = Guid.NewGuid().ToString("N"), token = "", createTime = "", openId = "";
    int balance, earned, wins, power, vitality, adFinish, signDays;
    string signDate = "";
    readonly HashSet<int> taskGain = new(), gearGain = new(), battleGain = new();
    readonly Dictionary<int, int> propNum = Props.ToDictionary(p => p.Id, p => 0), propCost = Props.ToDictionary(p => p.Id, p => 0);
    readonly List<Row> withdrawals = new(), prizeLog = new();
    readonly string config;
    readonly Dictionary<string, Func<string[], object>> routes = new();

    public Server(string baseAddress, int version)
    {
        Base = baseAddress;
        string Table(Func<(int Tier, int Amount, int Level, int Grade, int Limit), int> f) =>
            J(Tiers.Where(t => f(t) > 0).ToDictionary(t => t.Tier.ToString(), f));
        string Defs((int Id, string Title, int Num, int Reward)[] rows) =>
            J(rows.Select(t => new Row { ["id"] = t.Id, ["title"] = t.Title, ["num"] = t.Num, ["reward"] = t.Reward }));
        config = J(new Dictionary<string, string>
        {
            ["user_withdraw_value"] = Table(t => t.Amount),
            ["withdraw_level"] = Table(t => t.Level),
            ["withdraw_grade"] = Table(t => t.Grade),
            ["user_withdraw_limit"] = Table(t => t.Limit),
            ["task"] = Defs(DayTasks),
            ["task_withdraw"] = Defs(Gears),
        });

        // login and account
        routes["versionInfo"] = a => Ok(new Row
        {
            ["version"] = version, ["forceState"] = false, ["subVersion"] = 0,
            ["downloadFile"] = Base + "download/game.apk", ["downloadUrl"] = Base + "download/game.apk"
        });
        routes["user/find"] = a => registered ? Account() : new Row { ["error_code"] = -1, ["msg"] = "用户不存在" };
        routes["user/register"] = a =>
        {
            if (!registered) { registered = true; createTime = Now(); token = Guid.NewGuid().ToString("N"); }
            return Account();
        };
        routes["user/token"] = a => registered
            ? new Row { ["access_token"] = token, ["token_type"] = "bearer", ["expires_in"] = 86400 }
            : new Reply(400, new Row { ["error"] = "invalid_grant", ["error_description"] = "用户不存在" });
        routes["user/auth"] = a => Ok(Account());
        routes["user/info"] = a =>
        {
            bound = true;
            openId = "wx" + uuid[..16];
            var r = Account();
            r["code"] = 200;
            r["headImgUrl"] = r["imgUrl"];
            return r;
        };
        routes["user/info/update"] = a => Ok(Account());
        routes["user/ping"] = a => Ok(Now());
        routes["game/info"] = a => Ok(GameInfo());
        routes["update/power"] = a => { power++; return Ok(GameInfo()); };
        routes["update/vitality"] = a => { vitality++; return Ok(GameInfo()); };
        routes["user/ecpm"] = routes["ecpm/dynamic/change"] = a => Ok(new Row { ["ecpm"] = "15,20", ["ecpmRate"] = 100 });
        routes["device/match"] = a => Ok(new Row { ["matchRate"] = 0 });
        routes["device/report"] = a => Ok(new Row { ["deviceId"] = uuid });
        routes["game/config"] = a => Ok(config);
        routes["game/config/time"] = a => Ok(Now());
        routes["music/audio"] = a => Ok(new Row { ["url"] = Base + "static/speech.mp3" });
        routes["shorturl"] = a => Ok(Base + "s/" + string.Join("/", a));

        // balance and withdrawals
        routes["userAccount/findAccount"] = a => Ok(AccountData(a.Length > 0 ? int.Parse(a[0]) : 5));
        routes["userAccount/changeAmount"] = a => { Credit(Unit); return Ok(AccountData(5)); };
        routes["userAccount/listSum"] = a => Ok(new Row { ["sum"] = 0, ["list"] = Array.Empty<object>() });
        routes["withdraw/list"] = a =>
        {
            var list = withdrawals.Select(w => new Row(w)).ToList();
            foreach (var w in withdrawals) w["payState"] = 1; // paid once the game has seen it pending
            return Ok(list);
        };
        routes["withdraw/withdrawDayList"] = a => Ok(withdrawals.Where(w => ((string)w["createTime"]).StartsWith(Now()[..10])));
        routes["findWithdraw"] = routes["withdrawAccount/findWithdraw"] = a =>
        {
            var (tier, error) = NextTier();
            return error != null ? Fail(error) : Ok(new Row { ["choose"] = tier.Tier, ["amount"] = tier.Amount });
        };
        routes["withdraw/create"] = routes["withdrawAccount/create"] = a =>
        {
            var (tier, error) = NextTier();
            if (error != null) return Fail(error);
            balance -= tier.Amount;
            var w = new Row
            {
                ["id"] = withdrawals.Count + 1, ["choose"] = tier.Tier, ["amount"] = tier.Amount,
                ["totalAmount"] = tier.Amount / (double)Unit, ["payState"] = 0, ["createTime"] = Now()
            };
            withdrawals.Add(w);
            return Ok(new Row(w));
        };

        // tasks, battles, prizes, profit tasks, signs
        routes["task/list"] = a => Ok(DayTasks.Select(t => new Row { ["taskId"] = t.Id, ["title"] = t.Title, ["num"] = t.Num, ["reward"] = t.Reward, ["typeid"] = 21 }));
        routes["task/detail"] = routes["task/checkFinishTask"] = routes["task/resetStatus"] = a => Ok(TaskRows());
        routes["task/gain"] = a => Gain(DayTasks, taskGain, int.Parse(a[0]) - 1);
        routes["task/unGainNum"] = a => Ok(DayTasks.Count(t => wins >= t.Num && !taskGain.Contains(t.Id)));
        routes["battle/scoreUpdate"] = a => { wins++; return Ok(Battle()); };
        routes["single/battleList"] = routes["battle/list"] = a => Ok(new[] { Battle() });
        routes["battle/total"] = a => Ok(new Row { ["total"] = wins });
        routes["battle/gain"] = routes["battle/gainProps"] = a => { battleGain.Add(int.Parse(a[0])); return Ok(Battle()); };
        routes["battle/reset"] = a => { battleGain.Remove(int.Parse(a[0])); return Ok(Battle()); };
        routes["prizeInfo/info"] = a => Ok(Prizes.Select(p => new Row { ["id"] = p.Id, ["name"] = p.Name, ["amount"] = p.Amount }));
        routes["prizeInfo/prizewinning"] = a =>
        {
            var p = Prizes[Random.Shared.Next(Prizes.Length)];
            var r = new Row { ["id"] = prizeLog.Count + 1, ["prizeId"] = p.Id, ["name"] = p.Name, ["amount"] = p.Amount, ["gain"] = 0, ["createTime"] = Now() };
            prizeLog.Add(r);
            return Ok(r);
        };
        routes["prizeInfo/list"] = a => Ok(prizeLog);
        routes["prizeInfo/gain"] = a =>
        {
            var r = prizeLog.FirstOrDefault(p => p["id"].Equals(int.Parse(a[0])));
            if (r == null || (int)r["gain"] == 1) return Fail("奖品不存在或已领取");
            r["gain"] = 1;
            Credit((int)r["amount"]);
            return Ok(r);
        };
        routes["profitTaskinfo/list"] = a => Ok(Gears.Select(t => new Row { ["id"] = t.Id, ["title"] = t.Title, ["num"] = t.Num }));
        routes["profitTaskinfo/detail"] = a => Ok(Rows(Gears, gearGain));
        routes["profitTaskinfo/gain"] = a => Gain(Gears, gearGain, Array.FindIndex(Gears, t => t.Id == int.Parse(a[0])));
        routes["profitTaskinfo/reset"] = a => { gearGain.Remove(int.Parse(a[^1])); return Ok(Rows(Gears, gearGain)); };
        routes["sign/list"] = a => Ok(new Row { ["days"] = signDays, ["signed"] = signDate == Now()[..10] });
        routes["sign/gain"] = a =>
        {
            if (signDate == Now()[..10]) return Fail("今天已签到");
            signDate = Now()[..10];
            signDays++;
            return Ok(new Row { ["days"] = signDays, ["signed"] = true });
        };
        routes["share/user/rank"] = a => Ok(new[] { new Row { ["uid"] = uid, ["fullName"] = Name, ["num"] = 0 } });
        routes["ad/list"] = a => Ok(new[] { (1, "激励视频"), (2, "插屏"), (3, "横幅") }
            .Where(t => a.Length == 0 || t.Item1.ToString() == a[0]).Select(t => new Row { ["type"] = t.Item1, ["name"] = t.Item2 }));
        routes["ad/finish"] = routes["ad/h5"] = a => Ok(new Row { ["finishNum"] = ++adFinish });

        // props
        routes["game/prop"] = a => Ok(Props.Select(p => new Row { ["propId"] = p.Id, ["name"] = p.Name }));
        routes["user/prop"] = routes["user/addList"] = routes["user/costList"] = a => Ok(Props.Select(p => Prop(p.Id)));
        routes["user/add"] = a => { propNum[Props[0].Id]++; return Ok(Prop(Props[0].Id)); };
        routes["user/cost"] = a =>
        {
            int id = Props[0].Id;
            if (propNum[id] == 0) return Fail("道具不足");
            propNum[id]--;
            propCost[id]++;
            return Ok(Prop(id));
        };
        routes["user/costPropInfo"] = a => Ok(new Row { ["propId"] = int.Parse(a[0]), ["costNum"] = propCost.GetValueOrDefault(int.Parse(a[0])) });
    }

    string Name => "游客" + uid;

    Row Account()
    {
        var r = new Row { ["uid"] = uid, ["uuid"] = uuid, ["fullName"] = Name, ["phone"] = "", ["createTime"] = createTime };
        if (bound) { r["openId"] = openId; r["imgUrl"] = Base + "static/head.png"; }
        return r;
    }

    Row GameInfo() => new()
    {
        ["income"] = earned, ["ecpmRate"] = 100, ["createTime"] = createTime, ["reward"] = power, ["vitality"] = vitality, ["ecpm"] = "15,20"
    };

    Row AccountData(int currencyId) => new() { ["currencyId"] = currencyId, ["amount"] = balance, ["totalAmount"] = earned };

    void Credit(int amount) { balance += amount; earned += amount; }

    Row Prop(int id) => new() { ["propId"] = id, ["num"] = propNum[id] };

    Row Battle() => new() { ["battleId"] = 1, ["level"] = 1, ["num"] = wins, ["point"] = wins, ["gain"] = battleGain.Contains(1) ? 1 : 0 };

    // detail rows: id = position + 1 (the detail id that a gain names), progress = right answers
    List<Row> Rows((int Id, string Title, int Num, int Reward)[] tasks, HashSet<int> gained) =>
        tasks.Select((t, i) => new Row
        {
            ["id"] = i + 1, ["taskId"] = t.Id, ["gain"] = gained.Contains(t.Id) ? 1 : 0, ["finish"] = wins >= t.Num ? 1 : 0,
            ["totalFinishNum"] = wins, ["finishNum"] = wins
        }).ToList();

    List<Row> TaskRows() => Rows(DayTasks, taskGain);

    object Gain((int Id, string Title, int Num, int Reward)[] tasks, HashSet<int> gained, int index)
    {
        if (index < 0 || index >= tasks.Length) return Fail("任务不存在");
        var t = tasks[index];
        if (wins < t.Num) return Fail("任务未完成");
        if (!gained.Add(t.Id)) return Fail("任务已领取");
        return Ok(Rows(tasks, gained)[index]);
    }

    ((int Tier, int Amount, int Level, int Grade, int Limit) tier, string error) NextTier()
    {
        if (!bound) return (default, "请先绑定微信");
        var open = Tiers.Where(t => !withdrawals.Any(w => (int)w["choose"] == t.Tier)).ToList();
        if (open.Count == 0) return (default, "已经全部提现");
        return open[0].Amount > balance ? (open[0], "余额不足") : (open[0], null);
    }

    public void Handle(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url!.AbsolutePath.Trim('/');
        int status = 200;
        byte[] body;
        string type = "application/json; charset=utf-8";
        if (ctx.Request.HttpMethod == "POST" && ctx.Request.Headers["Content-Length"] == null && !ctx.Request.HasEntityBody)
        {
            // HttpListener has already answered 411 Length Required
            Console.WriteLine($"{DateTime.Now:HH:mm:ss} POST /{path} -> 411 (no Content-Length)");
            return;
        }
        try
        {
            // The body is read to its end and dropped unread. The real server decrypts and uses
            // it, so no figure a request carries changes anything here.
            ctx.Request.InputStream.CopyTo(Stream.Null);
            if (path == "static/head.png") { body = HeadPng; type = "image/png"; }
            else if (path == "static/speech.mp3") { body = Mp3(); type = "audio/mpeg"; }
            else
            {
                object result = Route(path, ctx.Request.Headers["Authorization"]);
                if (result is Reply reply) { status = reply.Status; result = reply.Body; }
                body = Encoding.UTF8.GetBytes(J(result));
            }
        }
        catch (Exception e)
        {
            status = 500;
            body = Encoding.UTF8.GetBytes(J(Fail(e.Message)));
        }
        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {ctx.Request.HttpMethod} /{path} -> {status}");
        try
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body);
            ctx.Response.Close();
        }
        catch (Exception e) { Console.WriteLine($"  answer not sent: {e.Message}"); }
    }

    // the longest route that the path starts with; the segments after it are its arguments
    object Route(string path, string auth)
    {
        var parts = path.Split('/');
        for (int n = parts.Length; n > 0; n--)
        {
            string key = string.Join("/", parts[..n]);
            if (!routes.TryGetValue(key, out var handler)) continue;
            if (!Open.Contains(key) && (!registered || auth != "Bearer " + token))
                return new Reply(401, new Row { ["code"] = 401, ["msg"] = "unauthorized" });
            return handler(parts[n..]);
        }
        return new Reply(404, new Row { ["code"] = 404, ["msg"] = "no such route" });
    }

    // about half a second of silence: 20 MPEG-1 Layer III frames (128 kbit/s, 44.1 kHz, 417 bytes each)
    static byte[] Mp3()
    {
        var data = new byte[20 * 417];
        for (int i = 0; i < data.Length; i += 417) { data[i] = 0xFF; data[i + 1] = 0xFB; data[i + 2] = 0x90; data[i + 3] = 0xC4; }
        return data;
    }
}
