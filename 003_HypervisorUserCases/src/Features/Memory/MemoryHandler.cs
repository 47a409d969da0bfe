/*
 * Serves memory queries and changes for the real-time and non-real-time domains by delegating to
 * the memory and system info services and wrapping the results in ResponseBase. GetInfoAsync
 * merges domain usage figures with device information. IsWaitRebootAsync checks the pending
 * restart statuses. The two setters report success unless the service says otherwise.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Hypervisor.Core.Common.Extensions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Hypervisor.UserCases.Features.Memory;

public class MemoryHandler : IMemoryHandler {
	private IMemoryService memoryService;
	private ISystemInfoService systemInfoService;
	private ILogger<MemoryHandler> logger;

	public MemoryHandler(IMemoryService service, ISystemInfoService systemInfoService ,ILogger<MemoryHandler> logger) {
		this.memoryService = service;
		this.systemInfoService = systemInfoService;
		this.logger = logger;
	}

	/// <summary>
	/// Two calls are combined. The domain usage call supplies the real-time and non-real-time sizes
	/// and minimums, and the device call supplies Type and TotalSize.
	/// </summary>
	public async Task<ResponseBase<MemoryInfoDto>> GetInfoAsync() {
		var memoryUsage = await this.memoryService.GetDomainMemoryAsync();
		var info = await this.memoryService.GetInfoAsync();

		// ConfigType is InitConfig only when initMemory is true, and CustomConfig otherwise.
		return new ResponseBase<MemoryInfoDto> {
			Data = new MemoryInfoDto { Name = string.Empty, Type = info.Type, NonRealTimeMinSize = memoryUsage.notRealMemoryMin, TotalSize = info.TotalSize, RealTimeSize = memoryUsage.realMemory, RealTimeMinSize = memoryUsage.realMemoryMin, NonRealTimeSize = memoryUsage.notRealMemory, ConfigType = memoryUsage.initMemory == true ? MemoryConfigType.InitConfig : MemoryConfigType.CustomConfig 
			 },
		};
	}


	/// <summary>
	/// The result is built as successful before the call and is returned unchanged whenever
	/// InitMemoryConfig completes. A thrown exception propagates instead of setting a failure code.
	/// </summary>
	public async Task<ResponseBase<BoolValueObject>> InitConfigAsync() {
		ResponseBase<BoolValueObject> result = new ResponseBase<BoolValueObject> {
			Data = new BoolValueObject() { IsSucceed = true },
		};
		await this.memoryService.InitMemoryConfig();
		return result;
	}


	/// <summary>
	/// State defaults to Normal. Only a RealMenoryUpdate entry among the restart statuses switches
	/// it to WaitForReboot; other statuses are ignored.
	/// </summary>
	public async Task<ResponseBase<MemoryStateDto>> IsWaitRebootAsync() {
		ResponseBase<MemoryStateDto> result = new ResponseBase<MemoryStateDto> {
			Data = new MemoryStateDto {
				State = MemoryState.Normal
			}
		};

		var memoryWaitStatus = await this.systemInfoService.WaitRestartStatusesAsync();
		if (memoryWaitStatus.Count > 0) {
			if (memoryWaitStatus.Any(s => s == WaitRestartStatus.RealMenoryUpdate)) {
				result.Data.State = MemoryState.WaitForReboot;
			}
		}

		return result;
	}

	public async Task<ResponseBase<BoolValueObject>> SetRealDomainMemorySizeAsync(int size) {
		// The log message is passed as a delegate rather than a finished string.
		logger.LazyLoggerDebug("SetRealDomainMemorySizeAsync", ()=> { return $"size {size}"; });

		ResponseBase<BoolValueObject> result = new ResponseBase<BoolValueObject> {
			Data = new BoolValueObject() { IsSucceed = true },
		};
		bool isSucceed = await this.memoryService.SetRealDomainMemoryAsync(size);

		// When the service refused the size, Code is -1 and Data.IsSucceed false.
		if (!isSucceed) {
			result.Code = -1;
			result.Data.IsSucceed = false;
		}
		return result;
	}


}
