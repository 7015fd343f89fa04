// Stand-in for Mono.Android (Android.Content.Intent): a request to start a screen, naming either
// the activity class (explicit) or an action on an address (implicit), with extras and flags.
using System;
using Android.OS;

namespace Android.Content
{
    /// <summary>
    /// Each setter returns the same intent for chaining. AddFlags ORs its flags into Flags, while
    /// SetFlags replaces them.
    /// </summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent()
        {
        }

        public Intent(Context packageContext, Type type)
        {
            ActivityType = type;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Intent original)
        {
            ActivityType = original.ActivityType;
            Action = original.Action;
            Data = original.Data;
            Package = original.Package;
            Flags = original.Flags;
            Extras = new Bundle(original.Extras);
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; }

        public string Package { get; private set; }

        public ActivityFlags Flags { get; private set; }

        /// <summary>
        /// In this stub Extras is never null, unlike Android, where it stays null until an extra is
        /// put.
        /// </summary>
        public Bundle Extras { get; } = new Bundle();

        internal Type ActivityType { get; }

        public string GetStringExtra(string name) => Extras.GetString(name);

        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);

        public Intent PutExtra(string name, string value)
        {
            Extras.PutString(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            Extras.PutBoolean(name, value);
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }
    }
}
