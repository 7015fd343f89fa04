using System;
using Android.Content.PM;

namespace NORRATEC.Android.Shared.EventArguments
{
    /// <summary>
    /// The answer for one permission of a permission request.
    /// </summary>
    public class PermissionRequestResultArgs : EventArgs
    {
        public PermissionRequestResultArgs(string permission, Permission result)
        {
            Permission = permission;
            Result = result;
        }

        public string Permission { get; }

        public Permission Result { get; }
    }
}
