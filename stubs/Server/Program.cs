/*
 * Stand-in for the app's server: `Server [PORT] [DATA_FOLDER]` serves on 127.0.0.1 until it is stopped.
 */
using System;
using System.IO;
using System.Threading;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
        string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
        AppServer server = new AppServer(data, port);
        server.Start();
        Console.WriteLine("Server on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}
