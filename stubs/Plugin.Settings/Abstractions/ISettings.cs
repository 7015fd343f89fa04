// Stand-in for Plugin.Settings.Abstractions.ISettings: the app's key/value settings store, with the
// members the app calls (bool, string and int values).
namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool GetValueOrDefault(string key, bool defaultValue);

        string GetValueOrDefault(string key, string defaultValue);

        int GetValueOrDefault(string key, int defaultValue);

        bool AddOrUpdateValue(string key, bool value);

        bool AddOrUpdateValue(string key, string value);

        bool AddOrUpdateValue(string key, int value);
    }
}
