using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DarkTonic.MasterAudio;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A fresh data folder, a cleared engine and the game's static state as at a start.</summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly TextWriter console = Console.Out;
        protected readonly StringWriter output = new StringWriter();
        protected Runner runner;
        protected Scene scene;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
            Console.SetOut(output);
            Restart();
        }

        /// <summary>A new start of the game: the scene cleared, PlayerPrefs read from their file.</summary>
        protected void Restart()
        {
            GameCore.Player.Score = 0;   // the round's score lives in the static player data, as it does for one run of the game
            EngineHost.Reset();
            GameplayManager.IsGameOver = true;
            GameplayManager.IsTutorial = true;
            GameCore.IsSlowMotion = false;
            MasterAudio.MixerMuted = false;
            MasterAudio.UnmutePlaylist();
            Facebook.Unity.FB.LogOut();
            UnityEngine.Random.InitState(7);
        }

        protected void Start()
        {
            scene = Scene.Build();
            runner = new Runner(scene);
        }

        /// <summary>Start and play; without the tutorial flag, the tutorial is played through, so that the spawner runs.</summary>
        protected void StartRound(bool tutorial = false)
        {
            Start();
            runner.Wait(0.5f);
            runner.Click("MenuController.PlayButton");
            runner.Wait(1.5f);
            if (tutorial) return;
            foreach (var direction in new[] { "LEFT", "RIGHT", "UP", "DOWN" })
            {
                runner.Wait(3);
                runner.Swipe(direction);
            }
            Assert.False(GameplayManager.IsTutorial);
        }

        /// <summary>The example's program started as a user starts it, with these options and commands on its input.</summary>
        protected string RunExample(string commands, string options = "")
        {
            var start = new ProcessStartInfo("dotnet", "\"" + typeof(Runner).Assembly.Location + "\" " + options) { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataPath;
            using (var example = Process.Start(start))
            {
                example.StandardInput.Write(commands);
                example.StandardInput.Close();
                return example.StandardOutput.ReadToEnd();
            }
        }

        protected string Printed()
        {
            var text = output.ToString();
            output.GetStringBuilder().Clear();
            return text;
        }

        protected EnemyController[] Field()
        {
            var list = new System.Collections.Generic.List<EnemyController>();
            foreach (Transform t in scene.enemyParentHolder) list.Add(t.GetComponent<EnemyController>());
            return list.ToArray();
        }

        protected EnemyController WaitForEnemyInRange(float seconds = 15)
        {
            for (float t = 0; t < seconds; t += 0.05f)
            {
                var closest = Field().Where(e => e.IsAlive).OrderBy(e => e.transform.localPosition.magnitude).FirstOrDefault();
                if (closest != null && GameplayManager.Instance.IsInRange(closest.transform)) return closest;
                runner.Wait(0.05f);
            }
            throw new Xunit.Sdk.XunitException("no enemy came in range");
        }

        public virtual void Dispose()
        {
            Console.SetOut(console);
            Assert.Empty(EngineHost.Exceptions);
            EngineHost.Reset();
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
