/*
 * Runs the tests one at a time, since they share GameManager's static fields, the engine's object
 * list and Time. The constructor resets GameManager, points saves at a fresh temporary folder and
 * boots the scenes, so every test starts from a newly built Main, while Time.time keeps counting
 * on from earlier tests. Tests send the host's text commands or call managers directly.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EvnoTra
{
    using System;
    using System.IO;
    using System.Linq;
    using UnityEngine;
    using Xunit;

    // Each test loads the example's scenes and drives the game as the host and its buttons do.
    public class GameTests
    {
        private readonly FactoryData[] works;

        public GameTests()
        {
            // These statics outlive a scene load, so a test that drains energy would otherwise
            // leave the next one at 0.
            GameManager.CurrentState = State.Loading;
            GameManager.CurrentEnergy = GameManager.MaxEnergy = 100;
            GameManager.CurrentlyChosenWork = 0;
            // A fresh folder per test keeps an earlier save.json from being found by the autosave
            // test.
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

        [Fact]
        public void TicksAddTimeAndShowEnergyAndMultiplierOnlyWhileRunning()
        {
            // 61 s, less the time counted since the panel's last update, drops below 60 after the
            // wait, shown as "0:59".
            UIMultiplierPanel.Instance.MultiplierTime = 61;
            Run("open", "wait 1");
            Assert.Equal(1, QuestDataManager.Instance.PlayedTime);
            // Workplace 0 drains (0 + 1) × 1 × 10 = 10 per second, so one second takes 100 to 90.
            Assert.Equal("90 / 100 -10.0 /s 0:59", UIManager.Instance.EnergyText.text + " " + UIManager.Instance.EPSText.text + " " + UIMultiplierPanel.Instance.TimerText.text);
            UIMultiplierPanel.Instance.MultiplierTime = 0.1f;
            Run("wait 0.25");
            Assert.Equal("", UIMultiplierPanel.Instance.TimerText.text);
            // While Loading, played time stays at 1.25 and energy at 87.5, which shows as "88".
            GameManager.CurrentState = State.Loading;
            Run("wait 1");
            Assert.Equal(1.25f, QuestDataManager.Instance.PlayedTime);
            Assert.Equal("88 / 100", UIManager.Instance.EnergyText.text);
        }

        [Fact]
        public void AutosaveWritesTheStateAfterTwentyTicks()
        {
            string save = Path.Combine(Application.persistentDataPath, "save.json");
            // At 4.75 s no autosave has happened; the file appears by 5 s, with PlayedTime 5.
            Run("wait 4.75");
            Assert.False(File.Exists(save));
            Run("wait 0.25");
            // Nothing ran, so energy is still 100; Unlocked follows i < 2 from the scene and every
            // timer is 0.
            Assert.Equal("{\"CurrentResourceB\":100,\"CurrentlyChosenWork\":0,\"PlayedTime\":5,\"Unlocked\":[true,true,false],\"CurrentTimer\":[0,0,0]}", File.ReadAllText(save));
        }

        [Fact]
        public void EnergyDrainsByWorkplaceAndUpgradeAndRefillsUpToTheMaximum()
        {
            UpgradesManager.Instance.WorkEnergyDrainMultiplier = 0.5;
            UpgradesManager.Instance.ResourceBGainMultiplier = 50;
            // Drain for workplace 0 is 10 × 0.5 = 5 per second, so 100 goes to 95.
            Run("open", "wait 1");
            Assert.Equal(95, GameManager.CurrentEnergy);
            // Workplace 1 drains 20 × 0.5 = 10 per second, so 95 goes to 85.
            Run("right", "wait 1");
            Assert.Equal(85, GameManager.CurrentEnergy);
            Run("wait 10");
            // Ten more seconds at 10 per second would reach -15; the test expects energy to stop
            // at 0.
            Assert.Equal(0, GameManager.CurrentEnergy);
            Run("close", "wait 1");
            // With the job stopped, the refill is 1 × 50 = 50 per second.
            Assert.Equal(50, GameManager.CurrentEnergy);
            Run("wait 2");
            // Two seconds would give 150, but the refill is expected to stop at MaxEnergy.
            Assert.Equal(100, GameManager.CurrentEnergy);
        }

        [Fact]
        public void WorkRunsOnlyUnlockedJobsAndTapsAddProgressToTheRunningOne()
        {
            WorkManager work = WorkManager.Instance;
            // Workplace 2 is locked, so nothing starts.
            work.StartJobByIndex(2);
            Assert.False(work.IsWorking());
            works[0].CurrentWorkTimer = 5;
            work.StartJobByIndex(0);
            Run("tap", "wait 1");
            // The work timer shows 1.0, not 6.0, so starting is expected to clear the preset 5;
            // the tap and the second give 11 s of progress.
            Assert.Equal("working 1.0 s, progress 11.0 s", Program.Page(0).TimerText.text);
            work.StopJob(works[0]);
            Run("tap", "wait 1");
            Assert.Equal(11, works[0].CurrentTimer);
            work.StartJobByIndex(1);
            work.StopJobs();
            Assert.False(work.IsWorking() || works[1].Running);
        }

        [Fact]
        public void JobScreenRunsTheChosenJobShowsLocksAndSwapsItsButtons()
        {
            Run("open");
            Assert.True(works[0].Running);
            Run("wait 0.25", "work");
            // Only the third overlay, over the locked workplace, is active.
            Assert.Equal(new[] { false, false, true }, Screen.LockedsPanel.GetComponentsInChildren<UILockedWork>(true).Select(l => l.gameObject.activeSelf));
            Assert.True(Program.Page(0).StopWorkingButton.activeSelf && !Program.Page(0).WorkingButton.activeSelf);
            Run("stop");
            Assert.True(Program.Page(0).WorkingButton.activeSelf && !Program.Page(0).StopWorkingButton.activeSelf && !works[0].Running);
            Run("work", "close");
            Assert.False(WorkManager.Instance.IsWorking());
        }

        [Fact]
        public void RightAndLeftSlideTheStripsWithinBoundsAndSwitchTheJob()
        {
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Run("open", "right", "wait 0.5");
            Assert.True(works[1].Running && !works[0].Running);
            // One step right moves all three strips to -678 within half a second.
            Assert.All(new[] { Screen.WorksPanel, Screen.ClothesPanel, Screen.LockedsPanel }, s => Assert.Equal(-678, s.transform.localPosition.x));
            Run("right", "right", "wait 0.5");
            Assert.Equal(-1356, Screen.WorksPanel.transform.localPosition.x);
            // Three rights, the last of which is past the final page, leave the strip at -1356
            // with two next-work sounds.
            Assert.Equal(2, output.ToString().Split("sound: next-work").Length - 1);
            Run("left", "left", "left", "wait 0.5");
            Assert.Equal(0, Screen.ClothesPanel.transform.localPosition.x);
            Assert.True(works[0].Running);
        }

        [Fact]
        public void NextAndPreviousWrapAroundOpeningTheNewPage()
        {
            Run("prev");
            Assert.True(GameManager.CurrentlyChosenWork == 2 && !Program.Page(0).gameObject.activeSelf);
            Run("next");
            Assert.True(GameManager.CurrentlyChosenWork == 0 && Program.Page(0).gameObject.activeSelf && !Program.Page(2).gameObject.activeSelf);
        }

        [Fact]
        public void BurstShowsFreePooledIconsThatFadeAndAreReused()
        {
            Run("burst 12.5 3 coin");
            FallingIcon[] shown = Scenes.Burster.GetComponentsInChildren<FallingIcon>(false);
            Assert.Equal(3, shown.Length);
            // The amount shows two decimals, as NumberFormater.Currency gives, and the sprite is
            // the one named like the stat.
            Assert.All(shown, icon => Assert.Equal("$12.50 coin", icon.NumberText.text + " " + icon.ObjectImage.sprite.name));
            Run("wait 0.75");
            Assert.Equal("0.25 0.75", shown[0].NumberText.color.a + " " + shown[0].ObjectImage.color.a);
            Run("wait 0.35");
            Assert.Empty(Scenes.Burster.GetComponentsInChildren<FallingIcon>(false));
            Run("burst 1 40");
            // Forty are asked for but only thirty are expected to show; no stat name is given, so
            // Program passes an empty one.
            Assert.Equal(30, Scenes.Burster.GetComponentsInChildren<FallingIcon>(false).Length);
        }
    }
}
