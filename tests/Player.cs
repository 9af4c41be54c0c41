/*
 * Play yields the raw output, Shows splits it per show, Lines and Line pick an object's lines
 * within one show, and Values, Value, Position and Number read fields from one line.
 */
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

// Plays the example in its own process, as a player does, and reads what its "show" printed.
static class Player
{
    public static string Play(string input, string scene = null)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        if (scene != null)
            start.ArgumentList.Add(scene);
        using var process = Process.Start(start);
        process.StandardInput.Write(input);
        // Input is closed so the child sees its end, and output is read before WaitForExit so a
        // full pipe cannot stall it.
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    public static string[] Shows(string output) => output.Split("Scene: ").Skip(1).ToArray();

    public static string[] Lines(string show, string name) => show.Split('\n').Where(l => l.StartsWith(name + " (")).ToArray();

    public static string Line(string show, string name) => Lines(show, name).FirstOrDefault();

    public static float[] Position(string line) =>
        Regex.Match(line, @"\((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)").Groups.Values.Skip(1).Select(g => Number(g.Value)).ToArray();

    /// <summary>
    /// A value is a quoted string, a parenthesised group such as (0.10, 0.00), or text up to a
    /// space or ')'.
    /// </summary>
    public static string[] Values(string line, string key) =>
        Regex.Matches(line, key + @"=(""[^""]*""|\([^)]*\)|[^ )]+)").Select(m => m.Groups[1].Value).ToArray();

    public static string Value(string line, string key) => Values(line, key).FirstOrDefault();

    public static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
