/*
 * Read-only profile of a Facebook user in which only Token can be set and Birthday is nullable.
 */
using System;

namespace NORRATEC.Interfaces
{
    public interface IFacebookUser
    {
        string Id { get; }

        string Name { get; }

        string LastName { get; }

        string Gender { get; }

        string Email { get; }

        DateTime? Birthday { get; }

        string Token { get; set; }
    }
}
