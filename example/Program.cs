// The example's console program: starts a scene and runs the typed commands (one a line) from standard input.
using System;
using System.Linq;

public static class Program
{
    /// <summary>
    /// dotnet run --project example [SCENE] [--tutorial]: SCENE is "main" unless named. --tutorial turns
    /// the tutorial flag off after the scene wakes (no player can: PlayerData.Awake always sets it).
    /// </summary>
    public static void Main(string[] args)
    {
        var scene = args.FirstOrDefault(a => !a.StartsWith("--")) ?? "main";
        Action afterAwake = null;
        if (args.Contains("--tutorial"))
            afterAwake = () => { if (PlayerData.instance != null) PlayerData.instance.tutorialShow = false; };
        Host.Start(scene, afterAwake);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
                Console.WriteLine("> " + line.Trim());
            Console.Write(Host.Do(line));
            if (Host.Quitted)
                return;
        }
        Console.Write(Host.Do("quit"));
    }
}
