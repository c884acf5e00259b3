/*
 * Runs one demo scene from the command line: the first argument picks the scene, then each input
 * line that is neither blank nor starting with # is echoed after "> " and split into words for the
 * scene's Command.
 */
using System;
using System.Globalization;
using System.Threading;

/// <summary>
/// Plays Unity's part: builds the scene named by the first argument, then reads commands from
/// standard input, one a line, and prints the screen after each wait.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Invariant culture makes float.Parse in commands such as "wait 0.5" read the dot as a
        // decimal point on any machine locale.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // A second word of exactly "testlevel" passes true to GolfScene; any other or missing word
        // passes false. An unknown or missing scene name yields null.
        Scene scene = (args.Length > 0 ? args[0] : "") switch
        {
            "basics" => DemoScene.Basics(),
            "sequences" => DemoScene.Sequences(),
            "golf" => new GolfScene(args.Length > 1 && args[1] == "testlevel"),
            _ => null
        };
        if (scene == null)
        {
            Console.Error.WriteLine("usage: example basics|sequences|golf [testlevel]");
            // Exit code 2 means a bad scene name; 0 is returned once standard input ends.
            return 2;
        }

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            // Only these four exception kinds are caught, such as a missing or unparsable number
            // after wait, so the loop goes on; any other exception ends the program.
            try
            {
                scene.Command(words);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("(" + e.Message + ")");
            }
        }
        return 0;
    }
}
