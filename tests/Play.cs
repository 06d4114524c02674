using System;
using System.Globalization;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the start with input lines, as a player would, and returns what it printed.</summary>
static class Play
{
    /// <summary>From the menu through the intro into the active game.</summary>
    public const string Intro = "click=ButtonPlay\n0.1\nReturn\nReturn\nReturn\nReturn\n2.1\n";

    public static string Run(string input)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { Program.Run(new StringReader(input)); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Plays the intro first, as a new game does, then the input.</summary>
    public static string Level(string input)
    {
        VideoController.firstPlay = true;
        return Run(Intro + input);
    }

    /// <summary>Plays the start's walkthrough up to the comment line that begins with the marker, then more lines.</summary>
    public static string Walkthrough(string marker, string more = "")
    {
        string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "walkthrough.txt"));
        int end = marker == null ? text.Length : text.IndexOf("\n# " + marker, StringComparison.Ordinal);
        Assert.True(end >= 0, "no marker " + marker);
        VideoController.firstPlay = true;
        return Run(text[..end] + "\n" + more);
    }

    public static int Count(string output, string part) => output.Split(part).Length - 1;

    /// <summary>The game time of the first line that holds the part.</summary>
    public static float TimeOf(string output, string part)
    {
        int at = output.IndexOf(part, StringComparison.Ordinal);
        Assert.True(at >= 0, "missing: " + part);
        string line = output.Substring(output.LastIndexOf('\n', at) + 1).TrimStart();
        return float.Parse(line[..line.IndexOf(' ')], CultureInfo.InvariantCulture);
    }

    /// <summary>Asserts that the parts are printed in this order.</summary>
    public static void InOrder(string output, params string[] parts)
    {
        int at = 0;
        foreach (var part in parts)
        {
            at = output.IndexOf(part, at, StringComparison.Ordinal);
            Assert.True(at >= 0, "missing, or out of order: " + part + "\n" + output);
        }
    }
}
