/*
 * Plays farm missions and stage hand-offs through GameRun scripts. Mission re-tags one scene
 * object, GameManager.pnGameOver, as a field piece and touches it first by path, then by tag. It
 * then checks the progress text, the stage saved through GameRun.Stage, and completion, which is
 * read as the RCC canvas being disabled. HandedOver checks that a finished stage activated the
 * next level, gave its vehicle to the camera and opened the right briefing page.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class FarmMissionTests
    {
        /// <summary>
        /// Each repeat ends in a newline; n of 0 gives an empty string, and a negative n throws
        /// from Enumerable.Repeat.
        /// </summary>
        static string Times(int n, string line) { return string.Concat(Enumerable.Repeat(line + "\n", n)); }

        /// <summary>
        /// In these tests a stage counts as complete once this canvas is disabled.
        /// </summary>
        static bool Complete(GameRun run) { return !run.Get<Canvas>("GameManager.rccCanvas.Canvas").enabled; }

        /// <summary>
        /// Plays a farm stage's mission to its end: one piece entered twice counts once, the
        /// stage stays open one piece short of its count, and the last piece saves the next stage.
        /// </summary>
        static GameRun Mission(int farm, string saved, string type, string tag, int pieces, string shortText, string next, string contact = "enter", string spawn = "")
        {
            // The spawn script runs, then 0.1 s passes before re-tagging. Two contacts by path
            // count once and leave the object tagged "Un"; pieces - 2 contacts by tag then make
            // pieces - 1, e.g. 39 of 40 plowing pieces showing "97%".
            var run = GameRun.InGamePlay(farm, "pref " + farm + " " + saved);
            string piece = contact + " " + type + " GameManager.pnGameOver";
            run.Do(spawn + "\nwait 0.1\nset GameManager.pnGameOver.tag " + tag + "\n" + piece + "\n" + piece + "\n"
                + Times(pieces - 2, contact + " " + type + " " + tag) + "wait 0.1");
            Assert.Equal("Un", run.Get<GameObject>("GameManager.pnGameOver").tag);
            Assert.Equal(shortText, run.Get<Text>("GameManager.ProgressText").text);
            Assert.False(Complete(run));
            // The saved stage changes only with the last piece.
            Assert.Equal(saved, GameRun.Stage(farm));
            run.Do(contact + " " + type + " " + tag + "\nwait 0.1");
            Assert.True(Complete(run));
            Assert.Equal(next, GameRun.Stage(farm));
            Assert.DoesNotContain(run.Output, l => l.Contains("Exception"));
            return run;
        }

        [Fact]
        public void C1_Plowing_CompletesStageAtTotal()
        {
            Mission(1, "Wheatfarm1L1", "Plowing", "Plowing", 40, "97%", "Wheatfarm1L2");
            Assert.Equal(1, GameRun.Int("Field"));
        }

        /// <summary>
        /// Here 299 of 300 pieces already show "100%".
        /// </summary>
        [Fact]
        public void C2_Seeding_CompletesStageAfterTotal()
        {
            // total 299 is compared with '>', so the 300th spot completes the stage.
            Mission(3, "SugarCanefarm3L2", "seeding", "Seeding", 300, "100%", "SugarCanefarm3L3");
        }

        [Theory]
        [InlineData("enter", "Watering", "")]
        [InlineData("particle", "characterparticlecollision", "spawn characterparticlecollision")]
        public void C3_Watering_CompletesStageAtTotal(string contact, string type, string spawn)
        {
            // Both rows count 340 pieces: one through enter contacts, the other through particle
            // contacts on the spawned characterparticlecollision object.
            Mission(4, "Tomatofarm4L3", type, "Watering", 340, "99%", "Tomatofarm4L4", contact, spawn);
        }

        [Fact]
        public void C4_Harvesting_OnFarm2_GrowsHayBalesAndUnlocksNextFarm()
        {
            // On farm 2, crop pieces named "1C" grow their pair of bales once 52 are cut.
            var run = GameRun.InGamePlay(2, "pref 2 Cornfarm2L4");
            // Fifty-one cuts of a piece named 1C leave bale 8 at scale 1; the 52nd cut, after 1.1
            // s, grows bales 8 and 10 to 1.2.
            const string bale = "LevelManager.farmLevelsSV[1].Levels[3].VehiclesParts[";
            string cut = "set GameManager.pnGameOver.tag Harvesting\nenter Harvesting GameManager.pnGameOver\n";
            run.Do("set GameManager.pnGameOver.name 1C\n" + Times(51, cut) + "wait 1.1");
            Assert.Equal(new Vector3(1, 1, 1), run.Get<GameObject>(bale + "8]").transform.localScale);
            run.Do(cut + "wait 1.1");
            Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), run.Get<GameObject>(bale + "8]").transform.localScale);
            Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), run.Get<GameObject>(bale + "10]").transform.localScale);
            // Mission plays its own run on farm 2; after L4 the saved stage wraps to Cornfarm2L1,
            // and Field becomes 3, Farm3Lock 1 and Farm2Lock 0.
            Mission(2, "Cornfarm2L4", "Harvesting", "Harvesting", 338, "99%", "Cornfarm2L1");
            Assert.Equal(3, GameRun.Int("Field"));
            Assert.Equal(1, GameRun.Int("Farm3Lock"));
            Assert.Equal(0, GameRun.Int("Farm2Lock"));
        }

        [Fact]
        public void C5_Grass_CompletesAtTotalAndHidesTufts()
        {
            // Grass shows no progress and leaves FC at 'P'.
            var run = Mission(1, "Wheatfarm1L1", "grassHandler", "grass", 180, "", "Wheatfarm1L2", "enter", "spawn grassHandler");
            // Half a second after the last grass piece, the reused piece object is inactive.
            run.Do("wait 0.5");
            Assert.False(run.Active("GameManager.pnGameOver"));
        }

        [Fact]
        public void C6_TreeLoading_ThirteenTreesThenHandOffToFarm5()
        {
            // The tractor is frozen 3.5 s after the tree contact and free again by 6.5 s, with
            // tree1 now under the tractor handler.
            var run = GameRun.InGamePlay(1).Do("spawn TreePlacementHandler\nspawn TreeTractorHandler\nwait 2.1\nenter TreeTractorHandler tree\nwait 3.5");
            var tractor = run.Get<Rigidbody>("TreeTractorHandler.tractor.Rigidbody");
            Assert.Equal(RigidbodyConstraints.FreezeAll, tractor.constraints);
            run.Do("wait 3");
            Assert.Equal(RigidbodyConstraints.None, tractor.constraints);
            Assert.Same(run.Get<Component>("TreeTractorHandler").transform, run.Get<GameObject>("TreeTractorHandler.tree1").transform.parent);
            // Twelve placements at 0.5 s intervals put trees[11] under the third vehicle part but
            // leave farmLevels[4].Levels[0] off; the thirteenth hands off within 4.1 s.
            run.Do(Times(12, "enter TreePlacementHandler tree\nwait 0.5") + "wait 2");
            Assert.Same(run.Get<GameObject>("SwitchVehicle.VehiclesParts[2]").transform, run.Get<GameObject>("TreePlacementHandler.trees[11]").transform.parent);
            Assert.False(run.Active("LevelManager.farmLevels[4].Levels[0]"));
            run.Do("enter TreePlacementHandler tree\nwait 4.1");
            HandedOver(run, "LevelManager.farmLevels[4].Levels[0]", "LevelManager.farmLevelsSV[4].Levels[0].vehicles[0]", 4, 0);
        }

        [Fact]
        public void C6_TreeLoading_ReplayLiftsTheFirstTreeAgain()
        {
            // After a replay and 13 s, a newly spawned handler is entered again; the arm reaching
            // 11.75 degrees on x shows that the first lift runs again.
            var run = GameRun.InGamePlay(1).Do("spawn TreeTractorHandler\nwait 0.1\nenter TreeTractorHandler tree\nwait 6.1\npress GameManager.btn_Replay\nwait 13\n"
                + "spawn TreeTractorHandler\nwait 0.1\nenter TreeTractorHandler tree\nwait 1.1");
            Assert.Equal(11.75f, run.Get<Transform>("TreeTractorHandler.arm.transform").localEulerAngles.x, 2);
        }

        [Fact]
        public void C7_PlankLoading_TwelvePlanksThenComplete()
        {
            // Eleven planks put placing[10] under the fifth vehicle part, show arrow 11 and hide
            // trigger 9. The twelfth plank hides arrow 10 within 1.9 s and completes the stage
            // between 1.9 and 2.1 s.
            var run = GameRun.InGamePlay(1).Do("spawn woodenhandler\nwait 0.6\n" + Times(11, "enter woodenhandler woodentrriger") + "wait 2.1");
            Assert.Same(run.Get<GameObject>("SwitchVehicle.VehiclesParts[4]").transform, run.Get<GameObject>("woodenhandler.placing[10]").transform.parent);
            Assert.True(run.Active("woodenhandler.arrows[11]"));
            Assert.False(run.Active("woodenhandler.trrigers[9]"));
            Assert.False(Complete(run));
            run.Do("enter woodenhandler woodentrriger\nwait 1.9");
            Assert.False(run.Active("woodenhandler.arrows[10]"));
            Assert.False(Complete(run));
            run.Do("wait 0.2");
            Assert.True(Complete(run));
        }

        static void HandedOver(GameRun run, string root, string car, int farm, int page)
        {
            // An empty root skips the level check; the briefing must show the given page of the
            // farm and not the page after it.
            if (root != "") Assert.True(run.Active(root));
            Assert.Same(run.Get(car), run.Get("GameManager.RCCcamera.RCC_Camera.playerCar"));
            Assert.True(run.Active("GameManager.RCCcamera"));
            Assert.False(run.Active("GameManager.BlackScreen.gameObject"));
            Assert.True(run.Active("MissionUI.briefingPanel"));
            Assert.True(run.Active("MissionUI.farms[" + farm + "].pages[" + page + "]"));
            Assert.False(run.Active("MissionUI.farms[" + farm + "].pages[" + (page + 1) + "]"));
            Assert.DoesNotContain(run.Output, l => l.Contains("Exception"));
        }

        const string SV = "LevelManager.farmLevelsSV";

        /// <summary>
        /// Each row's wait is how long that hand-off takes; Enterance with lv 1 also needs the
        /// changevechicle press after 4 s.
        /// </summary>
        [Theory]
        [InlineData("MissionAI", 1, "press MissionAI.missionDone", 12.5, "", "SwitchVehicle.vehicles[0]", 1, 3)]
        [InlineData("MissionAI", 2, "press MissionAI.missionDone", 34, "[3].Levels[0]", SV + "[3].Levels[0].vehicles[0]", 3, 0)]
        [InlineData("MissionAI", 3, "press MissionAI.missionDone", 26.5, "", SV + "[5].Levels[2].vehicles[0]", 5, 2)]
        [InlineData("MissionAI", 4, "press MissionAI.missionDone", 11.5, "", SV + "[4].Levels[2].vehicles[0]", 4, 2)]
        [InlineData("MissionAI", 5, "press MissionAI.missionDone", 7, "[3].Levels[1]", SV + "[3].Levels[1].vehicles[0]", 3, 1)]
        [InlineData("MissionAI", 6, "press MissionAI.missionDone", 7.5, "[2].Levels[0]", SV + "[2].Levels[0].vehicles[0]", 2, 0)]
        [InlineData("Enterance", 1, "enter Enterance Player\nwait 4\npress Enterance.changevechicle", 3.5, "[5].Levels[1]", SV + "[5].Levels[1].vehicles[0]", 5, 1)]
        [InlineData("Enterance", 2, "enter Enterance Player", 6.5, "[3].Levels[2]", SV + "[3].Levels[2].vehicles[0]", 3, 2)]
        [InlineData("Enterance", 3, "enter Enterance Player", 6.5, "[2].Levels[2]", SV + "[2].Levels[2].vehicles[0]", 2, 2)]
        public void C8_StageHandOff_ActivatesNextStageAndHandsCamera(string type, int lv, string cmd, float wait, string root, string car, int farm, int page)
        {
            var run = GameRun.InGamePlay(1).Do("spawn " + type + "\nset " + type + ".lv " + lv + "\nwait 2.1\n" + cmd + "\nwait " + wait);
            HandedOver(run, root == "" ? "" : "LevelManager.farmLevels" + root, car, farm, page);
        }

        [Fact]
        public void MissionAI_HandsOffOnlyWhenEveryBridgeIsDone()
        {
            // With two bridges, one missionDone press leaves farmLevels[2].Levels[0] off, and a
            // second press turns it on.
            var run = GameRun.InGamePlay(1).Do("spawn BridgeAI\nspawn BridgeAI\nspawn MissionAI\nset MissionAI.lv 6\nwait 2.1\npress MissionAI.missionDone\nwait 5");
            Assert.False(run.Active("LevelManager.farmLevels[2].Levels[0]"));
            run.Do("press MissionAI.missionDone\nwait 5");
            Assert.True(run.Active("LevelManager.farmLevels[2].Levels[0]"));
        }

        [Fact]
        public void C8_QuickSwitchBringsVehicle_Enterance1WidensCameraThenRestores()
        {
            const string car = "LevelManager.playervehicles[6].Vehicles[0]";
            var run = GameRun.InGamePlay(1).Do("spawn QuickSwitch\nspawn enterance1\nset " + car + ".active false\nwait 2.1");
            run.Get<GameObject>("QuickSwitch.place").transform.position = new Vector3(5, 0, 2);
            // The Untagged contact comes first and the Player contact starts the switch. At 0.9 s
            // the black screen is up and the car still hidden; by 1.1 s the car stands at the
            // place position, and by 3.1 s the screen is gone.
            run.Do("enter QuickSwitch Untagged\nenter QuickSwitch Player\nwait 0.9");
            Assert.True(run.Active("GameManager.BlackScreen.gameObject"));
            Assert.False(run.Active(car));
            run.Do("wait 0.2");
            Assert.True(run.Active(car));
            Assert.Equal(new Vector3(5, 0, 2), run.Get<GameObject>(car).transform.position);
            run.Do("wait 2");
            Assert.False(run.Active("GameManager.BlackScreen.gameObject"));

            var cam = run.Get<RCC_Camera>("GameManager.RCCcamera.RCC_Camera");
            // After the contact, enterance1 keeps distance 6 for 2.9 s and then sets 16 and height
            // 8; entering again restores 10 and 6 at once.
            run.Do("enter enterance1 Player\nwait 2.9");
            Assert.Equal(6f, cam.TPSDistance);
            run.Do("wait 0.2");
            Assert.Equal((16f, 8f), (cam.TPSDistance, cam.TPSHeight));
            run.Do("enter enterance1 Player");
            Assert.Equal((10f, 6f), (cam.TPSDistance, cam.TPSHeight));
        }
    }
}
