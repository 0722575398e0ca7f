// Test helper: starts a new game through the host's scene builder and runs host commands, capturing what they print.
using System;
using System.IO;
using GalmeliaHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galmelia.Tests
{
    /// <summary>
    /// Tests share static state (this writer, environment variables, the UI culture), which is why
    /// parallel runs are turned off for the assembly.
    /// </summary>
    public static class Play
    {
        static StringWriter _out;

        /// <summary>A new game on the main scene, with its own save folder; returns what its start printed.</summary>
        public static string Start(int seed = 1)
        {
            // A new folder per game, so no save file from an earlier test or run is read.
            string dir = Path.Combine(Path.GetTempPath(), "galmelia-tests", Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GALMELIA_DATA_DIR", dir);
            _out = new StringWriter();
            // Output is redirected before the game is built, so Start can return what the start
            // printed.
            Engine.Output = _out;
            SceneBuilder.NewGame(seed);
            return _out.ToString();
        }

        /// <summary>Runs host commands; returns what they printed.</summary>
        public static string Run(params string[] lines)
        {
            // The buffer is cleared first, so Run returns only what these commands printed.
            _out.GetStringBuilder().Clear();
            foreach (string line in lines) Commands.Run(line);
            return _out.ToString();
        }
    }
}
