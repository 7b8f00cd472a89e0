// Starts the game: builds the scene, then reads one command a line from standard input.
using System;

public static class Program
{
	public static void Main()
	{
		var scene = Scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			try
			{
				scene.Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
