/*
 * Sets up the product licence once per process and exposes it to the application base, along with
 * the licence code, the argument and registry settings, and product metadata. The static
 * constructor registers two licence data sources, a licence code and a hardware dongle. It builds
 * the licence for this assembly from those sources and sets the key used by Licenser.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using IPS7Lnk.Advanced;
using Lorvirix;
using Lorvirix.Dialogs;

// ReSharper disable once CheckNamespace
internal abstract partial class LicensedApplication : LorvirixApplication
{
   static LicensedApplication()
   {
      licenseCode = new LicenseCode(
         "license@vendor.example",
         "<LICENSE_CODE_ID>",
         "<LICENSE_CODE_SIGNATURE>");
      List<ILicenseDataSource> licenseData = new List<ILicenseDataSource>();
      licenseData.Add(licenseCode);
      licenseData.Add(new LicenseDongle(0x6E));
      license = new License(typeof(LicensedApplication).Assembly, licenseData.ToArray());

      Licenser.LicenseKey = "<IPS7LNK_LICENSE_KEY>";
   }

   public static ILicense GetLicense() => license;

   public static LicenseCode GetLicenseCode() => licenseCode;

   public virtual ArgumentsSettings GetSettings() => ArgumentsSettings.Instance();

   public override object ProductIcon => ImageResources.GetCross10x10();

   public override ILicense ProductLicense => license;

   public override ProductRetailer ProductRetailer => ProductRetailer.Lorvirix;

   public virtual RegistrySettings GetOptions() => RegistrySettings.GetInstance();

   /// <summary>
   /// Calls to this method are compiled away unless the RELEASE symbol is defined where they are
   /// made.
   /// </summary>
   [Conditional("RELEASE")]
   private void ShowEvaluationNotice()
   {
      // Only an evaluation licence that is still fulfilled gets a notice. With unmatched
      // command-line arguments the notice goes to the console, and when running as a service it is
      // logged as a warning. In any other case the evaluation dialog is shown.
      if (license.IsEvaluation && license.IsFulfilled)
         if (GetSettings().HasUnmatchedArguments() || GetSettings().RunAsService)
         {
            string message = string.Format(
               "This is a 30 day unrestricted evaluation copy (remaining evaluation period: {0} days).",
               license.RemainingUsageDays);
            if (GetSettings().HasUnmatchedArguments())
            {
               Console.WriteLine(message);
            }
            else if (GetSettings().RunAsService)
            {
               EventLog.WriteEntry(message, EventLogEntryType.Warning);
            }
         }
         else
         {
            EvaluationDialog.Show( null, null, null, null, null);
         }
   }

   #region Private Fields

   private static ILicense license;
   private static readonly LicenseCode licenseCode;
   #endregion Private Fields
}
