// Starts the player: the first argument is the save folder; commands come from standard input.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Player player = new Player(args.Length > 0 ? args[0] : "save");
        string line;
        while ((line = Console.ReadLine()) != null && player.Run(line))
        {
        }
    }
}
