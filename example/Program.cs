using System;
using System.IO;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project example -- [settings.json]: builds the scene, then plays one typed command a line
        /// until "quit" or the end of the input.
        /// </summary>
        public static int Main(string[] args)
        {
            string settings = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
            var scene = new Scene(File.ReadAllText(settings));
            Console.Write(scene.TakeChanges());
            string line;
            while (!scene.Quit && (line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "" || line.TrimStart().StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                try { Console.Write(scene.Run(line)); }
                catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            }
            return 0;
        }
    }
}
