/*
 * Stores login data as string settings in the CrossSettings store, each property using its own
 * name as the key through CallerMemberName, so AccessToken is kept under "AccessToken". Nothing is
 * cached here: every get reads the store again, every set writes straight through, and a key that
 * was never set reads back as null.
 */
using System.Runtime.CompilerServices;
using Plugin.Settings;

namespace B2bAlvaLixMobilApp.Helpers
{
    public static class Settings
    {
        public static string AccessToken { get => Get(); set => Set(value); }
        public static string Username { get => Get(); set => Set(value); }
        public static string Password { get => Get(); set => Set(value); }
        public static string KullaniciID { get => Get(); set => Set(value); }
        public static string YetkiID { get => Get(); set => Set(value); }
        public static string FirmaID { get => Get(); set => Set(value); }

        static string Get([CallerMemberName] string key = null) => CrossSettings.Current.GetValueOrDefault(key, null);

        static void Set(string value, [CallerMemberName] string key = null) => CrossSettings.Current.AddOrUpdateValue(key, value);
    }
}
