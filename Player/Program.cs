// The example host's entry: dotnet run --project Player -- FILE.scene
using System;
using System.IO;

namespace Player
{
    /// <summary>
    /// Exactly one argument, the scene file, is accepted; any other count prints the usage and
    /// exits with 2.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project Player -- FILE.scene");
                return 2;
            }
            string file = Path.GetFullPath(args[0]);
            try
            {
                // Relative paths in the scene start at the file's folder, and trace lines go to
                // standard output. A bad command or unknown name surfaces as a FormatException and
                // exits with 1.
                new Scene(Path.GetDirectoryName(file), Console.WriteLine).Run(File.ReadAllLines(file));
            }
            catch (FormatException e)
            {
                Console.Error.WriteLine($"{args[0]}: {e.Message}");
                return 1;
            }
            return 0;
        }
    }
}
