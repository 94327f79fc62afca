// Stand-in for the PLC communication library (IPS7Lnk.Advanced): a simulated PLC in the process.
namespace IPS7Lnk.Advanced
{
    /// <summary>
    /// Holds the licence key handed to the library. The simulated PLC needs no licence, so the key
    /// is only stored.
    /// </summary>
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
