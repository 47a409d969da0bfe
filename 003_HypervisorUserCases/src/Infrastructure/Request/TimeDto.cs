/*
 * Request body with time zone, date text, server path, and a flag selecting automatic mode.
 */
using System;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class TimeDto
    {
        public string TimeZone { get; set; }

        public string Date { get; set; }

        public string ServerPath { get; set; }

        public bool IsAuto { get; set; }
    }
}
