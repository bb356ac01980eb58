// Stand-in for the installation's configuration, which can't be had here.
namespace Sage.Configuration.Sql
{
    public static class EnterpriseInstallationInfo
    {
        /// <summary>
        /// True when the environment variable SQLVERIFIER_ENTERPRISE is "true"
        /// </summary>
        public static bool IsEnterpriseInstallationMode
        {
            get { return System.Environment.GetEnvironmentVariable("SQLVERIFIER_ENTERPRISE") == "true"; }
        }
    }
}
