// Plays Unity's part for one script: builds its scene, then carries out typed commands (see README).
using System;

string[] scripts = { "BlinkingImage", "DemoADs", "LoadingHandler", "MainMenu", "ScorerTimeHUD" };
if (args.Length != 1 || Array.IndexOf(scripts, args[0]) < 0)
{
    Console.WriteLine("usage: dotnet run --project example -- " + string.Join("|", scripts));
    return 1;
}
var script = Scene.Build(args[0]);
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        Scene.Do(script, line);
    }
    catch (Exception e)
    {
        Console.WriteLine($"{line}: {e.Message}");
    }
}
return 0;
