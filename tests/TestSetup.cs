using Xunit;

// The engine stand-in keeps its objects, input and time in static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Types commands into a scene as a user would and gives back what they printed.</summary>
static class Typed
{
	public static string Run(Scene scene, params string[] lines)
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		try { foreach (string line in lines) scene.Run(line); }
		finally { System.Console.SetOut(console); }
		return log.ToString();
	}
}
