// Stand-in for the maker's framework (Lorvirix): licence types. No licence code is ever valid
// (that needs the maker's signing key) and no dongle is found, so every licence is the 30-day
// evaluation counted from the first start recorded on this machine.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using Microsoft.Win32;

namespace Lorvirix
{
    /// <summary>
    /// Editions in rising order.
    /// </summary>
    public enum Edition
    {
        Standard = 0,
        Advanced = 1,
        Expert = 2
    }

    public enum ProductRetailer
    {
        Lorvirix = 0
    }

    public interface ILicense
    {
        Edition Edition { get; }
        bool IsEvaluation { get; }
        bool IsFulfilled { get; }
        bool IsExpired { get; }
        bool IsSupportExpired { get; }
        bool HasMaxInstancesExceeded { get; }
        bool UseNoBranding { get; }
        int RemainingUsageDays { get; }
    }

    /// <summary>
    /// A place a licence can come from.
    /// </summary>
    public interface ILicenseDataSource
    {
        /// <summary>
        /// True when the source holds a valid licence.
        /// </summary>
        bool IsValid { get; }

        Edition Edition { get; }
    }

    /// <summary>
    /// A licence code typed in by the user and kept in the machine's registry.
    /// </summary>
    public class LicenseCode : ILicenseDataSource
    {
        private const string KeyPath = @"SOFTWARE\Lorvirix\Licensing";

        private readonly string issuer;
        private readonly string codeId;
        private readonly string signatureKey;

        public LicenseCode(string issuer, string codeId, string signatureKey)
        {
            Guard.DenyNullOrEmpty(codeId, "codeId");

            this.issuer = issuer;
            this.codeId = codeId;
            this.signatureKey = signatureKey;
        }

        /// <summary>
        /// A code is valid only when it verifies against the maker's signing key, which this
        /// stand-in does not hold; so no code is valid.
        /// </summary>
        public bool IsValid
        {
            get { return false; }
        }

        public Edition Edition
        {
            get { return Edition.Standard; }
        }

        /// <summary>
        /// Stores the code for the machine (needs administrator rights).
        /// </summary>
        public void Apply(string code)
        {
            Guard.DenyNullOrEmpty(code, "code");
            Security.WindowsUser.DenyUnelevated();

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
                key.SetValue(this.codeId, code.Trim());
        }

        /// <summary>
        /// Deletes the stored code (needs administrator rights).
        /// </summary>
        public void Remove()
        {
            Security.WindowsUser.DenyUnelevated();

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath, true))
            {
                if (key != null)
                    key.DeleteValue(this.codeId, false);
            }
        }
    }

    /// <summary>
    /// A hardware dongle with the given product id. No dongle driver exists on these machines,
    /// so none is ever found.
    /// </summary>
    public class LicenseDongle : ILicenseDataSource
    {
        private readonly int productId;

        public LicenseDongle(int productId)
        {
            this.productId = productId;
        }

        public bool IsValid
        {
            get { return false; }
        }

        public Edition Edition
        {
            get { return Edition.Standard; }
        }
    }

    /// <summary>
    /// The licence of a product: the first valid source, else an evaluation of 30 days from the
    /// first start. The valid source is looked for once; the remaining days are counted again on
    /// each read, so a running process sees the evaluation end.
    /// </summary>
    public class License : ILicense
    {
        public const int EvaluationDays = 30;

        private readonly Assembly productAssembly;
        private readonly ILicenseDataSource[] sources;
        private bool isEvaluated;
        private ILicenseDataSource validSource;
        private int remainingUsageDays;

        public License(Assembly productAssembly, ILicenseDataSource[] sources)
        {
            Guard.DenyNull(productAssembly, "productAssembly");

            this.productAssembly = productAssembly;
            this.sources = sources ?? new ILicenseDataSource[0];
        }

        public Edition Edition
        {
            get
            {
                this.Evaluate();
                // The evaluation copy is unrestricted.
                return this.validSource != null ? this.validSource.Edition : Edition.Expert;
            }
        }

        public bool IsEvaluation
        {
            get
            {
                this.Evaluate();
                return this.validSource == null;
            }
        }

        public bool IsFulfilled
        {
            get
            {
                this.Evaluate();
                return this.validSource != null || this.remainingUsageDays > 0;
            }
        }

        public bool IsExpired
        {
            get { return !this.IsFulfilled; }
        }

        public bool IsSupportExpired
        {
            get { return false; }
        }

        public bool HasMaxInstancesExceeded
        {
            get { return false; }
        }

        public bool UseNoBranding
        {
            get { return false; }
        }

        public int RemainingUsageDays
        {
            get
            {
                this.Evaluate();
                return this.remainingUsageDays;
            }
        }

        /// <summary>The licence code among the sources, or null.</summary>
        internal LicenseCode Code
        {
            get { return this.sources.OfType<LicenseCode>().FirstOrDefault(); }
        }

        private void Evaluate()
        {
            // One evaluation at a time: Mono shares a registry key's handle between threads, so
            // a read beside another thread's read can miss the record and write a new one.
            lock (this.sources)
            {
                if (!this.isEvaluated)
                {
                    this.validSource = this.sources.FirstOrDefault(s => s != null && s.IsValid);
                    this.isEvaluated = true;
                }
                if (this.validSource == null)
                {
                    DateTime firstStart = EvaluationRecord.GetFirstStart(this.productAssembly.GetName().Name);
                    int days = (int)Math.Floor((DateTime.UtcNow - firstStart).TotalDays);
                    // A first start that lies ahead (a clock set back) counts as expired.
                    this.remainingUsageDays = days < 0 ? 0 : Math.Max(0, EvaluationDays - days);
                }
            }
        }
    }

    /// <summary>
    /// The first start of a product, recorded once per machine: in the machine's registry, or
    /// where that cannot be written, in a file. The earliest record found wins.
    /// </summary>
    internal static class EvaluationRecord
    {
        private const string KeyPath = @"SOFTWARE\Lorvirix\Licensing";

        public static DateTime GetFirstStart(string product)
        {
            string valueName = product + ".FirstStart";
            string[] filePaths =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Lorvirix", valueName),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Lorvirix", valueName)
            };

            DateTime? first = ReadRegistry(valueName);
            foreach (string path in filePaths)
                first = Earliest(first, ReadFile(path));
            if (first.HasValue)
                return first.Value;

            DateTime now = DateTime.UtcNow;
            string text = now.ToString("o", CultureInfo.InvariantCulture);
            if (!WriteRegistry(valueName, text))
            {
                foreach (string path in filePaths)
                    if (WriteFile(path, text))
                        break;
            }
            return now;
        }

        private static DateTime? Earliest(DateTime? a, DateTime? b)
        {
            if (!a.HasValue)
                return b;
            if (!b.HasValue)
                return a;
            return a.Value < b.Value ? a : b;
        }

        private static DateTime? Parse(string text)
        {
            DateTime value;
            if (text != null && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out value))
                return value.ToUniversalTime();
            return null;
        }

        private static DateTime? ReadRegistry(string valueName)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
                    return key != null ? Parse(key.GetValue(valueName) as string) : null;
            }
            catch (Exception e) when (e is SecurityException || e is UnauthorizedAccessException || e is IOException)
            {
                return null;
            }
        }

        private static bool WriteRegistry(string valueName, string text)
        {
            if (!Security.WindowsUser.HasElevatedPrivileges)
                return false;

            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
                    key.SetValue(valueName, text);
                return true;
            }
            catch (Exception e) when (e is SecurityException || e is UnauthorizedAccessException || e is IOException)
            {
                return false;
            }
        }

        private static DateTime? ReadFile(string path)
        {
            try
            {
                return File.Exists(path) ? Parse(File.ReadAllText(path).Trim()) : null;
            }
            catch (Exception e) when (e is SecurityException || e is UnauthorizedAccessException || e is IOException)
            {
                return null;
            }
        }

        private static bool WriteFile(string path, string text)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, text);
                return true;
            }
            catch (Exception e) when (e is SecurityException || e is UnauthorizedAccessException || e is IOException)
            {
                return false;
            }
        }
    }
}
