using System;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: builds the scene and reads commands from standard input, one a line:
    /// wait SECONDS | swipe LEFT|RIGHT|UP|DOWN | key NAME | click Component.Method | show.
    /// `--seed N` makes the random rolls repeatable; `--automatic-swipe` ticks the scene's GameplayManager.automaticSwipe.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int seed = Array.IndexOf(args, "--seed");
            if (seed >= 0) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
            var runner = new Runner(Scene.Build());
            if (Array.IndexOf(args, "--automatic-swipe") >= 0) GameplayManager.Instance.automaticSwipe = true;
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try { runner.Run(line); }
                catch (Exception e) { Console.WriteLine("[error] " + (e.InnerException ?? e).Message); }
            }
        }
    }
}
