/*
 * Request body for changing one push setting, which can be compared field by field against a
 * stored entity.
 */
using Hypervisor.Core.Entities;
using Hypervisor.Core.Enums;

namespace Hypervisor.UserCases.Infrastructure.Request
{
    public class UpdateMesPushConfig : IEquatable<MesPushConfig>
    {
        public int Id { get; set; }

        public bool IsInStation { get; set; }
        public bool IsEmail { get; set; }

        public MesPushCycle Cycle { get; set; }

        // 只重写 Equals 方法
        public bool Equals(MesPushConfig? other)
        {
            // A null entity never counts as equal.
            if (other == null)
            {
                return false;
            }
            // All four fields must match, so the same Id with a different cycle or flag is
            // unequal.
            return Id == other.Id &&
                   IsInStation == other.IsInStation &&
                   Cycle == other.Cycle&&
                   other.IsEmail==IsEmail;
        }
    }
}
