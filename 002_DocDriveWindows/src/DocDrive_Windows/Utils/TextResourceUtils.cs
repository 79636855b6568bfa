/*
 * Reads one entry from the shared ResourceManager, first choosing which culture to pass to the
 * lookup.
 */
using System.Globalization;

namespace DocDrive_Windows.Utils
{
    public class TextResourceUtils
    {
        public static string GetResourceByResourceName(string name)
        {
            CultureInfo ci = CultureInfo.CurrentCulture;
            string lang = ci.TwoLetterISOLanguageName;
            // Only the two-letter language counts, so en-GB gives en and keeps its own culture.
            if (!"ja".Equals(lang, System.StringComparison.InvariantCultureIgnoreCase) &&
                !"en".Equals(lang, System.StringComparison.InvariantCultureIgnoreCase))
            {
                ci = CultureInfo.CreateSpecificCulture("ja");
            }

            // An empty text also counts as missing, so the key is returned.
            if (!string.IsNullOrEmpty(Service.MasterServices.ResourceManager.GetString(name, ci)))
            {
                return Service.MasterServices.ResourceManager.GetString(name, ci);
            }
            return name;
        }
    }
}
