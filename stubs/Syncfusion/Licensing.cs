/*
 * Stand-in for Syncfusion.Licensing (not served). It is a licence check and stays in force: it
 * accepts no key and always refuses, saying why.
 */
namespace Syncfusion.Licensing
{
    public enum Platform
    {
        ASPNET
    }

    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }

        public static bool ValidateLicense(Platform platform, out string message)
        {
            message = "No licence: this stand-in of Syncfusion.Licensing accepts no key.";
            return false;
        }
    }
}
