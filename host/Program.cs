// The host: does Unity's part for one scene, then reads commands from standard input.
using System;
using System.IO;
using Assets.Scripts;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "game") return Game(args);
            if (args.Length == 0 || args[0] != "m3")
            {
                Console.Error.WriteLine("usage: host m3 [--line [--level N]] [--data DIR] [--seed N]\n       host game [--save DIR] [--seed N] [--hopover N] [--device]");
                return 2;
            }
            // Line mode reads its own settings and puzzle from data/line unless --data names a folder.
            var lineMode = Array.IndexOf(args, "--line") > 0;
            var data = Path.Combine(M3Scene.RepoRoot(), lineMode ? "data/line" : "data");
            int? seed = null;
            var level = 10;
            for (var i = 1; i < args.Length - 1; i++)
            {
                if (args[i] == "--data") data = args[i + 1];
                if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
                if (args[i] == "--level") level = int.Parse(args[i + 1]);
            }
            var scene = M3Scene.Start(data, seed, lineMode, level);
            Console.Write(scene.Render());
            return Commands(scene.Run);
        }

        /// <summary>
        /// Runs each line of standard input as a command until quit, printing what it returns, or
        /// the error of a command that fails (a path, row or name that nothing holds).
        /// </summary>
        private static int Commands(Func<string[], string> run)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                if (words[0] == "quit") break;
                try
                {
                    Console.Write(run(words));
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error: " + line + ": " + e.Message);
                }
            }
            return 0;
        }

        private static int Game(string[] args)
        {
            string save = null;
            int? seed = null;
            var level = 0;
            for (var i = 1; i < args.Length - 1; i++)
            {
                if (args[i] == "--save") save = args[i + 1];
                if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
                if (args[i] == "--hopover") level = int.Parse(args[i + 1]);
            }
            GameScene.Start(save, seed, Array.IndexOf(args, "--device") > 0);
            if (level > 0)
            {
                Settings.Instance.levelNumber = level;
                SceneManager.LoadScene("HopoverScene");
                GameScene.Settle();
            }
            Console.Write(GameScene.Render());
            return Commands(GameScene.Run);
        }
    }
}
