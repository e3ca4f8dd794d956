namespace SOLNOTEC.License
{
    /// <summary>
    /// Licence files kept beside the driver's data. isDevelopment() only tells whether a development licence file is
    /// present; it grants no licence.
    /// </summary>
    public static class SOLNOTECLicenseFiles
    {
        public const string developmentFile = "development.license";

        public static bool isDevelopment()
        {
            return Support.SOLNOTECFile.Exists(Support.SOLNOTECFile.getSOLNOTECDirectory, developmentFile);
        }
    }
}
