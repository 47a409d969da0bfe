// Stand-in for the AOI agent's firewall (UFW) functions: the enabled flag and the rules kept in memory (add, edit,
// delete, filtered and paged search), exported to and imported from a JSON file in the temp folder.
using Google.Protobuf;
using Protos.AoiCommon;
using Protos.OS.AoiSystem;

namespace Acp.Stubs.Agents;

public partial class AoiAgent
{
    private readonly object _ufwLock = new();
    private bool _ufwActive;
    private int _ufwNextId = 1;
    private readonly List<UFWRule> _ufwRules = new();

    /// <summary>The file the firewall rules are exported to and imported from.</summary>
    public string UfwExportFile { get; set; } = Path.Combine(Path.GetTempPath(), "standin-aoi", "ufw-rules.json");

    [Handlers]
    private void UfwHandlers()
    {
        On<SystemUFWCtrlInput, SystemUFWCtrlOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemUfwctrl, input =>
        {
            lock (_ufwLock)
            {
                var code = AoiErrorCode.Success;
                switch (input.UFWCtrlType)
                {
                    case UFWCtrlType.SystemUfwctrlTypeStart: _ufwActive = true; break;
                    case UFWCtrlType.SystemUfwctrlTypeStop: _ufwActive = false; break;
                    case UFWCtrlType.SystemUfwctrlTypeStatus: break;
                    default: code = AoiErrorCode.InvalidParm; break;
                }
                return new SystemUFWCtrlOutput { AoiErrorCode = code, UfwStatus = _ufwActive ? UFWStatus.Active : UFWStatus.Inactive };
            }
        });
        On<SystemUFWAddInput, AoiComOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemUfwadd, input =>
        {
            if (!UfwValid(input.UfwRule))
            {
                return new AoiComOutput { AoiErrorCode = AoiErrorCode.InvalidParm };
            }
            lock (_ufwLock)
            {
                _ufwRules.Add(UfwStored(input.UfwRule, _ufwNextId++));
            }
            return new AoiComOutput { AoiErrorCode = AoiErrorCode.Success };
        });
        On<SystemUFWEditInput, AoiComOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemUfwedit, input =>
        {
            if (!UfwValid(input.UfwRule))
            {
                return new AoiComOutput { AoiErrorCode = AoiErrorCode.InvalidParm };
            }
            lock (_ufwLock)
            {
                var index = _ufwRules.FindIndex(r => r.Id == input.UfwRule.Id);
                if (index < 0 || _ufwRules[index].PresetRule)
                {
                    return new AoiComOutput { AoiErrorCode = AoiErrorCode.Failed };
                }
                _ufwRules[index] = UfwStored(input.UfwRule, input.UfwRule.Id);
            }
            return new AoiComOutput { AoiErrorCode = AoiErrorCode.Success };
        });
        On<SystemUFWDeleteInput, AoiComOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemUfwdelete, input =>
        {
            lock (_ufwLock)
            {
                var removed = _ufwRules.RemoveAll(r => !r.PresetRule && input.Id.Contains(r.Id));
                return new AoiComOutput { AoiErrorCode = removed > 0 ? AoiErrorCode.Success : AoiErrorCode.Failed };
            }
        });
        On<SystemUFWListInput, SystemUFWListOutput>(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemUfwsearch, input =>
        {
            lock (_ufwLock)
            {
                var found = _ufwRules.Where(r =>
                    (input.UFWProtocol is UFWProtocol.None or UFWProtocol.All || r.UFWProtocol == input.UFWProtocol)
                    && (input.Direction is Direction.None or Direction.All || r.Direction == input.Direction)
                    && (input.Policy is Policy.None or Policy.All || r.Policy == input.Policy)
                    && (input.UpdatedStart == 0 || r.UpdatedAt >= input.UpdatedStart)
                    && (input.UpdatedEnd == 0 || r.UpdatedAt <= input.UpdatedEnd)
                    && (input.Ports.Count == 0 || input.Ports.Any(p => r.Ports.Contains(p)))).ToList();
                var output = new SystemUFWListOutput { Total = found.Count };
                var page = input.PagSize > 0 ? found.Skip((int)(Math.Max(input.PagNumber, 1) - 1) * (int)input.PagSize).Take((int)input.PagSize) : found;
                output.UfwRule.Add(page.Select(r => r.Clone()));
                return output;
            }
        });
        On(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemUfwexport, () =>
        {
            var rules = new SystemUFWListOutput();
            lock (_ufwLock)
            {
                rules.Total = _ufwRules.Count;
                rules.UfwRule.Add(_ufwRules.Select(r => r.Clone()));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(UfwExportFile)!);
            File.WriteAllText(UfwExportFile, JsonFormatter.Default.Format(rules));
            return new AoiComOutput { AoiErrorCode = AoiErrorCode.Success };
        });
        On(AoiIdGroups.FunctionCollention.SystemOperate, AoiOffset.SystemOperateOffset.SystemUfwimport, () =>
        {
            if (!File.Exists(UfwExportFile))
            {
                return new AoiComOutput { AoiErrorCode = AoiErrorCode.FileNotFound };
            }
            SystemUFWListOutput rules;
            try
            {
                rules = JsonParser.Default.Parse<SystemUFWListOutput>(File.ReadAllText(UfwExportFile));
            }
            catch (InvalidProtocolBufferException)
            {
                return new AoiComOutput { AoiErrorCode = AoiErrorCode.UnsupportedFileFormat };
            }
            lock (_ufwLock)
            {
                _ufwRules.Clear();
                _ufwRules.AddRange(rules.UfwRule);
                _ufwNextId = _ufwRules.Count == 0 ? 1 : _ufwRules.Max(r => r.Id) + 1;
            }
            return new AoiComOutput { AoiErrorCode = AoiErrorCode.Success };
        });
    }

    private static bool UfwValid(UFWRule? rule) =>
        rule != null && rule.UFWProtocol != UFWProtocol.None && rule.Direction != Direction.None && rule.Policy != Policy.None;

    /// <summary>The rule as the agent keeps it: its id, the update time, and the ports and sources also as text.</summary>
    private static UFWRule UfwStored(UFWRule rule, int id)
    {
        var stored = rule.Clone();
        stored.Id = id;
        stored.UpdatedAt = DateTimeOffset.Now.ToUnixTimeSeconds();
        stored.Port = string.Join(",", rule.Ports);
        stored.SourceIp = string.Join(",", rule.SourceIps);
        stored.DefaultRule = false;
        stored.PresetRule = false;
        return stored;
    }
}
