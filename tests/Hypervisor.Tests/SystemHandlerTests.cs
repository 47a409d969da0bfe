/*
 * Exercises the file, time, user, firewall and system handlers resolved from the shared web host.
 * xUnit creates a new instance per test, so each test gets its own temporary folder, which Dispose
 * removes. Put writes text files into that folder, and Chunk cuts a byte array into one upload
 * request, so the upload tests can send chunks in any order. Tests that change the agent's log
 * folder or the firewall state set it back in finally. The login tests first copy the configured
 * users into the agent.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Security.Cryptography;
using System.Text;
using Acp.Stubs.Agents;
using Hypervisor.Core.Enums;
using Hypervisor.Core.Models;
using Hypervisor.UserCases.Features.Fs;
using Hypervisor.UserCases.Features.OS;
using Hypervisor.UserCases.Features.Time;
using Hypervisor.UserCases.Features.User;
using Hypervisor.UserCases.Features.UWF;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using MetaHypervisor.Core;
using MetaHypervisor.Core.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Hypervisor.Tests;

/// <summary>
/// The file, time, user, firewall and system handlers, resolved from the program's container over the stand-in agents.
/// </summary>
public sealed class SystemHandlerTests : IDisposable
{
    /// <summary>
    /// Each test instance creates its own folder under the system temp directory.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("fs-handler").FullName;

    /// <summary>
    /// Deletes recursively, because tests create subfolders and files.
    /// </summary>
    public void Dispose() => Directory.Delete(_dir, true);

    private static Task<T> Fs<T>(Func<IFsHandler, Task<T>> action) => WebHost.Instance.With(action);

    private static Task<T> Time<T>(Func<ITimeHandle, Task<T>> action) => WebHost.Instance.With(action);

    private static Task<T> User<T>(Func<IUserHandler, Task<T>> action) => WebHost.Instance.With(action);

    private static Task<T> Ufw<T>(Func<IUFWHandler, Task<T>> action) => WebHost.Instance.With(action);

    /// <summary>
    /// Returns the full path so the handlers can be called with it.
    /// </summary>
    private string Put(string name, string text)
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>
    /// Lower-case hex MD5, the form the upload requests carry.
    /// </summary>
    private static string Md5(byte[] data) => Convert.ToHexStringLower(MD5.HashData(data));

    /// <summary>
    /// Takes chunk chunkId of size chunkSize from data, and the last one may be shorter. For 2.5
    /// chunks of data, TotalChunks is (len + size - 1) / size = 3. Offset is chunkId × chunkSize.
    /// Each chunk carries its own MD5, while md5 covers the whole file.
    /// </summary>
    private static FileChunkUploadRequest Chunk(string path, byte[] data, int chunkSize, int chunkId, string md5)
    {
        var part = data.Skip(chunkId * chunkSize).Take(chunkSize).ToArray();
        return new FileChunkUploadRequest
        {
            FilePath = path, UserName = "", Size = (ulong)data.Length, Md5Checksum = md5,
            FileChunk = new FsChunk
            {
                FileName = Path.GetFileName(path), ChunkId = chunkId, Data = part, TotalChunks = (data.Length + chunkSize - 1) / chunkSize,
                Md5Checksum = Md5(part), Offset = (ulong)(chunkId * chunkSize), ChunkSize = (uint)part.Length,
            },
        };
    }

    [Fact]
    public async Task LogTypesAndLogsAreReadFromTheLogFolder()
    {
        // Log types come from the enum without its Undefine member.
        var types = (await Fs(h => h.GetSystemTypes())).Data.Types;
        Assert.Contains("System", types);
        Assert.DoesNotContain("Undefine", types);
        // The log folder is switched to the temp folder and restored in finally, so other tests
        // see the original.
        var folder = StandInAgents.Aoi.FsLogFolder;
        StandInAgents.Aoi.FsLogFolder = _dir;
        try
        {
            var path = Put("syslog", "boot");
            Put("rte.log", "run");
            // Only syslog counts as a System log, not rte.log. Its Size is the 4 bytes of "boot".
            var log = Assert.Single((await Fs(h => h.GetSystemLogs("System"))).Data.Logs);
            Assert.Equal(("syslog", path, "System", 4UL), (log.Name, log.Path, log.Type, log.Size));
            Assert.Equal(File.GetLastWriteTime(path).ToString("yyyy-MM-dd HH:mm:ss"), log.Date);
        }
        finally
        {
            StandInAgents.Aoi.FsLogFolder = folder;
        }
    }

    [Fact]
    public async Task FilesAreListedWholeAndByPage()
    {
        Put("a.txt", "abc");
        Put("b.txt", new string('x', 1536));
        Directory.CreateDirectory(Path.Combine(_dir, "sub"));

        // Listing without paging returns every entry in no checked order, hence Order() before
        // comparing.
        var all = (await Fs(h => h.GetSystemFiles(_dir))).Data.Entries;
        Assert.Equal(["a.txt:file", "b.txt:file", "sub:dir"], all.Select(e => $"{e.Name}:{e.Type}").Order());

        // Page 1 of size 2, sorted by size in descending order, holds b.txt (1536 bytes, shown as
        // "1.5 KB") and then a.txt ("3 B"). TotalCount still counts all three entries, the folder
        // included.
        var page = await Fs(h => h.GetSystemFiles(_dir, 1, 2, FileOrderBy.FileSize, FileOrderType.Desc));
        Assert.Equal((0, 3L, 2), (page.Code, page.Data.TotalCount, page.Data.PageSzie));
        Assert.Equal(["b.txt 1.5 KB", "a.txt 3 B"], page.Data.Entries.Select(e => $"{e.Name} {e.Size}"));
    }

    [Fact]
    public async Task UploadStatusFollowsTheChunksAndTheFileDownloadsWholeAndByChunk()
    {
        const int size = AoiAgent.FsDownloadChunkSize;
        // Two and a half chunks of data make three chunks, the last one half-sized.
        var data = RandomNumberGenerator.GetBytes(size * 5 / 2);
        var path = Path.Combine(_dir, "big.bin");

        // Chunks may arrive out of order: chunk 2 and then chunk 0 both succeed.
        Assert.Equal(0, (await Fs(h => h.UploadFileChunk(Chunk(path, data, size, 2, Md5(data))))).Code);
        Assert.Equal(0, (await Fs(h => h.UploadFileChunk(Chunk(path, data, size, 0, Md5(data))))).Code);
        var uploading = (await Fs(h => h.UploadStatus(path))).Data;
        Assert.Equal((FileUploadStatus.Uploading, false, "big.bin"), (uploading.FileUploadStatus, uploading.Success, uploading.FileName));
        // The status lists the chunks in the order they arrived, and the upload stays Uploading
        // while chunk 1 is missing.
        Assert.Equal([2, 0], uploading.FileChunkUploadStatus.Select(c => c.ChunkId));
        // The last missing chunk completes the file and turns the status to Success.
        await Fs(h => h.UploadFileChunk(Chunk(path, data, size, 1, Md5(data))));
        var done = (await Fs(h => h.UploadStatus(path))).Data;
        Assert.Equal((FileUploadStatus.Success, true), (done.FileUploadStatus, done.Success));
        Assert.All(done.FileChunkUploadStatus, c => Assert.True(c.Success));
        // Chunk 1's offset is one chunk size.
        Assert.Equal((ulong)size, done.FileChunkUploadStatus.Single(c => c.ChunkId == 1).Offset);

        var whole = await Fs(h => h.DownloadFile(path));
        Assert.Equal("big.bin", whole.FileName);
        Assert.Equal(data, whole.Data);
        // With a chunk index, DownloadFile returns only that FsDownloadChunkSize slice along with
        // the total chunk count.
        var second = await Fs(h => h.DownloadFile(path, 1));
        Assert.Equal(3, second.TotalChunks);
        Assert.Equal(data.Skip(size).Take(size), second.Data);

        var text = Encoding.UTF8.GetBytes("uploaded");
        // FileUploadAsync writes a whole file in one call and returns true with an empty message.
        Assert.Equal((true, ""), await Fs(h => h.FileUploadAsync(_dir, "up.txt", text, Md5(text))));
        Assert.Equal("uploaded", File.ReadAllText(Path.Combine(_dir, "up.txt")));
    }

    [Fact]
    public async Task OperateSizePropertyAndContentWorkOnTheFolder()
    {
        var sub = Path.Combine(_dir, "sub");
        var created = await Fs(h => h.Operate(new FileOperateRequest { Operate = FileOperateType.Create, FileType = FileType.Dir, SourcePath = [sub] }));
        Assert.True(created.Data.IsSucceed);
        var source = Put("a.txt", "one\ntwo\nthree\n");
        Assert.True((await Fs(h => h.Operate(new FileOperateRequest
        {
            Operate = FileOperateType.Copy, FileType = FileType.File, SourcePath = [source], TargetPath = sub,
        }))).Data.IsSucceed);

        // Calc sums the folder recursively: a.txt holds 14 bytes and its copy in sub another 14,
        // which makes 28 B.
        Assert.Equal("28 B", (await Fs(h => h.Calc(_dir, ""))).Data);
        var property = (await Fs(h => h.Property(Path.Combine(sub, "a.txt"), FileType.File, ""))).Data;
        Assert.Equal((FileType.File, "14 B", Path.Combine(sub, "a.txt")), (property.FileType, property.Size, property.Path));

        // For Rename, TargetPath is just the new name, and the file stays in its folder.
        Assert.True((await Fs(h => h.Operate(new FileOperateRequest
        {
            Operate = FileOperateType.Rename, FileType = FileType.File, SourcePath = [Path.Combine(sub, "a.txt")], TargetPath = "b.txt",
        }))).Data.IsSucceed);
        Assert.Equal(["b.txt"], Directory.GetFiles(sub).Select(Path.GetFileName));

        // FileContent returns up to num lines starting at the zero-based line. Has tells whether
        // more lines follow.
        async Task<(string, bool)> Content(string path, int line, int num)
        {
            var content = (await Fs(h => h.FileContent(path, line, num))).Data;
            return (content.Content, content.Has);
        }
        Assert.Equal(("two", true), await Content(source, 1, 1));
        // Lines of 100 bytes: line 10485 crosses the end of the first download chunk (1 MiB).
        var lines = Enumerable.Range(0, 30000).Select(i => $"line {i}".PadRight(99, '.')).ToList();
        var log = Put("log.txt", string.Join("\n", lines) + "\n");
        // The two requested lines straddle the chunk boundary, so the handler must join data from
        // two downloads.
        Assert.Equal((lines[10485] + "\n" + lines[10486], true), await Content(log, 10485, 2));
        // Asking for five lines from the last one returns only that line, and Has is false.
        Assert.Equal((lines[29999], false), await Content(log, 29999, 5));
        // CRLF counts as one line break, and the lines come back joined with "\n".
        Assert.Equal(("a\nb", false), await Content(Put("short.txt", "a\r\nb"), 0, 2));
    }

    [Fact]
    public async Task FsFaultsComeBackAsMessagesOfTheirCodes()
    {
        // An empty path gives code -1, its message and null Data.
        var blank = await Fs(h => h.GetSystemFiles("", 1, 10, FileOrderBy.FileName, FileOrderType.Asc));
        Assert.Equal((-1, "目录不存在", null), (blank.Code, blank.Message, blank.Data));
        // Calc on an empty path fails with its own message.
        Assert.Equal((-1, "文件路径无效"), await Fs(async h => { var r = await h.Calc("", ""); return (r.Code, r.Message); }));
        Assert.Equal(-1, (await Fs(h => h.Property(Path.Combine(_dir, "none"), FileType.File, ""))).Code);
        // A missing file downloads as empty data, by chunk and whole, rather than throwing.
        Assert.Empty((await Fs(h => h.DownloadFile(Path.Combine(_dir, "none"), 0))).Data);
        Assert.Empty((await Fs(h => h.DownloadFile(Path.Combine(_dir, "none")))).Data);

        var sub = Directory.CreateDirectory(Path.Combine(_dir, "full")).FullName;
        Put("full/x.txt", "x");
        // Deleting a non-empty folder without the recursive option fails with code -1.
        var delete = await Fs(h => h.Operate(new FileOperateRequest { Operate = FileOperateType.Delete, FileType = FileType.Dir, SourcePath = [sub] }));
        Assert.Equal((-1, "目录操作需要递归"), (delete.Code, delete.Message));

        var data = Encoding.UTF8.GetBytes("one chunk");
        var chunk = Chunk(Path.Combine(_dir, "bad.txt"), data, 4, 0, Md5(data));
        // With a wrong checksum on the chunk, the upload of that chunk fails.
        chunk.FileChunk!.Md5Checksum = "wrong";
        var bad = await Fs(h => h.UploadFileChunk(chunk));
        Assert.Equal((-1, "操作失败"), (bad.Code, bad.Message));
        var status = (await Fs(h => h.UploadStatus(Path.Combine(_dir, "bad.txt")))).Data;
        // A bad chunk leaves the upload Uploading rather than Failed. The chunk's message names
        // the file and the chunk id.
        Assert.Equal((FileUploadStatus.Uploading, false), (status.FileUploadStatus, status.Success));
        Assert.Equal("bad.txt : 0 操作失败", Assert.Single(status.FileChunkUploadStatus).Message);

        // A whole file whose checksum does not match fails, and is not kept.
        var whole = Path.Combine(_dir, "whole.txt");
        // The chunk size equals the data length, so this single chunk completes the file at once
        // and is checked against the wrong whole-file checksum.
        await Fs(h => h.UploadFileChunk(Chunk(whole, data, data.Length, 0, "not the md5")));
        var failed = (await Fs(h => h.UploadStatus(whole))).Data;
        Assert.Equal((FileUploadStatus.Failed, false), (failed.FileUploadStatus, failed.Success));
        Assert.False(File.Exists(whole));
    }

    [Fact]
    public async Task TimeZonesAndTimeAreReadAndSet()
    {
        // Zone names come from the enum without its Undefine member.
        var zones = (await Time(h => h.GetTimeZoneListAsync())).Data.TimeZoneList;
        Assert.Contains("AsiaTokyo", zones);
        Assert.DoesNotContain("Undefine", zones);

        // Setting NTP also sets the zone, and the time then reads as automatic with that server.
        var ntp = await Time(h => h.SetSystemNtpAsync(new SetNtpDto { TimeZone = "AsiaTokyo", ServerPath = "ntp.example.org" }));
        Assert.True(ntp.Data.IsSuccess);
        var time = await Read();
        Assert.Equal(("AsiaTokyo", "ntp.example.org", true), (time.TimeZone, time.ServerPath, time.IsAuto));

        // A manual date turns IsAuto off. Only the minutes are compared, since seconds pass during
        // the test.
        var manual = await Set(new TimeDto { TimeZone = "AsiaShanghai", Date = "2031-02-03 04:05:06" });
        time = await Read();
        Assert.Equal((true, "AsiaShanghai", false), (manual.Data.IsSucceed, time.TimeZone, time.IsAuto));
        Assert.StartsWith("2031-02-03 04:05", time.Date);

        // An unknown zone fails with the time message in manual mode and with the NTP message when
        // IsAuto is set.
        var wrong = await Set(new TimeDto { TimeZone = "Mars", Date = "2031-02-03 04:05:06" });
        Assert.Equal((false, "时区/时间设置错误"), (wrong.Data.IsSucceed, wrong.Message));
        var wrongNtp = await Set(new TimeDto { TimeZone = "Mars", IsAuto = true });
        Assert.Equal((false, "NTP服务设置错误"), (wrongNtp.Data.IsSucceed, wrongNtp.Message));

        // A blank server with IsAuto falls back to a default NTP server, and the reported time is
        // within a minute of now.
        Assert.True((await Set(new TimeDto { TimeZone = "AsiaTokyo", ServerPath = " ", IsAuto = true })).Data.IsSucceed);
        time = await Read();
        Assert.Equal(("0.pool.ntp.org", true), (time.ServerPath, time.IsAuto));
        Assert.InRange(DateTime.Parse(time.Date), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));

        static async Task<SystemTimeDto> Read() => (await Time(h => h.GetSystemTimeAsync())).Data;
        static Task<ResponseBase<BoolResponseDto>> Set(TimeDto dto) => Time(h => h.SetSystemTimeAsync(dto));
    }

    /// <summary>
    /// Copies the user-to-password map from configuration into StandInAgents.Users. This is static
    /// state, so each login test sets it again first.
    /// </summary>
    private static void ConfiguredUsers() => StandInAgents.Users =
        WebHost.Instance.Services.GetRequiredService<IConfiguration>().GetSection("StandIn:Users").Get<Dictionary<string, string>>()!;

    [Fact]
    public async Task LoginIssuesASignedTokenAndAStoredRefreshToken()
    {
        ConfiguredUsers();
        // The configured password logs the user in with code 0.
        var login = await User(h => h.LoginAsync("melmenex", "1"));
        Assert.Equal((0, true), (login.Code, login.Data.LoginResult));
        var token = new JwtSecurityTokenHandler().ReadJwtToken(login.Data.Token);
        // The name claim is matched by its suffix rather than by its full type URI.
        Assert.Equal(("MetaHypervisor", "melmenex"), (token.Issuer, token.Claims.First(c => c.Type.EndsWith("/name")).Value));
        // The access token expires about 30 minutes after it is issued.
        Assert.InRange(token.ValidTo, DateTime.UtcNow.AddMinutes(29), DateTime.UtcNow.AddMinutes(31));
        // The refresh token must be stored for this user, unused, and expiring about a month out.
        // One minute is subtracted to allow for elapsed time.
        var month = DateTime.Now.AddMonths(1).AddMinutes(-1);
        Assert.True(await WebHost.Instance.With<IHypervisorDbContext, bool>(db =>
            db.RefreshTokens.AnyAsync(t => t.Token == login.Data.RefreshToken && t.Name == "melmenex" && !t.IsUsed && t.ExpiryDate > month)));

        // A wrong password gives code -1, no login and no token.
        var refused = await User(h => h.LoginAsync("melmenex", "2"));
        Assert.Equal((-1, false, null), (refused.Code, refused.Data.LoginResult, refused.Data.Token));

        var users = await User(h => h.GetUserListAsync());
        Assert.Equal(["melmenex"], users.Data.Select(u => u.Name));
    }

    [Fact]
    public async Task RefreshTokenIsExchangedOnlyOnce()
    {
        ConfiguredUsers();
        Task<ResponseBase<UserLoginResponseDto>> Refresh(string token) =>
            User(h => h.RefreshAsync(token));
        var first = (await User(h => h.LoginAsync("melmenex", "1"))).Data.RefreshToken;

        // A refresh issues an access token for the same user and a new refresh token, which can
        // itself be refreshed.
        var refreshed = (await Refresh(first)).Data;
        Assert.True(refreshed.LoginResult);
        Assert.Equal("melmenex", new JwtSecurityTokenHandler().ReadJwtToken(refreshed.Token).Claims.First(c => c.Type.EndsWith("/name")).Value);
        Assert.NotEqual(first, refreshed.RefreshToken);
        Assert.True((await Refresh(refreshed.RefreshToken)).Data.LoginResult);

        // The first refresh token is marked used, so a second exchange is refused with the used
        // message.
        var reused = await Refresh(first);
        Assert.Equal((false, "refresh token 已被使用"), (reused.Data.LoginResult, reused.Message));
        Assert.Equal("refresh token 不存在", (await Refresh("no such token")).Message);

        // An already expired token is written straight to the database, with its expiry one second
        // in the past.
        var expired = new RefreshToken(Guid.NewGuid(), "melmenex", "Admin", Guid.NewGuid().ToString(), DateTime.Now.AddSeconds(-1));
        await WebHost.Instance.With<IHypervisorDbContext, int>(db =>
        {
            db.RefreshTokens.Add(expired);
            return db.SaveChangesAsync();
        });
        Assert.Equal("refresh token 已过期", (await Refresh(expired.Token)).Message);
    }

    [Fact]
    public async Task FirewallRulesAreAddedEditedQueriedAndDeleted()
    {
        var enabled = (await Ufw(h => h.EnableAsync(true))).Data;
        Assert.Equal((true, true), (enabled.Success, enabled.Status));
        Assert.True((await Ufw(h => h.StatusAsync())).Data);
        try
        {
            Assert.True((await Ufw(h => h.AddRuleAsync(new AddUFWRuleInput
            {
                Protocol = UFWProtocol.UFWProtocol_TCP, Ports = ["9443"], Direction = Direction.Direction_In, Policy = Policy.Policy_Y,
                SourceIps = ["10.1.2.3"], Description = "handler",
            }))).Data);
            // Querying by port finds the added rule, with its port and source address as single
            // strings.
            var rule = (await Ufw(h => h.QueryRulesAsync(new SystemUFWListInput { Ports = "9443" }))).Data.UfwRule!.Single();
            Assert.Equal(("9443", "10.1.2.3", "handler", UFWProtocol.UFWProtocol_TCP), (rule.Port, rule.SourceIp, rule.Description, rule.UFWProtocol));

            // Editing keeps the rule's id while changing the protocol, port, direction, policy and
            // description, and clears the sources.
            Assert.True((await Ufw(h => h.EditRuleAsync(new EditUFWRuleInput
            {
                Id = rule.Id, Protocol = UFWProtocol.UFWProtocol_UDP, Ports = ["9444"], Direction = Direction.Direction_Out, Policy = Policy.Policy_N,
                SourceIps = [], Description = "edited",
            }))).Data);
            var edited = (await Ufw(h => h.QueryRulesAsync(new SystemUFWListInput { Ports = "9444" }))).Data.UfwRule!.Single();
            Assert.Equal((rule.Id, UFWProtocol.UFWProtocol_UDP, Policy.Policy_N, "edited"), (edited.Id, edited.UFWProtocol, edited.Policy, edited.Description));

            // A rule that gives no ports covers every port.
            Assert.True((await Ufw(h => h.AddRuleAsync(new AddUFWRuleInput
            {
                Protocol = UFWProtocol.UFWProtocol_ALL, Direction = Direction.Direction_In, Policy = Policy.Policy_N,
                SourceIps = ["10.9.9.9"], Description = "no ports",
            }))).Data);
            // A rule added without ports comes back with an empty Port.
            var all = (await Ufw(h => h.QueryRulesAsync(new SystemUFWListInput()))).Data.UfwRule!.Single(r => r.Description == "no ports");
            Assert.Equal("", all.Port);

            // Deleting both ids succeeds. Deleting an id that is already gone returns false.
            Assert.True((await Ufw(h => h.DeleteRulesAsync([rule.Id, all.Id]))).Data);
            Assert.DoesNotContain((await Ufw(h => h.QueryRulesAsync(new SystemUFWListInput()))).Data.UfwRule!, r => r.Id == rule.Id || r.Id == all.Id);
            Assert.False((await Ufw(h => h.DeleteRulesAsync([rule.Id]))).Data);
        }
        finally
        {
            // Disabling in finally leaves the firewall off for the other tests.
            Assert.False((await Ufw(h => h.EnableAsync(false))).Data.Status);
        }
    }

    [Fact]
    public async Task RestartRteAsksTheAgentToRestartTheConfiguredService()
    {
        // The agent reports success with a message naming the configured service.
        Assert.Equal((true, "Restart melmenex-rte"), await WebHost.Instance.With<ISystemHandler, (bool, string)>(h => h.RestartRTEServiceAsync()));
    }
}
