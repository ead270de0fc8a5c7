// The host's part: starts the game at a scene (MainMenu unless named) and drives it with commands read
// from standard input, one a line.
using System;

namespace Example
{
    static class Program
    {
        static void Main(string[] args)
        {
            Host.Start(args.Length > 0 ? args[0] : "MainMenu");
            string line;
            while (!Host.quit && (line = Console.ReadLine()) != null)
            {
                try { Host.Do(line); }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("Usage: KEY [frames] | axis NAME VALUE | wait N | click NAME | show [NAME] | quit"); }
            }
        }
    }
}
