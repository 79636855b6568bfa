using System;
using System.Configuration;
using System.Drawing;
using MetroFramework;
using DocDrive_Windows.Utils;

namespace DocDrive_Windows.DocConfig
{
    /// <summary>
    /// Build-wide values read once from the appSettings of App.config: which target and product
    /// this build is, where the web API, the service log and the analytics hits go, the app
    /// version and the theme colours. The URLs stay settable so a run can point them elsewhere.
    /// </summary>
    public static class DocConfigValue
    {
        public const string DATE_FORMAT = "yyyyMMddHHmmss";

        /// <summary>Base URL of the web API, ending in "/".</summary>
        public static string SERVER_URL = Setting("ServerURL", "");

        /// <summary>Base URL of the service-log server; APIManager.LOG_PATH is appended.</summary>
        public static string LOG_SERVER_URL = Setting("LogServerURL", "");

        /// <summary>Where analytics hits are posted; empty sends none.</summary>
        public static string ANALYTICS_URL = Setting("AnalyticsURL", "");

        public static string ANALYTICS_TRACKING_ID = Setting("AnalyticsTrackingID", "");

        public static readonly MetroColorStyle THEMES_BAR_COLOR = (MetroColorStyle)Enum.Parse(typeof(MetroColorStyle), Setting("ThemeBarColor", "Blue"));

        public static readonly Color THEMES_COLOR = ColorTranslator.FromHtml(Setting("ThemeColor", "#00AEDB"));

        public static readonly Color THEMES_COLOR_ACTIVE = ColorTranslator.FromHtml(Setting("ThemeColorActive", "#0086A9"));

        private static readonly Target TARGET = (Target)Enum.Parse(typeof(Target), Setting("Target", "Main"));

        private static readonly Product PRODUCT = (Product)Enum.Parse(typeof(Product), Setting("Product", "Staging"));

        public static Target GetTargetDoc()
        {
            return TARGET;
        }

        public static Product GetProductDoc()
        {
            return PRODUCT;
        }

        public static string getAppVersion()
        {
            return Setting("AppVersion", "");
        }

        public static string getOSVersion()
        {
            return Environment.OSVersion.VersionString;
        }

        /// <summary>A link scheme belongs to this build when it is the target's app id.</summary>
        public static bool isTargetScheme(string scheme)
        {
            return scheme != null && scheme.TrimEnd(':', '/').Equals(DeviceInfoUtils.GetAppID(), StringComparison.OrdinalIgnoreCase);
        }

        private static string Setting(string key, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[key];
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }
    }
}
