/*
 * Represents a stored refresh token keyed by Id and tied to a user name and role. The two-argument
 * constructor creates new tokens with a random Guid id, random Guid text as the token and an
 * expiry one month ahead. SetUsed marks a token as consumed, and isExpire compares the current
 * local time with its expiry.
 */
using Microsoft.EntityFrameworkCore;

namespace MetaHypervisor.Core.Entities
{
    [PrimaryKey(nameof(Id))]
    public class RefreshToken
    {
        public Guid Id { get; init; }

        public string Name { get; init; }

        public string Role { get; init; }
        public string Token { get; init; }

        public  DateTime CreateTime { get; init; }
        public DateTime? UpdateTime { get; private set; } = null;

        public DateTime ExpiryDate{ get; private set; }

        public bool IsUsed { get; private set; }

        /// <summary>
        /// Callable only from inside the class, which leaves Name, Role and Token null.
        /// </summary>
        private RefreshToken()
        { }

        /// <summary>
        /// SetUsed
        /// </summary>
        /// <returns></returns>
        public RefreshToken SetUsed()
        {
            // Marking a token as used also stamps UpdateTime, and a second call moves that stamp
            // again.
            IsUsed = true;
            UpdateTime = DateTime.Now;
            return this;
        }
        /// <summary>
        /// isExpire
        /// </summary>
        /// <returns></returns>
        public bool isExpire()
        {
            // The check is strictly later, so at exactly ExpiryDate the token still counts as
            // unexpired.
            return DateTime.Now > ExpiryDate;
        }

        /// <summary>
        /// RefreshToken
        /// </summary>
        /// <param name="name"></param>
        /// <param name="role"></param>
        public RefreshToken(string name ,string role) : this(Guid.NewGuid(),name,role, Guid.NewGuid().ToString(), DateTime.Now.AddMonths(1))
        {
            Name = name;
            Role = role;
        }
        /// <summary>
        /// RefreshToken
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="token"></param>
        /// <param name="expiryDate"></param>
        public RefreshToken(Guid id,string name,string role ,string token, DateTime expiryDate)
        {
            Id = id;
            Name= name;
            Role= role;
            Token = token;
            ExpiryDate = expiryDate;
            IsUsed = false;
            // Creation time uses local time, matching the expiry computed by the short constructor
            // and the comparison in isExpire.
            CreateTime = DateTime.Now;
        }
      
    }
}
