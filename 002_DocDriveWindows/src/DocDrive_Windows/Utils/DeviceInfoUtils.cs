using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model.Constant;
using System;

namespace DocDrive_Windows.Utils
{
    public class DeviceInfoUtils
    {
        public static string GetUDID()
        {
            string udid = "";
            if (RegistryUtils.IsRegistryPathExist() && RegistryUtils.IsRegistryKeyExist(
                CommonConst.REGISTRY_PATH, CommonConst.UUID_KEY_REGISTRY
                ))
            {
                udid = RegistryUtils.GetRegistryValue(
                    CommonConst.REGISTRY_PATH, CommonConst.UUID_KEY_REGISTRY
                );
            }
            else
            {
                udid = Guid.NewGuid().ToString("N").Substring(0, 32).ToUpper();
                RegistryUtils.SetRegistryValue(CommonConst.REGISTRY_PATH,
                    CommonConst.UUID_KEY_REGISTRY, udid);
            }

            return udid;
        }


        public static string GetDeviceName()
        {
            return System.Environment.MachineName;
        }


        public static string GetAppID()
        {
            Target target = DocConfigValue.GetTargetDoc();
            string appID = AppID.DOC_DRIVE_STANDARD_APP_ID;

            switch (target)
            {
                case Target.Main:
                    appID = AppID.DOC_DRIVE_STANDARD_APP_ID;
                    break;

                case Target.Zalvozo:
                    appID = AppID.EZALVOZO_APP_ID;
                    break;
                case Target.eTextService:
                    appID = AppID.ETEXT_SERVICE_APP_ID;

                    break;
                case Target.TorsaRo:
                    appID = AppID.TORSARO_APP_ID;
                    break;
                case Target.Taltavik:
                    appID = AppID.TALTAVIK_APP_ID;
                    break;


            }
            return appID;
        }

        public static string GetManagementID()
        {
            Target target = DocConfigValue.GetTargetDoc();
            string managementID = AppID.DOC_DRIVE_STANDARD_APP_ID;
            switch (target)
            {
                case Target.eTextService:
                    managementID = GetAppID();
                    break;
                case Target.TorsaRo:
                    managementID = "medical";
                    break;
                default:
                    managementID = GetAppID();
                    break;
            }

            return managementID;
        }
        public static string GetLoginTenantPath()
        {
            Target target = DocConfigValue.GetTargetDoc();
            string managementLink = @"ixvono/dalratia/login";

            switch (target)
            {
                case Target.eTextService:

                    break;
                case Target.TorsaRo:
                    managementLink = @"ixvono/medical/login";
                    break;
                default:
                    break;
            }
            return managementLink;
        }


        public static string GetKeychain(string loginKey)
        {
            string keychain = "";
            if (RegistryUtils.IsRegistryKeychainExist() && RegistryUtils.IsRegistryKeyExist(
                CommonConst.REGISTRY_KEYCHAIN, CommonConst.KEYCHAIN_KEY_REGISTRY))
            {
                keychain = RegistryUtils.GetRegistryValue(
                    CommonConst.REGISTRY_KEYCHAIN, CommonConst.KEYCHAIN_KEY_REGISTRY
                );
            }
            else
            {
                keychain = GenerateKeychain(loginKey).ToUpper();
                RegistryUtils.SetRegistryValue(CommonConst.REGISTRY_KEYCHAIN,
                    CommonConst.KEYCHAIN_KEY_REGISTRY, keychain);
            }
            return keychain;
        }

        public static string GenerateKeychain(string key)
        {
            string keyData = GetUDID() + key + NextSecureNumber(99);

            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(keyData));
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                builder.Append(hash[i].ToString("x2"));
            }

            return builder.ToString();
        }

        private static int NextSecureNumber(int maxExclusive)
        {
            byte[] bytes = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maxExclusive);
        }
    }
}
