/// <summary>
/// Strongly typed accessors for the embedded images. Each getter looks up its image by name in the
/// "S7FileLogger.Properties.Resources" resource set of this assembly, so a renamed resource makes
/// that getter return null instead of failing at build time.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ImageResources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    /// The manager is created on first use and then reused. The check and the assignment are not
    /// locked, so two threads arriving together may each create one; either instance reads the same
    /// resources.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            resourceMan = new global::System.Resources.ResourceManager("S7FileLogger.Properties.Resources", typeof(ImageResources).Assembly);
        }
        return resourceMan;
    }
    
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    /// The culture set here applies to every later image lookup in the process. Null means the
    /// current UI culture is used, with fallback to the neutral resources.
    /// </summary>
    internal static void SetCulture(global::System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    
    /// <summary>
    /// The cast fails with an exception if the stored object is not a bitmap, and gives null if the
    /// name is missing.
    /// </summary>
    internal static System.Drawing.Bitmap GetBitmap01() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("A03", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap02() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("access_denied", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap03() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("blank_16x16", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap04() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("check_10x10", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap05() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("cross_10x10", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap06() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penCaution", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap07() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penCherry", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap08() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penDarkblue", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap09() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penDarkgreen", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap10() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penDarkred", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap11() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penError", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap12() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penIlluminated", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap13() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penInformation", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap14() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penLightblue", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap15() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penLightgreen", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap16() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penLightred", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap17() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penPink", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap18() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penRed", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap19() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penTurquoise", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap20() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penWarning", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap21() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penYellow", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap22() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penYellowgreen", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap23() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap23", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap24() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap24", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap25() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap25", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap26() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap26", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap27() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap27", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap28() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap28", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBitmap29() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap29", resourceCulture);
    }
}
