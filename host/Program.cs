// The console host: it plays the Unity player's part for GALMELIA. It builds the main scene, then reads
// commands, one a line, from standard input (see README.md and DESIGN.md, "The host").
using System;
using UnityEngine;

namespace GalmeliaHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int? seed = null;
            int i = Array.IndexOf(args, "--seed");
            if (i >= 0 && i + 1 < args.Length) seed = int.Parse(args[i + 1]);
            SceneBuilder.NewGame(seed);
            Engine.Output.WriteLine("GALMELIA host: main scene loaded. Commands: call, click, set, get, frames, scene, texts, save, load, quit.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected) Engine.Output.WriteLine("> " + line);
                if (!Commands.Run(line)) break;
            }
            return 0;
        }
    }
}
