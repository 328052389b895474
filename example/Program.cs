// The start: does Unity's part (creates the scene's root objects, runs frames) and no more.
public static class Program
{
	public static int Main(string[] args)
	{
		System.Console.WriteLine("The start is not written yet.");
		return 0;
	}
}
