// Stand-in for the ADI agent's battery function: the CMOS battery voltage in mV, read from a power supply of this
// machine where one reports it, else a held stand-in value.
using Protos.OS.Battery;

namespace Acp.Stubs.Agents;

public partial class AdiAgent
{
    private readonly double _batteryVoltage = 3000;

    [Handlers]
    private void BatteryHandlers()
    {
        On(AdiIdGroups.FunctionCollention.BatteryInfo, AdiOffset.BatteryOffset.GetBatteryInfo, () =>
        {
            var info = new GetBatteryInfoOutput { Voltage = BatteryVoltage() };
            CheckAlarms();
            return info;
        });
    }

    private double BatteryVoltage()
    {
        var supply = Directory.Exists("/sys/class/power_supply")
            ? Directory.GetDirectories("/sys/class/power_supply").Order().Select(d => Path.Combine(d, "voltage_now")).FirstOrDefault(File.Exists)
            : null;
        return supply != null && double.TryParse(File.ReadAllText(supply).Trim(), out var microVolts) ? microVolts / 1000 : _batteryVoltage;
    }
}
