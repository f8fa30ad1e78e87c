// Runs scene lines with the Player, as `dotnet run --project Player` does, and returns the trace.
using System.Collections.Generic;

static class SceneRun
{
    public static List<string> Play(string folder, params string[] scene)
    {
        var trace = new List<string>();
        new Player.Scene(folder, trace.Add).Run(scene);
        return trace;
    }

    /// A scene written as one text, a command a line.
    public static List<string> Play(string scene) => Play(".", scene.Split('\n'));
}
