// Stand-in for the Unity player's executable: `dotnet run --project stubs/Player -- --data DIR`,
// then one command a line on standard input (README).
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "game-data");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[i + 1];
            if (args[i] == "--port") NetworkSocketManager.Port = int.Parse(args[i + 1]);
        }
        GamePlayer game = GamePlayer.Start(data);
        bool quit = false;
        UnityEngine.Application.quitting += () => quit = true;
        string line;
        while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string said = game.Do(line);
            if (said.Length > 0) Console.Write(said.EndsWith("\n") ? said : said + "\n");
        }
        return 0;
    }
}
