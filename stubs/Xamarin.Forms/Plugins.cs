// Stand-ins for the plug-ins Xam.Plugins.Settings (kept in a file), Xam.Plugins.Messaging (a call is printed) and OneSignal (tags kept).
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public class CrossSettings : ISettings
    {
        public static ISettings Current { get; } = new CrossSettings();
        static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "settings.json");

        Dictionary<string, string> Values => File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new();

        public string GetValueOrDefault(string key, string defaultValue) => Values.GetValueOrDefault(key, defaultValue);

        public bool AddOrUpdateValue(string key, string value)
        {
            var values = Values;
            values[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            return true;
        }
    }
}

namespace Plugin.Messaging
{
    public class CrossMessaging
    {
        public static CrossMessaging Current { get; } = new CrossMessaging();
        public PhoneCallTask PhoneDialer { get; } = new PhoneCallTask();
    }

    public class PhoneCallTask
    {
        /// <summary>
        /// Always true here, and MakePhoneCall only prints the number, whereas the plug-in checks
        /// the device and opens its dialer.
        /// </summary>
        public bool CanMakePhoneCall => true;

        public void MakePhoneCall(string number) => Console.WriteLine("calling " + number);
    }
}

namespace Com.OneSignal
{
    public class OneSignal
    {
        public static OneSignal Current { get; } = new OneSignal();
        public Dictionary<string, string> Tags { get; } = new();

        /// <summary>
        /// The app id is ignored and EndInit does nothing.
        /// </summary>
        public OneSignal StartInit(string appId) => this;

        public void EndInit() { }

        public void SendTag(string key, string value) => Tags[key] = value;
    }
}
