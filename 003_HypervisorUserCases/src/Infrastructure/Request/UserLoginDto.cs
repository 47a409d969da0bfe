/*
 * Login request whose two fields must both be supplied.
 */
using System.ComponentModel.DataAnnotations;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class UserLoginDto
    {
        /// <summary>
        /// 用户名
        /// </summary>
        [Required]
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// 口令密码
        /// </summary>
        [Required]
        public string Password { get; set; } = string.Empty;
    }
}
