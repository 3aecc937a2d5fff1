/*
 * Gives the current user's settings key its defaults. FixRegistry creates the key if it is absent
 * and writes each value only where it is missing, so settings already saved are kept.
 */
using Microsoft.Win32;

namespace LANNOTRA
{
    public class Registry
    {
        public const string keyPath = @"SOFTWARE\Apps\Dcon_Utility";

        public static RegistryKey CurrentUser
        {
            // Fully qualified because, inside this namespace, the name Registry means this class.
            get { return Microsoft.Win32.Registry.CurrentUser; }
        }

        public static void FixRegistry(string appName)
        {
            RegistryKey key = CurrentUser.CreateSubKey(keyPath);
            SetDefault(key, "Application", appName);
            SetDefault(key, "AutoConfig", System.IO.Path.Combine(Platform.GetAppPath(), "AutoConfig"));
            SetDefault(key, "Remote", System.IO.Path.Combine(Platform.GetAppPath(), "RemoteConfig"));
            SetDefault(key, "LogPath", System.IO.Path.Combine(Platform.GetAppPath(), "logger_report"));
            SetDefault(key, "LogProtocol", "0");
            SetDefault(key, "Language", "English");
            SetDefault(key, "Debug", "0");
            key.Close();
        }

        private static void SetDefault(RegistryKey key, string name, string value)
        {
            // GetValue returns null only for a missing value, so an empty string already stored is
            // left as it is.
            if (key.GetValue(name) == null)
                key.SetValue(name, value);
        }
    }
}
