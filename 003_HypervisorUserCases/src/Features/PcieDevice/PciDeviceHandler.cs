/*
 * Builds the PCIe device views and actions behind the device handler interface. Reads come from
 * PcieDeviceServiceManager and ISystemInfoService, and writes go back through the service manager.
 * Pending-restart reasons give an overall status. Device lists are grouped by IOMMU group into
 * parent rows, each holding its devices as children. Passthrough changes are checked before they
 * are sent. Both list methods convert each device through the shared converter at the bottom, and
 * the handler keeps no state of its own beyond the injected services.
 */
using AutoMapper;
using Hypervisor.Core.Common.Exceptions;
using Hypervisor.Core.Enums;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Managers;
using Hypervisor.Core.Models;
using Hypervisor.Core.Resources;
using Hypervisor.UserCases.Features.Machine;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Hypervisor.UserCases.Features.PcieDevice
{
    using PcieDevice = global::Hypervisor.Core.Models.PcieDevice;

    // PCIE设备处理者
    public class PciDeviceHandler : IPciDeviceHandler
    {
        private readonly IStringLocalizer<SharedResources> _stringLocalizer;
        private readonly ISystemInfoService _systemInfoService;
        /// <summary>
        /// Source of every device list and the only path through which passthrough changes and
        /// removals are applied.
        /// </summary>
        private readonly PcieDeviceServiceManager _serviceManager;
        private readonly ILogger<PciDeviceHandler> _logger;
        
        public PciDeviceHandler(
            INetworkService networkService,
            IStringLocalizer<SharedResources> stringLocalizer,
            ISystemInfoService systemInfoService,
            PcieDeviceServiceManager serviceManager,
            ILogger<PciDeviceHandler> logger)
        {
            _stringLocalizer = stringLocalizer;
            _systemInfoService = systemInfoService;
            _serviceManager = serviceManager;
            _logger = logger;
        }

        /// <summary>
        /// 获取Pcie更新状态
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseBase<PcieStatusDto>> GetPciStatusAsync()
        {
            // Starts as Normal with Code 0, which is returned unchanged when no pending-restart
            // reason matches, including when the list is empty.
            var response = new ResponseBase<PcieStatusDto>
            {
                Code = 0,
                Data = new PcieStatusDto() { State = PcieState.Normal }
            };
            var wait = await _systemInfoService.WaitRestartStatusesAsync();
            if (wait.Count > 0)
            {
                // A lost device takes priority, e.g. a list holding both PCIEDeviceLose and
                // PCIEStatusUpdate yields Abnormal with the localized message, never
                // WaitForReboot.
                if (wait.Any(s => s == WaitRestartStatus.PCIEDeviceLose))
                {
                    response.Message = _stringLocalizer["PCIE设备丢失"];
                    response.Data.State = PcieState.Abnormal;
                    return response;
                }
            }
            // Reached only when no lost-device reason exists, so a pending status update gives
            // WaitForReboot with no message.
            if (wait.Count > 0)
            {
                if (wait.Any(s => s == WaitRestartStatus.PCIEStatusUpdate))
                {
                    response.Data.State = PcieState.WaitForReboot;
                    return response;
                }
            }
            return response;
        }
        /// <summary>
        /// 获取扩展PCIE设备列表
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseBase<PcieDeviceResultDto>> GetPcieDeviceListAsync()
        {
            var pciList = await _serviceManager.GetMachinePcieDeviceAsync();
            // Lost devices are left out here and rendered in the second pass, so a group with both
            // present and lost members appears twice with the same Key and Id.
            var groups = pciList.Where(s => s.IsLost == false).GroupBy(p => p.IommuGroupNum);
            var result = new PcieDeviceResultDto();
            foreach (var group in groups)
            {
                var pcie = new PcieDeviceDto
                {
                    Key = group.Key.ToString(),
                    Id = group.Key.ToString(),
                    HasChild = true,
                    Description = $"{_stringLocalizer["PCIE扩展设备"]}{result.PcieDevices.Count + 1}"
                };
                var list = new List<PcieDeviceDto>();
                foreach (var p in group)
                {
                    // Devices are converted one at a time in group order, each awaited before the
                    // next.
                    var deviceDto = await ConverterToPcieDeviceDto(p);
                    list.Add(deviceDto);
                }
                pcie.Children.AddRange(list);
                // A parent shows as passed through if any one child is.
                pcie.IsPassthrough = pcie.Children.Any(p => p.IsPassthrough);
                // One non-passable child makes the whole group non-passable; otherwise the parent
                // keeps the DTO's default.
                if (pcie.Children.Any(p => !p.CanPassthrough))
                {
                    pcie.CanPassthrough = false;
                }

                result.PcieDevices.Add(pcie);
            }
            var lostGroups = pciList.Where(s => s.IsLost == true).GroupBy(p => p.IommuGroupNum);
            foreach (var group in lostGroups)
            {
                var pcie = new PcieDeviceDto
                {
                    Id = group.Key.ToString(),
                    HasChild = true,
                    Description = $"{_stringLocalizer["丢失的PCIE扩展设备"]}{result.PcieDevices.Count + 1}",
                    Exists = false,
                    Key = group.Key.ToString(),
                    CanPassthrough = false,
                };
                // Lost children are built directly rather than through the converter, so
                // DeviceType, IommuGroupNum and Name stay unset and passthrough is always refused.
                pcie.Children.AddRange(group.Select((s) => new PcieDeviceDto
                {
                    IsPassthrough = s.IsPassthrough,
                    Id = s.Key,
                    Description = s.Description,
                    Exists = false,
                    Path = s.Path,
                    CanPassthrough = false,
                    Key = s.Key
                }).ToList());
                pcie.IsPassthrough = pcie.Children.Any(p => p.IsPassthrough);
                pcie.Exists = false;
                result.PcieDevices.Add(pcie);
            }
            return new ResponseBase<PcieDeviceResultDto>
            {
                Data = result
            };
        }
        /// <summary>
        /// 获取内置PCIE设备列表
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseBase<PcieDeviceResultDto>> GetInternalPcieDeviceListAsync()
        {
            var pciList = await _serviceManager.GetInternalPcieDeviceAsync();
            foreach (var s in pciList)
            {
                // A null path is logged as an empty string rather than skipped.
                _logger.LogInformation(s.Path ?? "");
            }
            // Internal devices are not filtered by IsLost, so every returned device is shown as
            // present.
            var groups = pciList.GroupBy(p => p.IommuGroupNum);
            var result = new PcieDeviceResultDto();
            foreach (var group in groups)
            {
                var pcie = new PcieDeviceDto
                {
                    Id = group.Key.ToString(),
                    Key = group.Key.ToString(),
                    HasChild = true,
                    Description = $"{_stringLocalizer["内置PCIE设备"]}{result.PcieDevices.Count + 1}",
                    IsInternal = true
                };
                var list = new List<PcieDeviceDto>();
                foreach (var p in group)
                {
                    var deviceDto = await ConverterToPcieDeviceDto(p);
                    // Marks the child as internal, matching the parent row built above.
                    deviceDto.IsInternal = true;
                    list.Add(deviceDto);
                }
                pcie.Children.AddRange(list);
                pcie.IsPassthrough = pcie.Children.Any(p => p.IsPassthrough);
                if (pcie.Children.Any(p => !p.CanPassthrough))
                {
                    pcie.CanPassthrough = false;
                }

                result.PcieDevices.Add(pcie);
            }

            return new ResponseBase<PcieDeviceResultDto>
            {
                Data = result
            };
        }
        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="setPcieDeviceDtos"></param>
        /// <returns></returns>
        public async Task<ResponseBase<BooleanResponseDto>> SetPcieDevicePassthroughAsync(List<SetPcieDeviceDto> setPcieDeviceDtos)
        {
            // The full device set is loaded because the service manager receives the passthrough
            // state of every device, not only the requested ones.
            var items = await _serviceManager.GetAllPcieDevice();
            //先找出所有的
            var existingKeys = new HashSet<string>(items.Select(device => device.Key));
            foreach (var requested in setPcieDeviceDtos)
            {
                // A single unknown key throws before anything is sent, so a partly valid request
                // changes nothing on the service side.
                if (!(existingKeys.Contains(requested.Key)))
                {
                    throw new BusinessExctption(string.Format("PCIE设备:'{0}'不存在", requested.Key));
                }
                var device = items.FirstOrDefault(d=>d.Key==requested.Key);
                if (device != null)
                {
                    // Only the in-memory copy changes here; with duplicate keys in the request,
                    // the last entry's value wins.
                    device.IsPassthrough = requested.IsPassthrough;
                }
            }
            // Sends every device's key and flag, requested or not, and IsSucceed reflects the
            // service manager's result.
            var res = await _serviceManager.SetDevicePassthrough(items.Select(s => (s.Key, s.IsPassthrough)).ToList());
            return new ResponseBase<BooleanResponseDto>
            {
                Data = new BooleanResponseDto
                {
                    IsSucceed = res
                },
                Code = 0
            };
        }
        /// <summary>
        /// 移除丢失的PCIE设备
        /// </summary>
        /// <param name="setPcieDeviceDtos"></param>
        /// <returns></returns>
        public async Task<ResponseBase<BooleanResponseDto>> RemoveLostPcieDeviceAsync( List<SetPcieDeviceDto> setPcieDeviceDtos)
        {
            // Only keys are forwarded; the IsPassthrough values in the request are ignored for
            // removal.
            var keys = setPcieDeviceDtos.Select(x => x.Key).ToList();
            var res = await _serviceManager.RemoveLossPcieDeviceAsync(keys);
            // Code is not set here, unlike the passthrough response.
            return new ResponseBase<BooleanResponseDto>
            {
                Data = new BooleanResponseDto
                {
                    IsSucceed = res
                }
            };
        }

        /// <summary>
        /// Checks the requested passthrough changes without applying them. A warning sets Code to
        /// -1 with a localized message. Data lists the codes of failed checks; an EtherCatStatus failure
        /// adds 10101.
        /// </summary>
        public async Task<ResponseBase<List<int>>> WarningCheck(List<SetPcieDeviceDto> setPcieDeviceDtos)
        {
            var result = new ResponseBase<List<int>> { Data = new() };
            var list = setPcieDeviceDtos.Select(s => (s.Key, s.IsPassthrough)).ToList();
            // Only the requested pairs are checked, not the full device set as when applying.
            var checkResult = await _serviceManager.PassthroughWarningCheckAsync(list);
            if (checkResult.isWarning)
            {
                result.Code = -1;
                result.Message = _stringLocalizer["PCIE设备透传存在风险"];
            }
            // Checked independently of isWarning, so Data can carry a code while Code is left
            // unset.
            if (checkResult.failedTypes.Contains(PassthroughCheckType.EtherCatStatus))
            {
                result.Data.Add(10101);
            }

            return result;
        }

        #region 马甲方法

        /// <summary>
        /// Maps a device to its DTO. Only a device the agent marks not passable has CanPassthrough cleared here; every
        /// other type keeps whatever default the DTO sets.
        /// </summary>
        private async Task<PcieDeviceDto> ConverterToPcieDeviceDto(PcieDevice p)
        {
            var pcie = new PcieDeviceDto
            {
                Id = p.Key,
                Path = p.Path,
                Description = p.Description,
                IsPassthrough = p.IsPassthrough,
                DeviceType = p.PcieDeviceType,
                Key = p.Key,
                IommuGroupNum = p.IommuGroupNum,
                Name = p.Name
            };
             if (!p.CanPassthrough)
             {
                 pcie.CanPassthrough = false;
             }
            return pcie;
        }
       
        #endregion
    }
}
