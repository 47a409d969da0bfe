/*
 * Serves machine-level requests by calling the low-level system, hardware and network services and
 * wrapping what they return in ResponseBase objects. Reboot and shutdown first set the shared
 * static IHypervisorApplication.IsClosing flag and then ask the operate service to act. The
 * overview gathers system, CPU, memory, disk, battery and network data, and fills only those DTO
 * fields whose source returned something. The enabled-function list is read from options and
 * localized. Then, depending on which plugin connections IHypervisorApplication reports, its
 * entries are flagged as adapted or not authenticated from the function lists that the system info
 * service returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Cpu.Services;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Core.Resources;
using Hypervisor.UserCases.Hypervisor;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using NetworkCardStatus = Hypervisor.Core.Models.NetworkCardStatus;

using MetaHypervisor.Core.Entities;

using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Hypervisor.UserCases.Features.Machine;

public class MachineHandler : IMachineHandler {
	private INetworkService networkService;
	/// <summary>
	/// GetEnableFunctionAsync changes Desc, IsAdapter and IsAuthenticated directly on the
	/// FunctionOptions objects held in this snapshot's Value, not on copies.
	/// </summary>
	private IOptionsSnapshot<List<FunctionOptions>> options;
	private IStringLocalizer<SharedResources> stringLocalizer;
	private readonly ISystemInfoService systemInfoService;
	private readonly ISystemOperateService operateService;
	private readonly ICpuService cpuService;
	private readonly IMemoryService memoryService;
	private readonly IDiskService diskService;
	private readonly IBatteryService batteryService;
	private readonly IVirtMachineService virtMachineService;
	public MachineHandler(INetworkService networkService, IOptionsSnapshot<List<FunctionOptions>> options, IStringLocalizer<SharedResources> stringLocalizer
		,ISystemInfoService systemInfoService, ISystemOperateService operateService, ICpuService cpuService, IMemoryService memoryService, IDiskService diskService, IBatteryService batteryService
		, IVirtMachineService virtMachineService) {
		this.networkService = networkService;
		this.options = options;
		this.stringLocalizer = stringLocalizer;
		this.systemInfoService = systemInfoService;
		this.operateService = operateService;
		this.cpuService = cpuService;
		this.memoryService = memoryService;
		this.diskService = diskService;
		this.batteryService = batteryService;
		this.virtMachineService = virtMachineService;
	}

	public async Task RebootAsync() {
		// IsClosing is set before the request, so it stays true even when the reboot call fails.
		// An AcpRequestFailedException is swallowed and the method completes normally; any other
		// exception is rethrown unchanged.
		try {
			IHypervisorApplication.IsClosing = true;
			await this.operateService.RebootAsync();
		} catch (AcpRequestFailedException) {
		} catch (Exception) {
			throw;
		}
	}

	/// <summary>
	/// All four sources are awaited one after another before any checks. A source that returns null
	/// leaves its DTO fields at their defaults instead of failing the whole overview.
	/// </summary>
	public async Task<ResponseBase<MachineOverviewDto>> OverviewAsync() {
		MachineOverviewDto machineOverview = new MachineOverviewDto();

		SystemInfo systemInfo = await this.systemInfoService.GetSystemInfoAsync();
		CpuInfo cpuinfo = await this.cpuService.GetCpuAsync();
		MemoryDevice memoryInfo = await this.memoryService.GetInfoAsync();
		DiskDevice disk = await this.diskService.GetDiskInfoAsync();

		if (systemInfo != null) {
			machineOverview.SerialNumber = systemInfo.SerialNumber;
			machineOverview.MachineName = systemInfo.HostName;
			machineOverview.MachineType = systemInfo.MachineType;
			machineOverview.Bios = systemInfo.Bios;
		}

		if (cpuinfo != null) {
			machineOverview.CpuCount = cpuinfo.Count;
		}


		if (memoryInfo != null) {
			machineOverview.Memory = memoryInfo.TotalSize;
		}

		if (disk != null) {
			// Converts TotalSize by 1024 × 1024 in float and truncates to int, so a TotalSize of
			// 536870912 becomes 512.
			machineOverview.DiskSize.Add((int)(disk.TotalSize / 1024f / 1024f));
		}

		// The second disk entry is added only on a TwoVirtual system whose machine type contains "sp"
		// in any case.
		if ((await this.systemInfoService.GetSystemVirtualType()) == SystemVirtualType.TwoVirtual && systemInfo?.MachineType != null && systemInfo.MachineType.ToLower().Contains("sp")) {
			VirtMachineInfo virtMachineInfo = await this.virtMachineService.GetVirtMachineInfo();
			// If virtMachineInfo is null, the lifted comparison with 0 is false and no second
			// entry is added. A size of 0 is also skipped.
			if (virtMachineInfo?.DiskDevice.TotalSize > 0) {
				// This entry is divided by 1024³ in double, unlike the first entry, so 64424509440
				// becomes 60.
				machineOverview.DiskSize.Add((int)(virtMachineInfo.DiskDevice.TotalSize / 1024.0 / 1024.0 / 1024.0));
			}
		}
		// battery
		var voltage = await this.batteryService.Get();
		if (voltage.HasValue) {
			// Voltage is scaled down by 1000 and is set only when the battery service returned a
			// value.
			machineOverview.Voltage = voltage / 1000;
		}

		// NetworkCard
		List<NetworkCardDevice> networkList = await this.networkService.GetNetworkCardListAsync();
		// Only cards in Normal status are tried, in list order. The loop stops at the first card
		// whose first IP entry has a non-null Address. A null or empty list moves on to the next
		// card. If no card qualifies, MachineIp keeps its default.
		foreach (var item in networkList) {
			if (item.NetworkCardStatus == NetworkCardStatus.Normal) {
				var ipList = await this.networkService.GetIpAddressListAsync(item.Key);
				if (ipList == null) {
					continue;
				}

				if (ipList?.FirstOrDefault()?.Address != null) {
					machineOverview.MachineIp = ipList?.FirstOrDefault()?.Address;
					break;
				}
			}
		}
		return new ResponseBase<MachineOverviewDto>() {
			Code = 0,
			Data = machineOverview,
		};
	}

	/// <summary>
	/// Entries are sorted by their string Id. Each Desc, at both the top level and the child level,
	/// is used as a resource key and replaced in place by its localized text.
	/// </summary>
	public async Task<ResponseBase<List<FunctionOptions>>> GetEnableFunctionAsync() {
		var functionList = this.options.Value.OrderBy(s => s.Id).ToList();

		functionList.ForEach(s => {
			s.Desc = this.stringLocalizer[s.Desc];
			foreach (var item in s.children) {
				item.Desc = this.stringLocalizer[item.Desc];
			}
		});

		// With neither an ADI nor an AOI connection, the localized list is returned with no adapter or
		// authentication flags changed.
		if (!IHypervisorApplication.IsHasADIAcpConnection && !IHypervisorApplication.IsHasAOIAcpConnection) {
			return new ResponseBase<List<FunctionOptions>> {
				Data = functionList
			};
		} else {
			// First throws if any of these ids is missing, so the configured options must contain
			// 0-1, 0-2, 0-3 and 0-9 whenever either connection flag is set.
			FunctionOptions hardware = functionList.First(s => s.Id == "0-1");
			FunctionOptions ioCfg = functionList.First(s => s.Id == "0-2");
			FunctionOptions mes = functionList.First(s => s.Id == "0-3");
			FunctionOptions system = functionList.First(s => s.Id == "0-9");

			List<SystemFunction> functions = new List<SystemFunction>();
			List<SystemFunction> aoiFunctions = new List<SystemFunction>();
			// errorCode stays 0 unless the ADI query ran and failed, so the authentication
			// handling below reacts only to an ADI failure.
			int errorCode = 0;
			// Each plugin's functions are queried only when that plugin is connected.
			if (IHypervisorApplication.IsHasADIAcpConnection) {
				(functions, errorCode) = await this.systemInfoService.GetFunctionListAsync();
				// A failed ADI function query marks every hardware and IO configuration child as
				// not authenticated, and leaves functions empty, so none of them is flagged as
				// adapted.
				if (errorCode != 0) {
					foreach (var child in hardware.children) {
						child.IsAuthenticated = false;
					}

                    foreach (var iocfg in ioCfg.children) {
                        iocfg.IsAuthenticated = false;
                    }
                }
			}

			if (IHypervisorApplication.IsHasAOIAcpConnection) {
				// AOI插件对应的功能
				aoiFunctions = await this.systemInfoService.GetAOIFunctionListAsync();
			}

			if (IHypervisorApplication.IsHasADIAcpConnection && IHypervisorApplication.IsHasAOIAcpConnection) {
				// 插件功能无法获取需要授权临时显示
				FunctionOptions serverName = functionList.First(s => s.Id == "0-0");
				serverName.IsAdapter = true;
				if (errorCode != 0) {
					serverName.IsAuthenticated = false;
				}
			}

			// Each SystemFunction the ADI plugin reports maps to a fixed child id under hardware
			// (0-1-x). Flags are only ever set to true here and are never cleared.
			if (functions.Contains(SystemFunction.Cpu)) {
				hardware.children.First(s => s.Id == "0-1-0").IsAdapter = true;
            }
			if (functions.Contains(SystemFunction.VirtualMachine)) {
				hardware.children.First(s => s.Id == "0-1-1").IsAdapter = true;
            }
			if (functions.Contains(SystemFunction.PCIE)) {
				hardware.children.First(s => s.Id == "0-1-2").IsAdapter = true;
            }
			if (functions.Contains(SystemFunction.Network)) {
				hardware.children.First(s => s.Id == "0-1-3").IsAdapter = true;
            }
			if (functions.Contains(SystemFunction.CAN)) {
				hardware.children.First(s => s.Id == "0-1-4").IsAdapter = true;
            }

			// SerialPort is the only function mapped under the IO configuration group.
			if (functions.Contains(SystemFunction.SerialPort)) {
				ioCfg.children.First(s => s.Id == "0-2-0").IsAdapter = true;
            }

			// Alarm has no single child: it marks every child of the 0-3 group as adapted.
			if (functions.Contains(SystemFunction.Alarm)) {
				foreach (var child in mes.children) {
					child.IsAdapter = true;
				}
            }

			// The AOI functions map the same way onto the system group's children, 0-9-0 to 0-9-5.
			if (aoiFunctions.Contains(SystemFunction.DualDomainManager)) {
				system.children.First(s => s.Id == "0-9-0").IsAdapter = true;
            }

			if (aoiFunctions.Contains(SystemFunction.TimeZoneManager)) {
				system.children.First(s => s.Id == "0-9-1").IsAdapter = true;
            }

			if (aoiFunctions.Contains(SystemFunction.FileManager)) {
				system.children.First(s => s.Id == "0-9-2").IsAdapter = true;
            }

			if (aoiFunctions.Contains(SystemFunction.LogManager)) {
				system.children.First(s => s.Id == "0-9-3").IsAdapter = true;
            }

			if (aoiFunctions.Contains(SystemFunction.UfwManager)) {
				system.children.First(s => s.Id == "0-9-4").IsAdapter = true;
            }

			if (aoiFunctions.Contains(SystemFunction.VNCManager)) {
				system.children.First(s => s.Id == "0-9-5").IsAdapter = true;
            }

			return new ResponseBase<List<FunctionOptions>> {
				Data = functionList
			};
		}
	}

	/// <summary>
	/// Same pattern as RebootAsync: IsClosing is set first, a failed ACP request is ignored, and
	/// other exceptions propagate.
	/// </summary>
	public async Task ShutdownAsync() {
		try {
			IHypervisorApplication.IsClosing = true;
			await this.operateService.ShutdownAsync();
		} catch (AcpRequestFailedException) {
		} catch (Exception) {
			throw;
		}
	}

	public async Task<ResponseBase<SystemVirtualType>> GetSystemVirtualType() {
		var type = await this.systemInfoService.GetSystemVirtualType();
		return new ResponseBase<SystemVirtualType> {
			Data = type
		};
	}

	/// <summary>
	/// A non-zero error code forces Data to false whatever isVerity says. Code is left at its
	/// default in both branches.
	/// </summary>
	public async Task<ResponseBase<bool>> SysLicenseStatus() {
		var (isVerity, errcode) = await this.systemInfoService.SysLicenseVerify();

		if (errcode == 0) {
			return new ResponseBase<bool> {
				Data = isVerity
			};
		} else {
			return new ResponseBase<bool> {
				Data = false
			};
		}
	}

	public async Task<ResponseBase<bool>> SosReportAsync() {
        var isSuccess = await this.systemInfoService.SosReportAsync();
		return new ResponseBase<bool> {
			Data = isSuccess
        };
    }

	public async Task<ResponseBase<SoftVersionDto>> SoftVersion() {
		var (response, isSucceed) = await this.systemInfoService.SoftVersion();

		// The seven version fields are copied one by one only on success. On failure, Code is -1
		// and Data stays unset.
		if(isSucceed) {
			return new ResponseBase<SoftVersionDto> {
				Data = new SoftVersionDto {
					ACP = response.ACP, ADI = response.ADI, AOI = response.AOI, HostName = response.HostName, OS = response.OS, RTE = response.RTE, SF8010 = response.SF8010
				}
			};
		}else {
			return new ResponseBase<SoftVersionDto> { Code = -1 };
		}
	}
}
