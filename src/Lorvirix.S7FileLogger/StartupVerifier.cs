// Stand-in for the product's hidden-string accessor, which the first commit lacks.
// It decodes nothing: each id yields an opaque placeholder made from the id alone,
// "S" followed by the id's digits without sign (app(-867721378) -> "S867721378").
using System;

internal static class StartupVerifier
{
    public static string app(int id)
    {
        return "S" + Math.Abs((long)id).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string GetString(int id)
    {
        return app(id);
    }
}
