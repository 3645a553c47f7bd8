// Stand-in for the Chartboost binding: no ad network is reached; it prints what it is asked.
namespace Chartboost
{
	public static class CBBinding
	{
		public static void pause(bool paused) { System.Console.WriteLine("plugin: chartboost paused: " + paused); }
	}
}
