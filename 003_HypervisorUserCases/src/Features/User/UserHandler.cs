/*
 * Lists system users and issues signed JWT access tokens together with refresh tokens. LoginAsync
 * checks the password through ISystemInfoService, builds an HMAC-SHA256 token from JwtOptions and
 * asks UserManager for a refresh token. RefreshAsync checks a stored refresh token, marks it used
 * and issues a fresh pair. Each flow ends with one SaveChangesAsync on the shared db context,
 * after the UserManager calls. Login always grants the fixed role Admin, and refresh copies the
 * role stored with the token.
 */
using AutoMapper;
using AutoMapper.Internal.Mappers;
using Hypervisor.Core.Common.Options;
using Hypervisor.Core.LowServices;
using Hypervisor.Core.Models;
using Hypervisor.Core.Resources;
using Hypervisor.UserCases.Infrastructure.Response;
using Hypervisor.UserCases.Infrastructure.Results;
using MetaHypervisor.Core;
using MetaHypervisor.Core.Entities;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Hypervisor.Core.Managers;

namespace Hypervisor.UserCases.Features.User
{
    public class UserHandler:IUserHandler
    {
        private IHypervisorDbContext _dbContext;
        private readonly IOptionsSnapshot<JwtOptions> _options;
        private readonly ISystemInfoService _service;
        private readonly IStringLocalizer<SharedResources> _stringLocalizer;
        private UserManager _userManager;
        public UserHandler(IHypervisorDbContext dbContext,IOptionsSnapshot<JwtOptions> options,ISystemInfoService service,
            IStringLocalizer<SharedResources> stringLocalizer,UserManager userManager)
        {
            _dbContext = dbContext;
            _options = options;
            _service = service;
            _stringLocalizer = stringLocalizer;
            _userManager = userManager;
        }
        public async Task<ResponseBase<List<UserDto>>> GetUserListAsync()
        {
            // The tuple's second item holds the users. Only a successful result is copied; on
            // failure the response still has an empty list, so callers see the same thing as when
            // there are no users.
            var result= await _service.GetUserListAsync();
            var response = new ResponseBase<List<UserDto>> { Data=new List<UserDto>()};
            if (result.Success)
            {
                foreach(var user in result.Item2)
                {
                    response.Data.Add(new UserDto { Id=user.Uid, Name=user.UserName});
                }
            }
            return response;
        }
        public async Task<ResponseBase<UserLoginResponseDto>> LoginAsync(string userName, string pwd)
        {
            // System info is fetched before the password check, so it is requested even when the
            // login fails.
            var systemInfo = await _service.GetSystemInfoAsync();
            bool isPasswordValid = await _service.CheckUserPassword(userName, pwd);
            if (!isPasswordValid)
            {
                // A wrong user name and a wrong password both give Code -1 with the same localized
                // message.
                return new ResponseBase<UserLoginResponseDto>
                {
                    Data = new UserLoginResponseDto { LoginResult = false },
                    Code = -1,
                    Message = _stringLocalizer["账号或密码错误"]
                };
            }
            else
            {
                // IOptionsSnapshot supplies the JWT settings as they stand for the current scope.
                var jwtOptions = _options.Value;
                var role = "Admin";
                var claims = new Claim[]
                {
                    new Claim(ClaimTypes.Name, userName),
                    new Claim(ClaimTypes.Role, role),
                };
                var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwtOptions.SecretKey));
                var creds = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);

                // The token is valid from now until now plus ExpireMinutes, measured in local
                // time. For example, "30" gives a 30-minute token. double.Parse uses the current
                // culture and throws if the setting is not a number.
                var tokenOptions = new JwtSecurityToken(
                jwtOptions.Issuer,
                jwtOptions.Audience,
                claims,
                DateTime.Now,
                DateTime.Now.AddMinutes(double.Parse(jwtOptions.ExpireMinutes)),
                signingCredentials: creds);
                var tokenHandler = new JwtSecurityTokenHandler();
                var tokenStr = tokenHandler.WriteToken(tokenOptions);
                // A refresh token is recorded for the same name and role. If none comes back, the
                // null-coalesce below returns an empty string instead of failing.
                var refreshToken = await _userManager.AddTokenAsync(userName, role);
                // Saves the context after the refresh token has been added through UserManager.
                await _dbContext.SaveChangesAsync(default);
                return new ResponseBase<UserLoginResponseDto>
                {
                    Code = 0,
                    Message = _stringLocalizer["登录成功"],
                    Data = new UserLoginResponseDto
                    {
                        LoginResult = true,
                        Token = tokenStr,
                        MachineType = systemInfo.MachineType,
                        RefreshToken=refreshToken?.Token ?? "",
                    }
                };
            }
        }

        public async Task<ResponseBase<UserLoginResponseDto>> RefreshAsync(string refreshToken)
        {
            // Starts as a failed result with Code 0. Each rejection below appends its localized
            // reason to the still-null Message, so only that text remains.
            var result = new ResponseBase<UserLoginResponseDto> { Code = 0, Data = new UserLoginResponseDto {  LoginResult = false, Token = "", RefreshToken = ""} };
            // The checks run in this order: token missing, already used, then expired. Only the
            // first reason that applies is reported.
            RefreshToken? userToken = await _userManager.GetRefreshTokenAsync(refreshToken);
            if (userToken == null)
            {
                result.Message += _stringLocalizer["refresh token 不存在"];
                return result;
            }
            if( userToken.IsUsed)
            {
                result.Message += _stringLocalizer["refresh token 已被使用"];
                return result;
            }
            if (userToken.isExpire())
            {
                result.Message += _stringLocalizer["refresh token 已过期"];
                return result;
            }
            var jwtOptions = _options.Value;            
            var key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(jwtOptions.SecretKey));
            var creds = new SigningCredentials(key, SecurityAlgorithms.HmacSha256);
            // The claims come from the stored token's Name and Role, not from the fixed Admin role
            // used at login.
            var claims = new Claim[]
                {
                    new Claim(ClaimTypes.Name,userToken.Name),
                    new Claim(ClaimTypes.Role, userToken.Role),
                };
            var tokenOptions = new JwtSecurityToken(
                jwtOptions.Issuer,
                jwtOptions.Audience,
                claims,
                DateTime.Now,
                DateTime.Now.AddMinutes(double.Parse(_options.Value.ExpireMinutes)),
                signingCredentials: creds);
            var tokenHandler = new JwtSecurityTokenHandler();
            var tokenStr = tokenHandler.WriteToken(tokenOptions);
            // Marking the old token used before adding the new one makes each refresh token
            // single-use, and the one save call below commits both changes together.
            userToken.SetUsed();
            var newRefreshToken = await _userManager.AddTokenAsync(userToken.Name, userToken.Role);
            await _dbContext.SaveChangesAsync(default);
            result = new ResponseBase<UserLoginResponseDto>
            {
                Code = 0,
                Message = _stringLocalizer["登录成功"],
                Data = new UserLoginResponseDto
                {
                     LoginResult = true,
                     Token = tokenStr,
                     MachineType = (await _service.GetSystemInfoAsync()).MachineType,
                     RefreshToken = newRefreshToken?.Token ?? "",                    
                }
            };            
            return result;
        }
    }
}
