// Stand-in for the game's own HTTP servers: runs GameServer until killed or stdin closes.
using System;
using System.IO;
using System.Threading;

static class Program
{
	public static void Main(string[] args)
	{
		string env = Environment.GetEnvironmentVariable("ALLELIX_SERVER_PORT");
		int port = string.IsNullOrEmpty(env) ? 7400 : int.Parse(env);
		string data = null;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--port") port = int.Parse(args[++i]);
			else if (args[i] == "--data") data = args[++i];
		}
		GameServer server = new GameServer(data, port) { Log = Console.Out };
		server.Start();
		Console.WriteLine("GameServer on 127.0.0.1:" + server.Port + ", data " + Path.GetFullPath(server.DataDir));
		// stdin of a background job is /dev/null, which would close at once: then wait for the kill
		if (Console.IsInputRedirected && new FileInfo("/proc/self/fd/0").LinkTarget == "/dev/null") Thread.Sleep(Timeout.Infinite);
		Console.In.ReadToEnd();
		server.Stop();
	}
}
