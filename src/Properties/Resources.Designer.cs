namespace SLA_LicenseAgreement.Properties {
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal class Resources {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    resourceMan = new ResourceManager("SLA_LicenseAgreement.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The agreement as RTF text.
        /// </summary>
        internal static string MiveRel_SLA {
            get { return ResourceManager.GetString("MiveRel_SLA", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The vendor key under HKLM.
        /// </summary>
        internal static string regPath {
            get { return ResourceManager.GetString("regPath", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The value under the vendor key that holds 1 once the agreement is accepted.
        /// </summary>
        internal static string registerKey {
            get { return ResourceManager.GetString("registerKey", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The RunOnce key under HKLM.
        /// </summary>
        internal static string runOncePath {
            get { return ResourceManager.GetString("runOncePath", CultureInfo.CurrentUICulture); }
        }

        /// <summary>
        /// The value under the RunOnce key that holds this executable's path.
        /// </summary>
        internal static string RunOnce {
            get { return ResourceManager.GetString("RunOnce", CultureInfo.CurrentUICulture); }
        }
    }
}
