// Stand-in for the game's web server: `dotnet run --project stubs/Server [-- PORT]` (default 8090)
// serves the data folder beside the program until the process is killed.
int port = args.Length > 0 && int.TryParse(args[0], out int p) ? p : 8090;
var server = new GameServer(Path.Combine(AppContext.BaseDirectory, "data"));
port = server.Start(port);
Console.WriteLine("server stand-in on http://127.0.0.1:" + port + "/");
Thread.Sleep(Timeout.Infinite);
