using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: builds the scene and reads commands from standard input, one a line:
    /// wait SECONDS | swipe LEFT|RIGHT|UP|DOWN | key NAME | click Component.Method | show.
    /// `--seed N` makes the random rolls repeatable.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "--seed") UnityEngine.Random.InitState(int.Parse(args[1]));
            var runner = new Runner(Scene.Build());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try { runner.Run(line); }
                catch (Exception e) { Console.WriteLine("[error] " + (e.InnerException ?? e).Message); }
            }
        }
    }
}
