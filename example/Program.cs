// The example: runs the game from its main menu and reads one command a line from standard input.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		// Without an argument the game starts at the MainMenu scene.
		Player.Start(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		// Reading stops at the end of input or when Player.Command returns false.
		while ((line = Console.ReadLine()) != null && Player.Command(line))
		{
		}
	}
}
