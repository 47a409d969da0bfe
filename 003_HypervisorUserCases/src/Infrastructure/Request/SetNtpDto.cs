/*
 * Request body holding a time zone string and a server path string.
 */
using System;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class SetNtpDto
    {
        public string TimeZone { get; set; }

        public string ServerPath { get; set; }
    }
}
