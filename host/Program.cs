/*
 * The start: `Host [DATA_FOLDER] [SERVER_URL]` builds the app's scene, tells the app its server and runs the
 * commands read from standard input, one a line (see HostScene).
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        HostScene scene = new HostScene(args.Length > 0 ? args[0] : "data", args.Length > 1 ? args[1] : "http://localhost:5080");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                scene.Run(line);
            }
            catch (Exception e)
            {
                // As in Unity, an exception is logged and the app goes on.
                UnityEngine.Debug.LogException(e);
            }
        }
    }
}
