using System;

/// <summary>
/// Starts the game at the title. Usage: Host DATA_FOLDER [SEED]; then one input a line:
/// tap X Y, wait S, click NAME [N], toggle NAME, pause, resume.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var game = new GameHost(args.Length > 0 ? args[0] : "save", args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount);
        Console.Write(game.Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(game.Input(line));
        }
    }
}
