// Starts the game: opens the main menu, then runs one typed command a line (see Host.run) until
// input ends, "quit", or the game quits. The first argument, if any, is the persistent data path.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.boot(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "car_game"));
        string line;
        while (!Application.quit_called && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Host.run(line);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
