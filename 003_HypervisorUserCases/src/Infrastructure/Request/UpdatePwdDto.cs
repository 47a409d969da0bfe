/*
 * Request body carrying the old password and the new password as strings.
 */
namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class UpdatePwdDto
    {
        public string OldPassword { get; set; }

        public string NewPassword { get; set; }
    }
}
