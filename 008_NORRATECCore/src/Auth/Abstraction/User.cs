/*
 * Base of every logged-in user kind; it holds the token pair and maps each concrete subclass to a
 * UserType value.
 */
using System;
using NORRATEC.Core.Auth.Enums;
using NORRATEC.Core.Auth.Users;

namespace NORRATEC.Core.Auth.Abstraction
{
    public abstract class User
    {
        /// <summary>
        /// The internal setter lets this assembly swap the tokens after a refresh, while code
        /// outside the assembly can only read them.
        /// </summary>
        public AuthData AuthData { get; internal set; }

        public UserType UserType
        {
            get
            {
                // Matching is by type pattern, so a class derived from TaskMember also reports
                // TaskMember, and any unlisted subclass throws.
                switch (this)
                {
                    case TaskClerk _:
                        return UserType.TaskClerk;
                    case SocialMediaMember _:
                        return UserType.SocialMediaMember;
                    case AppleUser _:
                        return UserType.AppleUser;
                    case TaskMember _:
                        return UserType.TaskMember;
                    default:
                        throw new Exception("Unknown user type.");
                }
            }
        }

        protected User(AuthData authData)
        {
            AuthData = authData;
        }
    }
}
