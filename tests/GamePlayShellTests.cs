/*
 * Drives the GamePlay scene through GameRun scripts and checks the shell around play: which stage
 * object the level manager turns on, the fade from black, HUD button sets per level, pause and
 * time scale, camera cycling, link and sound buttons, game over, and how LevelComplete and
 * calculateLevel write each farm's saved stage and lock keys to PlayerPrefs. Each test starts a
 * fresh GameRun, which resets the game's statics, and reads results through object paths,
 * PlayerPrefs and the run's Output lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class GamePlayShellTests
    {
        /// <summary>
        /// The path must resolve to a GameObject, since GameRun.Get casts to it before activeSelf
        /// is read.
        /// </summary>
        static bool On(GameRun run, string path) { return run.Active(path); }

        [Fact]
        public void B1_LevelStart_ActivatesChosenStageAndFadesIn()
        {
            // Set to a nonzero value beforehand so the check of 0 below shows that starting the
            // level writes it.
            Preferences.Instance.PickCount = 5;
            // The stage string under key "3" picks the stage object: farm 3 maps to farmLevels[2]
            // and stage L2 to Levels[1], so only that one of the sampled objects should be active.
            var run = GameRun.InGamePlay(3, "pref 3 SugarCanefarm3L2");
            var lm = run.Get<LevelManager>("LevelManager");
            Assert.True(lm.farmLevels[2].Levels[1].activeSelf);
            Assert.False(lm.farmLevels[2].Levels[0].activeSelf);
            Assert.False(lm.farmLevels[0].Levels[0].activeSelf);
            // The matching farmLevelsSV entry supplies the vehicle that SwitchControl holds as its
            // first.
            Assert.Same(lm.farmLevelsSV[2].Levels[1].vehicles[0], run.Get<GameObject>("SwitchControl.vehicles[0]"));
            Assert.Equal(0, Preferences.Instance.PickCount);
            // InGamePlay has already waited 13 s, yet the black screen is still up; it is expected
            // to be gone 2.2 s later.
            Assert.True(On(run, "GameManager.BlackScreen.gameObject"));
            run.Do("wait 2.2");
            Assert.False(On(run, "GameManager.BlackScreen.gameObject"));
        }

        // Levels 13 and 413 hide the excavator, crane and tower controls; other levels keep them.
        [Theory]
        [InlineData(13, false)]
        [InlineData(413, false)]
        [InlineData(2, true)]
        public void HudButtonSetsFollowLevel(int level, bool controls)
        {
            // The Level pref is written before the farm is selected, and each of the three HUD
            // groups is sampled at one index.
            var run = GameRun.InGamePlay(1, "pref Level " + level);
            Assert.Equal(controls, On(run, "GameManager.EXBtnControlls[0]"));
            Assert.Equal(controls, On(run, "GameManager.CraneControlls[1]"));
            Assert.Equal(controls, On(run, "GameManager.towerbtns[2]"));
        }

        [Fact]
        public void B2_PauseAndExtras()
        {
            // Pause is expected to stop time, show the pause panel and disable the RCC canvas.
            var run = GameRun.InGamePlay(1, "pref Level 10").Do("press GameManager.btn_pause");
            Assert.Equal(0f, Time.timeScale);
            Assert.True(On(run, "GameManager.pnPause"));
            Assert.False(run.Get<Canvas>("GameManager.rccCanvas.Canvas").enabled);
            // After resume, Skip sets timeScale to 10, and the next check expects it back at 1
            // within 0.1 s.
            run.Do("press GameManager.btn_resume\npress GameManager.Skip");
            Assert.False(On(run, "GameManager.pnPause"));
            Assert.Equal(10f, Time.timeScale);
            run.Do("wait 0.1");
            Assert.Equal(1f, Time.timeScale);
            // All three cameras start off so the cycle's first state is known; ChangeCamera then
            // lights 0, 1, 2 and wraps back to 0, with one active at a time.
            run.Do("set GameManager.cameras[0].active false\nset GameManager.cameras[1].active false\nset GameManager.cameras[2].active false");
            string[] seen = new string[4];
            for (int i = 0; i < 4; i++)
            {
                run.Do("press GameManager.ChangeCamera");
                // bool.ToString yields "True" or "False", which is what the expected strings
                // spell.
                seen[i] = "" + On(run, "GameManager.cameras[0]") + On(run, "GameManager.cameras[1]") + On(run, "GameManager.cameras[2]");
            }
            Assert.Equal(new[] { "TrueFalseFalse", "FalseTrueFalse", "FalseFalseTrue", "TrueFalseFalse" }, seen);
            Assert.False(On(run, "GameManager.freeLookCamera"));
            run.Do("press GameManager.btn_moreFun\npress GameManager.btn_rate\npress GameManager.LiftPlaySound");
            // moreFun and rate each write one "OpenURL: " line, while LiftPlaySound writes none.
            Assert.Equal(2, run.Output.FindAll(l => l.StartsWith("OpenURL: ")).Count);
            var sound = run.Get<AudioSource>("GameManager.AudioSource");
            Assert.True(sound.isPlaying);
            Assert.Same(run.Get<AudioClip>("GameManager.LiftSoundClip"), sound.clip);
        }

        [Fact]
        public void B3_GameOver_ShowsPanelOnceAndReplays()
        {
            // The Gameover trigger gets two stay contacts tagged Over and one tagged Player;
            // however many contacts arrive, exactly one "ads: ShowSequence 2" line must appear.
            var run = GameRun.InGamePlay(2).Do("spawn Gameover\nwait 0.1\nstay Gameover Over\nstay Gameover Over\nstay Gameover Player\nwait 0.1");
            Assert.True(On(run, "GameManager.pnGameOver"));
            Assert.False(run.Get<Canvas>("GameManager.rccCanvas.Canvas").enabled);
            Assert.Single(run.Output.FindAll(l => l == "ads: ShowSequence 2"));
            // As in LevelCompleteRunsOncePerLoad, a game over is expected to stop LevelComplete
            // from moving farm 2's saved stage past Cornfarm2L1.
            run.Do("press GameManager.LevelComplete");
            Assert.Equal("Cornfarm2L1", GameRun.Stage(2));
            // Replay and MainMenu each switch scenes within 0.1 s; the 13 s wait lets the loading
            // scene finish first.
            run.Do("press GameManager.btn_Replay\nwait 0.1");
            Assert.Equal("LoadingScene", Engine.ActiveScene);
            run.Do("wait 13\npress GameManager.btn_MainMenu\nwait 0.1");
            Assert.Equal("MainMenu", Engine.ActiveScene);
        }

        [Fact]
        public void B4_LevelComplete_SavesNextStageThenLoadsOnAndReplayStepsBack()
        {
            // Farm 3 at stage 4 with FC H: LevelComplete resets farm 3 to L1, moves Field on to 4,
            // unlocks farm 4 and leaves Farm3Lock at 0.
            var run = GameRun.InGamePlay(3, "pref 3 SugarCanefarm3L4").Do("set GameManager.FC H\npress GameManager.LevelComplete");
            Assert.Equal("SugarCanefarm3L1", GameRun.Stage(3));
            Assert.Equal(4, GameRun.Int("Field"));
            Assert.Equal(1, GameRun.Int("Farm4Lock"));
            Assert.Equal(0, GameRun.Int("Farm3Lock"));
            Assert.True(On(run, "GameManager.pnLevelComplete"));
            // Replay steps back: Field returns to 3, farm 3 gets its L4 stage again and farm 4
            // sits at L1.
            run.Do("press GameManager.LevelManagerReplay");
            Assert.Equal(3, GameRun.Int("Field"));
            Assert.Equal("SugarCanefarm3L4", GameRun.Stage(3));
            Assert.Equal("Tomatofarm4L1", GameRun.Stage(4));
            // The switch to LoadingScene is expected between 5.9 s and 6.1 s after the replay
            // press.
            run.Do("wait 5.9");
            Assert.Equal("GamePlay", Engine.ActiveScene);
            run.Do("wait 0.2");
            Assert.Equal("LoadingScene", Engine.ActiveScene);
            run.Do("wait 13");
            // After loading, farm 3's stage 4 object is active, so the replay reloads the restored
            // stage.
            Assert.True(run.Get<LevelManager>("LevelManager").farmLevels[2].Levels[3].activeSelf);
            run.Do("press GameManager.btn_Next\nwait 0.1");
            Assert.Equal("LoadingScene", Engine.ActiveScene);
        }

        [Theory]
        [InlineData('P', "Wheatfarm1L2", 1)]
        [InlineData('S', "Wheatfarm1L3", 1)]
        [InlineData('W', "Wheatfarm1L4", 1)]
        [InlineData('H', "Wheatfarm1L1", 0)]
        [InlineData('X', "Wheatfarm1L1", 1)]
        public void CalculateLevelWritesStageDigitOfFC(char fc, string saved, int lockValue)
        {
            // Farm1Lock starts at 1 so the H case can show it cleared; P, S and W save L2, L3 and
            // L4, while X matches none of them, saves L1 and keeps the lock.
            var run = GameRun.InGamePlay(1, "pref Farm1Lock 1").Do("set GameManager.FC " + fc + "\npress GameManager.calculateLevel");
            Assert.Equal(saved, GameRun.Stage(1));
            Assert.Equal(lockValue, GameRun.Int("Farm1Lock"));
        }

        // After farm 6's harvest nothing moves on and the scene stays.
        [Fact]
        public void LastFarmHarvestStopsThere()
        {
            // Farm 6 with FC H: Field stays 6 and the scene stays GamePlay after 8 s, unlike farm
            // 3 in B4, which moves Field on to 4.
            var run = GameRun.InGamePlay(6, "pref 6 Cabbagefarm6L4").Do("set GameManager.FC H\npress GameManager.LevelComplete\nwait 8");
            Assert.Equal(6, GameRun.Int("Field"));
            Assert.Equal(0, GameRun.Int("Farm6Lock"));
            Assert.Equal("Cabbagefarm6L1", GameRun.Stage(6));
            Assert.False(On(run, "GameManager.nextLevelText"));
            Assert.Equal("GamePlay", Engine.ActiveScene);
        }

        // Level complete counts once a scene load, and not after a game over unless allowed.
        [Theory]
        [InlineData(false, false, "Tomatofarm4L2")]
        [InlineData(true, false, "Tomatofarm4L1")]
        [InlineData(true, true, "Tomatofarm4L2")]
        public void LevelCompleteRunsOncePerLoad(bool gameOver, bool allowed, string saved)
        {
            var run = GameRun.InGamePlay(4);
            // Both flags are set on the manager directly, before any button is pressed.
            run.Get<GameManager>("GameManager").GameoverBool = gameOver;
            run.Get<GameManager>("GameManager").notallowgameover = allowed;
            // By the FC table above, a counted second press with S would save L3; L2 shows that
            // only the first press counted, and L1 shows that neither did after a game over that
            // was not allowed.
            run.Do("press GameManager.LevelComplete\nset GameManager.FC S\npress GameManager.LevelComplete");
            Assert.Equal(saved, GameRun.Stage(4));
        }
    }
}
