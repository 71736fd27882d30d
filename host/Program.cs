/*
 * Starts the game as the device named by the first argument ("player1" when none is given), in the
 * device language named by the second (a SystemLanguage name, Korean when none is given), then
 * reads one command a line from standard input until quit, the end of input, or the game quits.
 */
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        UnityEngine.Application.systemLanguage = args.Length > 1 ? (UnityEngine.SystemLanguage)Enum.Parse(typeof(UnityEngine.SystemLanguage), args[1]) : UnityEngine.SystemLanguage.Korean;
        using (GameHost host = new GameHost(args.Length > 0 ? args[0] : "player1"))
        {
            Console.WriteLine("> started; commands: wait <seconds>, click <object> [message], call <component> <method> [argument], screen, quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (host.Execute(line) == false)
                    break;
            }
        }
        return 0;
    }
}
