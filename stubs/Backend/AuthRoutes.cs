// Stand-in backend: sign-up, logins (answered 201 Created with tokens), token refresh, Apple and
// social sign-in, phone codes, login validation, current user, clerks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Backend
{
    public static partial class BackendServer
    {
        /// <summary>MemberModel fields a member may write at sign-up and profile update.</summary>
        private static readonly string[] ProfileFields =
        {
            "ABN", "Birthday", "City", "CompanyName", "EmailAddress", "HomePhone", "HomeVenueNo", "MemberName", "MemberSurname",
            "MobilePhone", "MobilePhoneCountryId", "Nationality", "Sex", "SexId", "ShowCompanyName", "State", "StreetAddress",
            "StreetAddress2", "FavoriteLocationId", "PostCode", "IsSMSMarketingAllowed", "ReceivePromo", "AppleUserId",
        };

        /// <summary>Request field names that carry a MemberModel field under another name.</summary>
        private static readonly Dictionary<string, string> ProfileAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["Name"] = "MemberName", ["Surname"] = "MemberSurname", ["IsMarketingAccepted"] = "ReceivePromo",
        };

        private static void MapAuth(RouteGroupBuilder v3, Store s)
        {
            v3.MapPost("auth/member/signup", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var email = Str(b, "EmailAddress");
                    if (string.IsNullOrWhiteSpace(email)) return Fail(400, "email is required");
                    if (MemberByEmail(s, email) != null) return Fail(409, "email already registered");
                    var error = PolicyError(s, Str(b, "NewPassword"));
                    if (error != null) return Fail(400, error);
                    return LoggedIn(s, "member", CreateMember(s, b).Id);
                }
            });

            v3.MapPost("auth/member/login", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var m = FindMember(s, Str(b, "Login"), Int(b, "LoginType"), Int(b, "MobilePhoneCountryId"));
                    if (m == null || m.Password == null || m.Password != Str(b, "Password")) return Fail(401, "wrong login or password");
                    if (!Bool(m.Model, "IsActive")) return Fail(403, "member is not active");
                    return LoggedIn(s, "member", m.Id);
                }
            });

            // The stand-in cannot ask the social network who a token belongs to: the access token
            // names the social media user (the id linked by members/social).
            v3.MapPost("auth/member/socialMediaLogin", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    return s.SocialLinks.TryGetValue(SocialKey(Str(b, "AccessToken"), Int(b, "AppId")), out var m)
                        ? LoggedIn(s, "member", m.Id)
                        : Fail(401, "no member linked to this social media user");
                }
            });

            v3.MapPost("auth/member/apple", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var userId = Str(b, "UserId");
                    if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(Str(b, "Token"))) return Fail(400, "Apple user id and token are required");
                    var m = s.Members.Values.FirstOrDefault(x => Str(x.Model, "AppleUserId") == userId);
                    var email = Str(b, "Email");
                    if (m == null && email != null && (m = MemberByEmail(s, email)) != null) m.Model["AppleUserId"] = userId;
                    if (m == null)
                    {
                        m = CreateMember(s, new JsonObject { ["EmailAddress"] = email, ["MemberName"] = Str(b, "Name"), ["MemberSurname"] = Str(b, "FamilyName"), ["AppleUserId"] = userId });
                    }

                    return LoggedIn(s, "member", m.Id);
                }
            });

            v3.MapPost("auth/refreshToken/{refreshToken:guid}", (Guid refreshToken) =>
            {
                lock (s.Gate)
                {
                    if (!s.RefreshTokens.Remove(refreshToken, out var session)) return Fail(401, "unknown refresh token");
                    return LoggedIn(s, session.Kind, session.Id);
                }
            });

            // The code an SMS would carry is the seed's TemporaryCode.
            v3.MapPost("auth/temporaryCode", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (string.IsNullOrWhiteSpace(Str(b, "MobilePhone"))) return Fail(400, "mobile phone is required");
                    s.PhoneCodes[PhoneKey(b)] = Str(s.Seed, "TemporaryCode");
                    return Ok(true);
                }
            });

            v3.MapPut("auth/temporaryCode", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var key = PhoneKey(b);
                    if (!s.PhoneCodes.TryGetValue(key, out var code) || code != Str(b, "Code")) return Ok(false);
                    s.PhoneCodes.Remove(key);
                    foreach (var m in s.Members.Values.Where(x => Str(x.Model, "MobilePhone") == Str(b, "MobilePhone")))
                    {
                        m.Model["IsMobileValidated"] = true;
                    }

                    return Ok(true);
                }
            });

            v3.MapPost("auth/member/validateLogin", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var m = FindMember(s, Str(b, "Login"), Int(b, "LoginType"), Int(b, "MobilePhoneCountryId"));
                    return Ok(new
                    {
                        Id = m?.Id,
                        IsMobileValidated = m != null && Bool(m.Model, "IsMobileValidated"),
                        IsEmailValidated = m != null && Bool(m.Model, "IsEmailValidated"),
                        IsOnlineRegistered = m != null && Bool(m.Model, "IsOnlineRegistered"),
                    });
                }
            });

            v3.MapGet("auth/member/currentUser", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    return Ok(new
                    {
                        AuthContextType = 2,
                        IsAuthenticated = true,
                        UserId = m.Id,
                        MemberId = m.Id,
                        MemberCardNumber = Lng(m.Model, "MemberCardNumber"),
                        AuthNiceName = $"{Str(m.Model, "MemberName")} {Str(m.Model, "MemberSurname")}".Trim(),
                        Email = Str(m.Model, "EmailAddress"),
                        LoyaltyAppId = Int(s.Seed["LoyaltyApp"], "Id"),
                    });
                }
            });

            v3.MapPost("auth/member/resendEmailConfirmation", async (HttpContext c) => { return await SendMemberEmail(c, s, "EmailConfirmation"); });
            v3.MapPost("auth/member/resendForgotPasswordEmail", async (HttpContext c) => { return await SendMemberEmail(c, s, "ForgotPassword"); });

            v3.MapPost("auth/clerk/login", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var clerk = FindClerk(s, Str(b, "Login"), Int(b, "LoginType"));
                    if (clerk == null || Str(clerk, "ClerkPassword") != Str(b, "Password")) return Fail(401, "wrong login or password");
                    if (!Bool(clerk, "IsActive")) return Fail(403, "clerk is not active");
                    return LoggedIn(s, "clerk", Lng(clerk, "ClerkId"));
                }
            });

            v3.MapPost("auth/clerk/validateLogin", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    return Ok(new { IsEmailUnique = FindClerk(s, Str(b, "Login"), Int(b, "LoginType")) == null });
                }
            });

            v3.MapGet("auth/clerk/currentUser", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Session(c, s) is not { Kind: "clerk" } session || !s.Clerks.TryGetValue(session.Id, out var clerk)) return NoUser();
                    return Ok(new
                    {
                        AuthContextType = 1,
                        IsAuthenticated = true,
                        IsAdministrator = Bool(clerk, "IsAdministrator"),
                        AuthNiceName = $"{Str(clerk, "ClerkName")} {Str(clerk, "ClerkSurname")}",
                        UserId = session.Id,
                        GroupId = Int(clerk, "ClerkGroupId"),
                        Email = Str(clerk, "Email"),
                        Venues = new[] { Int(clerk, "HomeVenueNo") },
                        Locations = s.Objects("Locations").Where(x => Int(x, "VenueNo") == Int(clerk, "HomeVenueNo")).Select(x => Int(x, "LocationNo")),
                        Timestamp = DateTime.Now,
                    });
                }
            });

            v3.MapGet("clerks/{id:long}", (long id) =>
            {
                lock (s.Gate)
                {
                    if (!s.Clerks.TryGetValue(id, out var clerk)) return NotFound("clerk");
                    var view = (JsonObject)clerk.DeepClone();
                    view.Remove("ClerkPassword");
                    return Ok(view);
                }
            });

            v3.MapPut("clerks/{id:long}/updateMobilePushNotificationsPermission", async (long id, HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (!s.Clerks.TryGetValue(id, out var clerk)) return NotFound("clerk");
                    clerk["IsMobilePushNotificationsAllowed"] = Bool(b, "IsAllowed");
                    return Ok(true);
                }
            });
        }

        private static IResult LoggedIn(Store s, string kind, long id)
        {
            var (access, refresh) = s.Issue(kind, id);
            return Ok(new { AccessToken = access, RefreshToken = refresh }, 201);
        }

        private static Session Session(HttpContext c, Store s)
        {
            var header = c.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) && s.Tokens.TryGetValue(header.Substring(7).Trim(), out var session) ? session : null;
        }

        /// <summary>The member the bearer token names, or null.</summary>
        private static Member Me(HttpContext c, Store s) => s.MemberOf(Session(c, s));

        private static Member MemberByEmail(Store s, string email) =>
            s.Members.Values.FirstOrDefault(x => string.Equals(Str(x.Model, "EmailAddress"), email, StringComparison.OrdinalIgnoreCase));

        /// <summary>Login types: 0 member id, 1 mobile phone (with country), 3 email, 4 member card number.</summary>
        private static Member FindMember(Store s, string login, int loginType, int countryId)
        {
            if (string.IsNullOrEmpty(login)) return null;
            return loginType switch
            {
                0 => long.TryParse(login, out var id) && s.Members.TryGetValue(id, out var m) ? m : null,
                1 => s.Members.Values.FirstOrDefault(x => Str(x.Model, "MobilePhone") == login && (countryId == 0 || Int(x.Model, "MobilePhoneCountryId") == countryId)),
                3 => MemberByEmail(s, login),
                4 => s.Members.Values.FirstOrDefault(x => Str(x.Model, "MemberCardNumber") == login),
                _ => null,
            };
        }

        /// <summary>Login types: 0 email, 1 clerk id, 2 clerk alpha name.</summary>
        private static JsonObject FindClerk(Store s, string login, int loginType) =>
            s.Clerks.Values.FirstOrDefault(x => loginType switch
            {
                0 => string.Equals(Str(x, "Email"), login, StringComparison.OrdinalIgnoreCase),
                1 => Str(x, "ClerkId") == login,
                2 => string.Equals(Str(x, "ClerkAlphaName"), login, StringComparison.OrdinalIgnoreCase),
                _ => false,
            });

        private static string PhoneKey(JsonObject b) => $"{Int(b, "MobilePhoneCountryId")}:{Str(b, "MobilePhone")}";

        private static string SocialKey(string socialMediaId, int appId) => $"{appId}:{socialMediaId}";

        /// <summary>The sign-up password policy of the seed, or null when the password keeps it.</summary>
        private static string PolicyError(Store s, string password)
        {
            var p = s.Seed["MemberSignUpPolicy"]?["PasswordPolicy"];
            if (string.IsNullOrEmpty(password)) return "password is required";
            if (password.Length < Int(p, "MinLength")) return $"password needs at least {Int(p, "MinLength")} characters";
            if (Int(p, "MaxLength") > 0 && password.Length > Int(p, "MaxLength")) return $"password may have at most {Int(p, "MaxLength")} characters";
            if (password.Count(char.IsUpper) < Int(p, "UpperCaseCount")) return "password needs more upper-case letters";
            if (password.Count(char.IsLower) < Int(p, "LowerCaseCount")) return "password needs more lower-case letters";
            if (password.Count(char.IsDigit) < Int(p, "NumeralCount")) return "password needs more digits";
            if (password.Count(x => !char.IsLetterOrDigit(x) && !char.IsWhiteSpace(x)) < Int(p, "SpecialCharacterCount")) return "password needs more special characters";
            if (!Bool(p, "AllowSpaces") && password.Any(char.IsWhiteSpace)) return "password may not hold spaces";
            return null;
        }

        private static void CopyProfile(JsonObject from, JsonObject model)
        {
            foreach (var (key, value) in from)
            {
                var name = ProfileAliases.TryGetValue(key, out var alias) ? alias : ProfileFields.FirstOrDefault(f => string.Equals(f, key, StringComparison.OrdinalIgnoreCase));
                if (name != null && value != null) model[name] = value.DeepClone();
            }
        }

        /// <summary>A new member with the seed's member defaults (tier, points, free products, vouchers, rewards...).</summary>
        private static Member CreateMember(Store s, JsonObject request)
        {
            var d = s.Seed["MemberDefaults"];
            var id = s.NextMemberId();
            var model = new JsonObject(NodeOptions)
            {
                ["MemberId"] = id,
                ["MemberCardNumber"] = Lng(s.Seed, "StartCardNumber") + id,
                ["TierId"] = Int(d, "TierId"),
                ["MemberGroupId"] = Int(d, "MemberGroupId"),
                ["MemberGroup"] = Str(d, "MemberGroup"),
                ["IsActive"] = true,
                ["IsOnlineRegistered"] = true,
                ["IsEmailValidated"] = false,
                ["IsMobileValidated"] = false,
                ["HasAccount"] = true,
                ["CreatedDate"] = DateTime.Now,
                ["MobilePhoneCountryId"] = 0,
            };
            CopyProfile(request, model);
            JsonObject Own(JsonObject x)
            {
                var o = (JsonObject)x.DeepClone();
                o["MemberId"] = id;
                return o;
            }

            var m = new Member
            {
                Id = id,
                Model = model,
                Password = Str(request, "NewPassword"),
                FreeProducts = Objects(d["FreeProducts"]).Select(Own).ToList(),
                Vouchers = Objects(d["Vouchers"]).Select(Own).Select(x => { x["MemberCardNumber"] = model["MemberCardNumber"].DeepClone(); return x; }).ToList(),
                Rewards = Objects(d["Rewards"]).Select(Own).ToList(),
                LoyaltyProducts = Objects(d["LoyaltyProducts"]).Select(Own).ToList(),
                Transactions = Objects(d["Transactions"]).Select(Own).ToList(),
            };
            m.Points = Dec(d, "MemberPoints");
            foreach (var (provider, balance) in d["Balances"].AsObject())
            {
                m.Balances[provider] = (decimal)balance;
            }

            s.Members[id] = m;
            return m;
        }

        /// <summary>The member as MemberModel, with the account balance of the first account provider.</summary>
        private static JsonObject View(Member m)
        {
            var view = (JsonObject)m.Model.DeepClone();
            view["AccountBalance"] = m.Balances.Values.FirstOrDefault();
            return view;
        }

        private static async System.Threading.Tasks.Task<IResult> SendMemberEmail(HttpContext c, Store s, string kind)
        {
            var b = await Body(c);
            lock (s.Gate)
            {
                var m = MemberByEmail(s, Str(b, "MemberEmail"));
                if (m == null) return NotFound("member");
                s.Outbox.Add(new JsonObject { ["Kind"] = kind, ["To"] = Str(m.Model, "EmailAddress") });
                return Ok(true);
            }
        }
    }
}
