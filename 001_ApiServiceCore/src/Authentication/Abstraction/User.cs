/*
 * Common base of every user kind, which tags each instance with a UserType set once at
 * construction.
 */
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Authentication.Users;
using System;

namespace ApiService.Core.Authentication.Abstraction
{
    public abstract class User
    {
        public UserType Type { get; }

        protected User()
        {
            // The switch runs in the base constructor but still sees the derived runtime type,
            // because an object's type is fixed before any constructor runs. A User subclass not
            // listed here throws ArgumentOutOfRangeException.
            Type = this switch
            {
                TaskMember _ => UserType.TaskMember,
                TaskClerk _ => UserType.TaskClerk,
                AppleUser _ => UserType.AppleUser,
                SocialMediaMember _ => UserType.SocialMediaMember,
                _ => throw new ArgumentOutOfRangeException(nameof(Type), $"{Type} is not supported."),
            };
        }
    }
}
