/*
 * Exercises the web program end to end through one shared in-process host: routes are called with
 * its test client and their JSON replies parsed, hubs are reached by SignalR clients over long
 * polling, and services are resolved straight from its container. Agent answers come from
 * StandInAgents, whose static user table and per-function handlers the tests change, restoring
 * handlers afterwards. Hub tests pair a TaskCompletionSource with Within, which repeats a change
 * until the push lands. One test builds its own host because the first push handler registered
 * wins.
 */
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using Acp.Stubs.Agents;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using MetaHypervisor.Core;
using MetaHypervisor.Services;
using MetaHypervisor.SignalR.Hub;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Hypervisor.Tests;

/// <summary>
/// The routes, hubs, fallback, error replies and start-up of the program, over the in-process stand-in agents.
/// </summary>
public class WebTests
{
    /// <summary>
    /// A single static instance serves every test but the SubEvent one, so state a test sets, such
    /// as the ping flag, user table or card settings, stays in the host for the others.
    /// </summary>
    private static readonly WebHost Host = WebHost.Instance;

    /// <summary>
    /// Each call takes a fresh client; a non-success status throws before any parsing, so error
    /// replies that still come back with success status are read as ordinary JSON.
    /// </summary>
    private static async Task<JsonElement> Get(string route)
    {
        var response = await Host.CreateClient().GetAsync(route);
        response.EnsureSuccessStatusCode();
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    /// <summary>
    /// Routes that take their input from the query string are called with body left null.
    /// </summary>
    private static async Task<JsonElement> Post(string route, object? body = null)
    {
        var response = await Host.CreateClient().PostAsJsonAsync(route, body);
        response.EnsureSuccessStatusCode();
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
    }

    [Fact]
    public async Task SystemAndHardwareRoutesReportTheMachine()
    {
        var system = await Get("/v1/GetSystemInfo");
        // The data array is read by position, so these checks hold only while the route keeps that
        // entry order.
        Assert.NotEmpty(system.GetProperty("data")[0].GetProperty("value").GetProperty("item1").EnumerateArray());
        Assert.Equal(Environment.MachineName, system.GetProperty("data")[1].GetProperty("value").GetProperty("hostName").GetString());

        var hardware = await Get("/v1/GetHardwareInfo");
        var cpu = hardware.GetProperty("data")[1].GetProperty("value");
        Assert.Equal(Environment.ProcessorCount, cpu.GetProperty("cpu").GetProperty("count").GetInt32());
        // One core entry per logical processor is expected, the same count as cpu.count.
        Assert.Equal(Environment.ProcessorCount, cpu.GetProperty("core").GetArrayLength());
        var setting = hardware.GetProperty("data")[2].GetProperty("value").GetProperty("setting");
        Assert.InRange(setting.GetProperty("value").GetInt32(), setting.GetProperty("min").GetInt32(), setting.GetProperty("max").GetInt32());

        // GetArrayLength throws unless the reply is a JSON array, so this also checks the reply's
        // shape.
        Assert.NotEqual(0, (await Get("/v1/GetMachinePcieDeviceAsync")).GetArrayLength());
        Assert.Equal(JsonValueKind.Number, (await Get("/v1/VirtualMachineType")).ValueKind);
        Assert.Equal(Environment.MachineName, (await Get("/v1/AOIGetSystemInfo")).GetProperty("hostName").GetString());
    }

    [Fact]
    public async Task NetworkRoutesSetAndReadACard()
    {
        // Takes the key of the second data entry; a reply with fewer than two entries throws here.
        var key = (await Get("/v1/GetNetworkInfo")).GetProperty("data")[1].GetProperty("network").GetProperty("key").GetString();

        Assert.True((await Post($"/v1/SetNetworkInfo?key={key}&gateway=10.9.8.1&ip=10.9.8.7&mask=255.255.255.0&dns=10.9.8.2&port=1")).GetBoolean());
        // Finds the card by key instead of position; entries without a network property are
        // skipped, and First throws if no card has the key.
        var card = (await Get("/v1/GetNetworkInfo")).GetProperty("data").EnumerateArray()
            .First(c => c.TryGetProperty("network", out var n) && n.GetProperty("key").GetString() == key);
        // Checked against the raw text, so it passes whether ip is a plain string or a structure
        // holding it.
        Assert.Contains("10.9.8.7", card.GetProperty("ip").GetRawText());
        Assert.Equal("10.9.8.1", card.GetProperty("gateway").GetString());

        // Binds the last processor, ProcessorCount - 1, e.g. 7 on an eight-processor machine, the
        // highest zero-based index.
        Assert.True((await Post($"/v1/SetEtherCAT?key={key}&bindCpu={Environment.ProcessorCount - 1}")).GetBoolean());
        Assert.True((await Post($"/v1/SetDHCP?key={key}")).GetBoolean());
    }

    [Fact]
    public async Task SetRealMemoryRefusesASizeOutsideTheLimits()
    {
        // A refused size still comes back with success status and a false body, so only the value
        // is checked.
        Assert.False((await Post("/v1/SetRealMemory?size=-1")).GetBoolean());
    }

    [Fact]
    public async Task AoiRoutesAnswerFromTheAgent()
    {
        // Replaces the static user table; only the password "1" for that name passes, as the next
        // two lines show.
        StandInAgents.Users = new Dictionary<string, string> { ["melmenex"] = "1" };
        Assert.True((await Get("/v1/AOICheckUserPassword?name=melmenex&pwd=1")).GetBoolean());
        Assert.False((await Get("/v1/AOICheckUserPassword?name=melmenex&pwd=2")).GetBoolean());
        Assert.NotEqual(0, (await Get("/v1/AOIGetAOIFunctoinList")).GetArrayLength());
        Assert.True((await Get("/v1/AOIStartSystemService")).GetBoolean());
        Assert.True((await Get("/v1/Desktop")).TryGetProperty("desktopCtrl", out _));
        Assert.True((await Get("/v1/AOIGetSystemDesktopStatus")).TryGetProperty("enable", out _));

        // The NTP server set here is read back as server by AOIGetSystemTime.
        Assert.True((await Get("/v1/AOISystemNTP?timeZone=AsiaShanghai&ntpServer=ntp.test")).GetProperty("result").GetBoolean());
        var time = await Get("/v1/AOIGetSystemTime");
        Assert.Equal("ntp.test", time.GetProperty("server").GetString());

        var test404 = await Get("/v1/Test404");
        Assert.True(test404.GetProperty("check").GetBoolean());
    }

    [Fact]
    public async Task PingRoutesSetAndReadTheState()
    {
        // Sets the flag false, then true, so the test ends with pinging on for any test after it.
        var enable = await Post("/api/v1/Ping/Enable", new { Status = false });
        Assert.True(enable.GetProperty("data").GetProperty("success").GetBoolean());
        Assert.False((await Get("/api/v1/Ping/Status")).GetProperty("data").GetBoolean());
        await Post("/api/v1/Ping/Enable", new { Status = true });
        Assert.True((await Get("/api/v1/Ping/Status")).GetProperty("data").GetBoolean());
    }

    [Fact]
    public async Task UnknownPathServesIndexAndHangfireDashboardOpensOnlyToThisMachine()
    {
        var client = Host.CreateClient();
        // An unknown path falls back to the index page, served with status 200.
        var page = await client.GetAsync("/some/page");
        Assert.Equal(200, (int)page.StatusCode);
        Assert.Contains("<html", await page.Content.ReadAsStringAsync());

        // The test client's requests carry no remote address, as from no known machine.
        Assert.Equal(401, (int)(await client.GetAsync("/hangfire")).StatusCode);
        // SendAsync builds the request context directly, which lets the remote address be set to
        // loopback; with it the dashboard answers 200.
        var dashboard = await Host.Server.SendAsync(c =>
        {
            c.Request.Path = "/hangfire";
            c.Connection.RemoteIpAddress = System.Net.IPAddress.Loopback;
        });
        Assert.Equal(200, dashboard.Response.StatusCode);
        Assert.Contains("Hangfire", await new StreamReader(dashboard.Response.Body).ReadToEndAsync());
    }

    [Fact]
    public async Task StartUpMigratesAndSeeds()
    {
        // Reading Services starts the host, which runs the start-up migration and seeding.
        _ = Host.Services;
        using var scope = Host.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<IHypervisorDbContext>();
        // Seeding may end after start-up, so this polls up to 50 times at 100 ms, about 5 seconds,
        // until two configs exist; the ids must then be exactly 2 and 3.
        for (var i = 0; i < 50 && await db.MesPushConfigs.CountAsync() < 2; i++) await Task.Delay(100);
        Assert.Equal(new[] { 2, 3 }, await db.MesPushConfigs.Select(s => s.Id).OrderBy(s => s).ToArrayAsync());
        // The interface is cast to DbContext to reach Database.
        Assert.Empty(await ((DbContext)db).Database.GetPendingMigrationsAsync());
    }

    [Fact]
    public async Task AgentFaultsComeBackAsCodeMinusOne()
    {
        var agent = StandInAgents.Aoi;
        try
        {
            // A throwing handler yields code -1 and the message at the top level of the reply.
            agent.On(AoiIdGroups.FunctionCollention.SystemService, AoiOffset.SystemServiceOffset.StartSystemService, _ => throw new InvalidOperationException());
            var failed = await Get("/v1/AOIStartSystemService");
            Assert.Equal(-1, failed.GetProperty("code").GetInt32());
            Assert.Equal("ACP接口请求错误", failed.GetProperty("message").GetString());

            // A not-implemented answer yields a different shape, with code and message nested
            // under data.
            agent.On(AoiIdGroups.FunctionCollention.SystemService, AoiOffset.SystemServiceOffset.StartSystemService, _ => StandInAgent.NotImplemented);
            var missing = await Get("/v1/AOIStartSystemService");
            Assert.Equal(-1, missing.GetProperty("data").GetProperty("code").GetInt32());
            Assert.Equal("ACP接口功能未实现", missing.GetProperty("data").GetProperty("message").GetString());
        }
        finally
        {
            // Runs every method on the agent marked with HandlersAttribute, public or not, with no
            // arguments, so the handler replaced above does not stay in place for later tests.
            foreach (var m in agent.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                         .Where(m => m.GetCustomAttribute<HandlersAttribute>() != null))
                m.Invoke(agent, null);
        }
    }

    [Fact]
    public async Task BusinessAndOtherErrorsComeBackAsCodeMinusOne()
    {
        // The exception handler is called directly, without a route, to get the reply for any
        // exception type.
        var handler = Host.Services.GetRequiredService<IExceptionHandler>();
        async Task<JsonElement> Reply(Exception ex)
        {
            // The default context has no usable response stream, so a MemoryStream is fitted and
            // rewound to 0 before parsing, else the parser would start past the written JSON.
            var context = new DefaultHttpContext { RequestServices = Host.Services };
            context.Response.Body = new MemoryStream();
            Assert.True(await handler.TryHandleAsync(context, ex, default));
            context.Response.Body.Position = 0;
            return JsonDocument.Parse(context.Response.Body).RootElement;
        }

        // A BusinessExctption keeps its own message under data; other exceptions get a fixed
        // message at the top level, so "boom" never reaches the reply.
        var business = await Reply(new BusinessExctption("网卡设备不存在"));
        Assert.Equal(-1, business.GetProperty("data").GetProperty("code").GetInt32());
        Assert.Equal("网卡设备不存在", business.GetProperty("data").GetProperty("message").GetString());

        var other = await Reply(new InvalidOperationException("boom"));
        Assert.Equal(-1, other.GetProperty("code").GetInt32());
        Assert.Equal("系统内部错误", other.GetProperty("message").GetString());
    }

    [Fact]
    public async Task SubEventPrintsTheNextCardChange()
    {
        // Its own host: the first handler registered for a push wins, and the network hub registers one too.
        await using var host = new WebHost();
        var client = host.CreateClient();
        var output = new StringWriter();
        var console = Console.Out;
        // Pushes may print from other threads, so the capture writer is synchronized.
        Console.SetOut(TextWriter.Synchronized(output));
        try
        {
            (await client.GetAsync("/v1/SubEvent")).EnsureSuccessStatusCode();
            var key = JsonDocument.Parse(await client.GetStringAsync("/v1/GetNetworkInfo")).RootElement
                .GetProperty("data")[1].GetProperty("network").GetProperty("key").GetString();
            (await client.PostAsync($"/v1/SetDHCP?key={key}", null)).EnsureSuccessStatusCode();
            // Polls up to 50 times at 100 ms for the printed change.
            for (var i = 0; i < 50 && !output.ToString().Contains("ChangeState"); i++) await Task.Delay(100);
        }
        finally
        {
            // Restores the console before asserting, so a failed assertion never leaves output
            // redirected.
            Console.SetOut(console);
        }

        Assert.Contains("ChangeState", output.ToString());
    }

    /// <summary>
    /// The handler factory routes the connection through the in-memory server; long polling needs
    /// only plain HTTP requests.
    /// </summary>
    private static HubConnection Connect(string hub) => new HubConnectionBuilder()
        .WithUrl(new Uri(Host.Server.BaseAddress, hub), o =>
        {
            o.HttpMessageHandlerFactory = _ => Host.Server.CreateHandler();
            o.Transports = HttpTransportType.LongPolling;
        })
        .Build();

    /// <summary>
    /// Makes the change until its push arrives: the hub registers its handler in OnConnectedAsync, which may end
    /// after the client's start has returned.
    /// </summary>
    private static async Task<T> Within<T>(TaskCompletionSource<T> received, Func<Task> change)
    {
        // Up to 20 rounds, each waiting at most 500 ms, so about 10 seconds of changes; the final
        // wait then throws TimeoutException after 5 more seconds.
        for (var i = 0; i < 20 && !received.Task.IsCompleted; i++)
        {
            await change();
            await Task.WhenAny(received.Task, Task.Delay(500));
        }
        return await received.Task.WaitAsync(TimeSpan.FromSeconds(5));
    }

    [Fact]
    public async Task NetworkHubPushesACardChange()
    {
        await using var connection = Connect("/hubs/networkMonitor");
        var received = new TaskCompletionSource<JsonElement>();
        // TrySetResult because repeated changes may push more than once; only the first value
        // counts.
        connection.On<JsonElement>("NetworkCardStateChanged", s => received.TrySetResult(s));
        await connection.StartAsync();

        var key = (await Get("/v1/GetNetworkInfo")).GetProperty("data")[1].GetProperty("network").GetProperty("key").GetString();
        Assert.True((await Within(received, () => Post($"/v1/SetDHCP?key={key}"))).TryGetProperty("changeState", out _));
    }

    [Fact]
    public async Task DesktopHubPushesAStatusChange()
    {
        await using var connection = Connect("/hubs/desktopMonitor");
        var received = new TaskCompletionSource<JsonElement>();
        connection.On<JsonElement>("DesktopStatusChanged", s => received.TrySetResult(s));
        await connection.StartAsync();

        using var scope = Host.Services.CreateScope();
        var desktop = scope.ServiceProvider.GetRequiredService<IDesktopService>();
        var restart = new DesktopInput { Enable = true, Status = DesktopCtrl.DesktopRestart };

        Assert.True((await Within(received, () => desktop.SetSystemDesktop(restart))).TryGetProperty("status", out _));
        // Exactly one connection is expected on the desktop hub, the one opened by this test.
        Assert.Equal(1, Host.Services.GetRequiredService<SignalRConnectionPool>().GetHubConnectionCount(nameof(DesktopMonitorHub)));
    }

    [Fact]
    public async Task FileChunkHubPushesTheUploadStatus()
    {
        await using var connection = Connect("/hubs/fileChunkStatus");
        var received = new TaskCompletionSource<JsonElement>();
        connection.On<JsonElement>("FileChunkUploadStatusChanged", s => received.TrySetResult(s));
        await connection.StartAsync();

        // A fresh temporary folder per run keeps the target path from colliding with an earlier
        // upload.
        var folder = Directory.CreateTempSubdirectory().FullName;
        var data = "hello"u8.ToArray();
        // The lowercase hex MD5 of the five bytes serves as both file and chunk checksum, since
        // the single chunk, id 0 of 1, is the whole file and Size equals ChunkSize.
        var md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(data)).ToLowerInvariant();
        using var scope = Host.Services.CreateScope();
        var fs = scope.ServiceProvider.GetRequiredService<IFsService>();
        var upload = new FsUploadReq
        {
            FilePath = Path.Combine(folder, "a.txt"),
            UserName = "root",
            Size = (ulong)data.Length,
            Md5Checksum = md5,
            FileChunk = new FsChunk { FileName = "a.txt", ChunkId = 0, TotalChunks = 1, Data = data, Md5Checksum = md5, ChunkSize = (uint)data.Length },
        };

        // The pushed filePath is the bare name "a.txt", not the full path under the folder.
        Assert.Equal("a.txt", (await Within(received, () => fs.FileChunkUpload(upload))).GetProperty("filePath").GetString());
    }
}
