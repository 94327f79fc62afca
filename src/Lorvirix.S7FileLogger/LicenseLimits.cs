using Lorvirix;

/// <summary>
/// Limits that depend on the licence edition. With no licence present, the lowest tier values are
/// used.
/// </summary>
static class LicenseLimits
{
    public static bool HasAdvancedLicense()
    {
        var license = LicensedApplication.GetLicense();
        return license != null && license.Edition >= Edition.Advanced;
    }

    public static bool IsExpertLicense()
    {
        var license = LicensedApplication.GetLicense();
        return license != null && license.Edition == Edition.Expert;
    }

    public static bool IsNotBasicLicense()
    {
        var license = LicensedApplication.GetLicense();
        return license != null && license.Edition >= Edition.Advanced;
    }

    public static bool IsNotBasicEdition()
    {
        var license = LicensedApplication.GetLicense();
        return license != null && license.Edition >= Edition.Advanced;
    }

    public static bool HasAdvancedLicenseOrHigher()
    {
        var license = LicensedApplication.GetLicense();
        return license != null && license.Edition >= Edition.Advanced;
    }

    /// <summary>
    /// 4 for Basic or no licence, 16 for Advanced, and 256 for Expert.
    /// </summary>
    public static short GetFlagLimit()
    {
        var license = LicensedApplication.GetLicense();
        if (license != null)
        {
            if (license.Edition == Edition.Advanced)
                return 16;
            if (license.Edition == Edition.Expert)
                return 256;
        }

        return 4;
    }

    public static short GetRecordLimit()
    {
        var license = LicensedApplication.GetLicense();
        // An evaluation licence is capped like having no licence at all.
        if (license == null || license.IsEvaluation)
            return 100;

        return 500;
    }

    public static short GetIntervalLimit()
    {
        var license = LicensedApplication.GetLicense();
        // Below Advanced the limit is 1. Advanced and above, or having no licence, gives no
        // practical limit.
        if (license != null)
        {
            if (license.Edition < Edition.Advanced)
                return 1;
        }

        return short.MaxValue;
    }

    public static short GetSampleLimit()
    {
        var license = LicensedApplication.GetLicense();
        if (license != null)
        {
            if (license.Edition == Edition.Advanced)
                return 4;
            if (license.Edition == Edition.Expert)
                return 8;
        }

        return 2;
    }

    public static short GetRowLimit()
    {
        var license = LicensedApplication.GetLicense();
        if (license != null)
        {
            if (license.Edition == Edition.Advanced)
                return 512;
            if (license.Edition == Edition.Expert)
                return 1024;
        }

        return 256;
    }
}
