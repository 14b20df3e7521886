using System;

/// <summary>
/// Does Unity's part for the game's scripts: builds the scene named on the command line, then reads commands from
/// standard input, one a line, and runs frames. The game's own Debug output goes to standard output.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string name = args.Length > 0 ? args[0] : string.Empty;
		Scene scene = name == "rescue" ? new RescueScene() : name == "fire" ? (Scene)new FireScene() : null;
		if (scene == null)
		{
			Console.WriteLine("usage: Host rescue|fire");
			return 1;
		}
		scene.Build();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			scene.Run(line);
		}
		return 0;
	}
}
