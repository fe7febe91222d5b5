using System.Threading;
using Xunit.Runner.InProc.SystemConsole;

internal static class Program
{
	// xunit's runner starts a watchdog timer as it ends; under Mono, a timer started while the
	// runtime shuts down aborts the process, so the runner is given time to start it first.
	public static int Main(string[] args)
	{
		int result = ConsoleRunner.Run(args).GetAwaiter().GetResult();
		Thread.Sleep(500);
		return result;
	}
}
