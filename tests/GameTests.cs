[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EvnoTra
{
    using System;
    using System.IO;
    using UnityEngine;
    using Xunit;

    // Each test loads the example's scenes and drives the game as the host and its buttons do.
    public class GameTests
    {
        private readonly FactoryData[] works;

        public GameTests()
        {
            GameManager.CurrentState = State.Loading;
            GameManager.CurrentResourceB = GameManager.MaxResourceB = 100;
            GameManager.CurrentlyChosenWork = 0;
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Program.Boot();
            works = WorkManager.Instance.WorkplacesData;
        }

        private static UIWorksManager Screen => Scenes.Works;

        private static void Run(params string[] commands) => Array.ForEach(commands, Program.Command);

        [Fact]
        public void StartLoadsMainAndRunsWithOnePagePerWorkplace()
        {
            Assert.Equal(State.Running, GameManager.CurrentState);
            Assert.Equal(3, Screen.WorksPanel.GetComponentsInChildren<UIWork>(true).Length);
        }
    }
}
