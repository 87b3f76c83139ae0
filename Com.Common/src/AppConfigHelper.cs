using System.Configuration;

namespace Com.Common
{
    /// <summary>
    /// Reads and writes the appSettings of the running program's configuration file. The file is
    /// opened on each call, so every read sees the latest write.
    /// </summary>
    public class AppConfigHelper
    {
        /// <summary>
        /// A missing key reads as null.
        /// </summary>
        public static string GetValueByKey(string key)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var setting = config.AppSettings.Settings[key];
            return setting == null ? null : setting.Value;
        }

        /// <summary>
        /// A missing key is added.
        /// </summary>
        public static void SetValueByKey(string key, string value)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var setting = config.AppSettings.Settings[key];
            if (setting == null)
            {
                config.AppSettings.Settings.Add(key, value);
            }
            else
            {
                setting.Value = value;
            }
            config.Save(ConfigurationSaveMode.Modified);
        }
    }
}
