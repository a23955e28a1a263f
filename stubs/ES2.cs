// Stand-in for Easy Save 2 (ES2 and the es2enums namespace): each key is saved in its own file
// in the folder that the NINJA_SAVE_DIR setting names (a "saves" folder beside the program when
// unset), so saves outlive the program.
using System;
using System.Globalization;
using System.IO;

public static class ES2
{
    static string PathOf(string key)
    {
        var dir = Environment.GetEnvironmentVariable("NINJA_SAVE_DIR");
        if (string.IsNullOrEmpty(dir)) dir = Path.Combine(AppContext.BaseDirectory, "saves");
        Directory.CreateDirectory(dir);
        return Path.Combine(dir, key);
    }

    public static void Save<T>(T value, string key) =>
        File.WriteAllText(PathOf(key), value is DateTime d ? d.ToString("o") : Convert.ToString(value, CultureInfo.InvariantCulture));

    public static bool Exists(string key) => File.Exists(PathOf(key));

    /// <summary>Like Easy Save, loading a key that was never saved throws.</summary>
    public static T Load<T>(string key)
    {
        var path = PathOf(key);
        if (!File.Exists(path)) throw new InvalidOperationException("ES2: no data saved under key " + key);
        var text = File.ReadAllText(path);
        if (typeof(T) == typeof(DateTime)) return (T)(object)DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        return (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
    }
}

namespace es2enums
{
    /// <summary>The scripts import this namespace; they use none of its enums.</summary>
    public enum ES2Location { File }
}
