/*
 * Serves two JSON endpoints under a versioned route that both go through the injected system
 * service's PingOperate. Status calls it with an empty array; Enable calls it with the requested
 * flag. Each wraps parts of the returned tuple in a ResponseBase.
 */
using System.Threading.Tasks;
using Asp.Versioning;
using Hypervisor.Core.LowServices;
using Hypervisor.UserCases.Infrastructure.Request;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using Microsoft.AspNetCore.Mvc;

namespace MetaHypervisor.Controllers
{
    [ApiController]
    [ApiVersion("1.0")]
    [Route("api/v{version:apiVersion}/[controller]/[action]")]
    [Produces("application/json")]
    public class PingController : ControllerBase
    {
        ISystemOperateService systemOperateService;
        public PingController(ISystemOperateService service)
        {
            systemOperateService = service;
        }
        [HttpGet]
        public async Task<ActionResult<ResponseBase<bool>>> Status()
        {
            // An empty array passes no flag, and only Item2 reaches the response, so Item1 is
            // dropped here.
            var result = await systemOperateService.PingOperate(new bool[] { });
            return Ok(new ResponseBase<bool>() { Data = result.Item2 });
        }
        [HttpPost]
        public async Task<ActionResult<ResponseBase<PingDto>>> Enable([FromBody] PingEnable enable)
        {
            var result = await systemOperateService.PingOperate(new bool[] { enable.Status });
            // Item1 becomes Success and Item2 becomes Status.
            return Ok(new ResponseBase<PingDto>() { Data = new PingDto() { Status = result.Item2, Success = result.Item1 } });
        }
    }
}
