using DocDrive_Windows.Model.Constant;
using Microsoft.Win32;
using System.Linq;

namespace DocDrive_Windows.Utils
{
    public class RegistryUtils
    {
        public static string GetRegistryValue(string subKey, string value)
        {
            return Registry.CurrentUser.OpenSubKey(subKey).GetValue(value).ToString();
        }

        public static bool IsRegistryPathExist()
        {
            if (Registry.CurrentUser.OpenSubKey(CommonConst.REGISTRY_PATH) == null)
            {
                return false;
            }
            else
            {
                return Registry.CurrentUser.OpenSubKey(CommonConst.REGISTRY_PATH).GetValueNames().Count() > 0
                    ? true
                    : false;
            }
        }

        public static bool IsRegistryKeychainExist()
        {
            if (Registry.CurrentUser.OpenSubKey(CommonConst.REGISTRY_KEYCHAIN) == null)
            {
                return false;
            }
            else
            {
                return Registry.CurrentUser.OpenSubKey(CommonConst.REGISTRY_KEYCHAIN).GetValueNames().Count() > 0
                    ? true
                    : false;
            }
        }

        public static bool IsRegistryKeyExist(string subKey, string value)
        {
            return !Registry.CurrentUser.OpenSubKey(subKey).GetValue(value, "NULL").ToString().Equals("NULL");
        }

        public static void SetRegistryValue(string subKey, string key, string value)
        {
            Registry.CurrentUser.CreateSubKey(subKey).SetValue(key, value);
        }
    }
}
