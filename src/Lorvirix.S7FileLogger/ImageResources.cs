/// <summary>
/// Gives typed static access to bitmaps stored in the assembly's resources under the base name
/// S7FileLogger.Properties.Resources. Every getter goes through GetResourceManager, which builds
/// the ResourceManager on first use and reuses it afterwards. Every getter also passes the shared
/// resourceCulture, so one SetCulture call changes the lookup for all of them. Each getter fetches
/// one key with GetObject and casts the result to Bitmap. All members are static and no instance
/// state exists.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class ImageResources {
    
    /// <summary>
    /// Created lazily by GetResourceManager and null until the first call that needs it.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;
    
    /// <summary>
    /// Null until SetCulture is called. A null culture makes ResourceManager look resources up for
    /// the current thread's UI culture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal static global::System.Resources.ResourceManager GetResourceManager() {
        // Builds the manager only while the field is still null, so later calls return the cached
        // instance.
        if (object.ReferenceEquals(resourceMan, null)) {
            // The base name must match the resource name embedded in the assembly that defines
            // ImageResources. Otherwise a lookup throws MissingManifestResourceException.
            resourceMan = new global::System.Resources.ResourceManager("S7FileLogger.Properties.Resources", typeof(ImageResources).Assembly);
        }
        return resourceMan;
    }
    
    internal static global::System.Globalization.CultureInfo GetCulture() {
        return resourceCulture;
    }
    
    /// <summary>
    /// Affects every getter called afterwards, because they all read resourceCulture at call time.
    /// Passing null restores the UI-culture lookup.
    /// </summary>
    internal static void SetCulture(global::System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    
    /// <summary>
    /// GetObject returns null when no resource has this key, and the cast then yields null. A
    /// resource of another type makes the cast throw InvalidCastException.
    /// </summary>
    internal static System.Drawing.Bitmap GetA03() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("A03", resourceCulture);
    }
    
    /// <summary>
    /// The key differs from the method name: this getter reads access_denied, so renaming the
    /// resource entry means changing this string too.
    /// </summary>
    internal static System.Drawing.Bitmap GetAccessDenied() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("access_denied", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetBlank16x16() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("blank_16x16", resourceCulture);
    }
    
    /// <summary>
    /// Reads check_10x10. As in every getter here, the cast is unconditional, so callers get null
    /// rather than an exception for a missing key.
    /// </summary>
    internal static System.Drawing.Bitmap GetCheck10x10() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("check_10x10", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetCross10x10() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("cross_10x10", resourceCulture);
    }
    
    /// <summary>
    /// The S7pen getters from here on use each key exactly as written. ResourceManager matches keys
    /// case-sensitively by default.
    /// </summary>
    internal static System.Drawing.Bitmap GetS7penCaution() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penCaution", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penCherry() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penCherry", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penDarkblue() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penDarkblue", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penDarkgreen() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penDarkgreen", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penDarkred() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penDarkred", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penError() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penError", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penIlluminated() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penIlluminated", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penInformation() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penInformation", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penLightblue() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penLightblue", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penLightgreen() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penLightgreen", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penLightred() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penLightred", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penPink() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penPink", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penRed() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penRed", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penTurquoise() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penTurquoise", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penWarning() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penWarning", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penYellow() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penYellow", resourceCulture);
    }
    
    internal static System.Drawing.Bitmap GetS7penYellowgreen() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("S7penYellowgreen", resourceCulture);
    }
    
    /// <summary>
    /// Bitmap23 through Bitmap29 are looked up by their literal keys, and nothing ties the number
    /// in a key to any other member.
    /// </summary>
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
    
    /// <summary>
    /// Last getter. Adding another image means adding a key to the resource file and a getter of
    /// this same GetObject-and-cast form.
    /// </summary>
    internal static System.Drawing.Bitmap GetBitmap29() {
        return (System.Drawing.Bitmap)GetResourceManager().GetObject("Bitmap29", resourceCulture);
    }
}
