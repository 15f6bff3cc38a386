/*
 * Drives mission scripts spawned into farm 1's GamePlay scene, plus a few ambient scripts in the
 * start scene: break, ladder and line counters, rack loading and vehicle handover, camera-tap
 * picks, lifts and trailers, cement bags, a timed animation, traffic, kept objects and
 * colour-cycling arrows. Most tests send one hit short of a threshold, assert the level is not
 * done, then send the last hit and assert that it is. Progress is read from farm 1's saved stage,
 * MissionUI.currentPage and the run's Output lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoadingAndAmbientTests
    {
        // Farm 1 stands at plowing; a LevelComplete moves its saved stage on to 2.
        static bool Done() { return GameRun.Stage(1).EndsWith("2"); }
        /// <summary>
        /// Repeats the lines n times, each ending in a newline, so the result can be prefixed to
        /// further commands; n of 0 gives an empty string.
        /// </summary>
        static string Times(int n, string lines) { return string.Concat(Enumerable.Repeat(lines + "\n", n)); }
        static int Page(GameRun run) { return run.Get<int>("MissionUI.currentPage"); }
        /// <summary>
        /// A Hand exit after this sequence is what hands the vehicle back in the Level 10 test;
        /// sent twice, it still yields only one "Change" line.
        /// </summary>
        const string OpenHand = "set ExcavatorControl.minHand -60\nset ExcavatorControl.StateHand 1\nwait 0.1\nset ExcavatorControl.StateHand 0\n";

        // A contact on one given instance (the enter command reaches only the first).
        static GameObject Enter(Component c, string word)
        {
            // Creates a fresh object named and tagged with the word, then fires OnTriggerEnter on
            // the chosen component's object with it as the other collider.
            GameObject other = Engine.CreateObject(word, true);
            other.tag = word;
            Engine.Trigger(c.gameObject, "OnTriggerEnter", other);
            return other;
        }

        /// <summary>
        /// Parameters: the script to spawn, the contact tag, the hit count that completes, a line
        /// run after each hit, the path to show, and the text the last Output line must contain.
        /// </summary>
        [Theory]
        [InlineData("GarbageClean", "Break", 21, "", "SwitchVehicle.VehiclesParts[11].Text", "text=\"100%\"")]
        [InlineData("Breakbridge", "Break", 3, "", "SwitchVehicle.VehiclesParts[10]", "active=False")]
        // Each charge is its own BlastHandler; a spent one is switched off so the next is the first active.
        [InlineData("BlastHandler", "Hand", 10, "set BlastHandler.gameObject.active false", "BlastHandler.text", "text=\"100%\"")]
        public void D11_GarbageBreakBlast_CompleteAtTheirCount(string type, string tag, int hits, string next, string shown, string expected)
        {
            // One instance is spawned when next is empty; BlastHandler has next set, so 10 charges
            // are spawned, one for each hit.
            var run = GameRun.InGamePlay(1, "pref Level 1").Do(Times(next == "" ? 1 : hits, "spawn " + type) + "wait 2.5");
            // Sends hits - 1 contacts, for example 20 of Garbage's 21; for BlastHandler each
            // contact is followed by switching that charge off, so the next enter reaches the
            // following one.
            run.Do(Times(hits - 1, "enter " + type + " " + tag + "\n" + next) + "wait 3");
            Assert.False(Done());
            // The last hit completes the level, and show writes the shown path's state as the
            // final Output line.
            run.Do("enter " + type + " " + tag + "\nwait 3\nshow " + shown);
            Assert.True(Done());
            Assert.Contains(expected, run.Output.Last());
        }

        [Theory]
        [InlineData("PlaceLadders", 41, -3.2f)]
        [InlineData("DropLines", 15, -1.2f)]
        public void D12_LaddersAndLines_LowerTheStackAndCompleteAtTheirCount(string type, int hits, float stackY)
        {
            // laddertag is set to Ladder so the enter contacts, tagged Ladder, are the ones
            // counted.
            var run = GameRun.InGamePlay(1).Do("spawn " + type + "\nset " + type + ".laddertag Ladder");
            // The stack transform is taken before any hit so its final localPosition can be read
            // afterwards.
            Transform stack = run.Get<Transform>(type + ".ladders");
            run.Do("wait 0.5\n" + Times(hits - 1, "enter " + type + " Ladder\nwait 1") + "wait 2");
            Assert.False(Done());
            run.Do("enter " + type + " Ladder\nwait 2.5");
            Assert.True(Done());
            // The stack ends lower after all hits: -3.2 after 41 ladders and -1.2 after 15 lines.
            Assert.Equal(stackY, stack.localPosition.y, 3);
            Assert.DoesNotContain(run.Output, l => l.Contains("Exception"));
        }

        [Fact]
        public void D13_Level4_RackRidesTheTruckThenSupermarketCompletes()
        {
            // On Level 4 a racks contact is expected to reach page 2, hide vehicle 1 and put the
            // RCC camera on vehicle 0.
            var run = GameRun.InGamePlay(1, "pref Level 4").Do("spawn LoaderScript\nwait 1.5\nenter LoaderScript racks\nwait 5.5");
            Assert.Equal(2, Page(run));
            Assert.False(run.Active("LevelManager.playervehicles[3].Vehicles[1]"));
            Assert.Same(run.Get("LevelManager.playervehicles[3].Vehicles[0]"), run.Get("GameManager.RCCcamera.RCC_Camera.playerCar"));
            // After LoaderDown the level is still not done at 39 s, but the supermarket material
            // is already on popUpChangeMetrial[52]; completion follows within 1.5 s.
            run.Do("press LoaderScript.LoaderDown\nwait 39");
            Assert.False(Done());
            Assert.Same(run.Get("GameManager.materialSuperMarket"), run.Get<MeshRenderer>("GameManager.popUpChangeMetrial[52].MeshRenderer").material);
            run.Do("wait 1.5");
            Assert.True(Done());
        }

        [Fact]
        public void D13_Level10_ExcavatorDropHandsBackToTheTruckOnce()
        {
            var run = GameRun.InGamePlay(1, "pref Level 10").Do("spawn LoaderScript\nspawn ExcavatorControl\nwait 2.5\nenter LoaderScript racks\nexit LoaderScript Hand\nwait 3");
            // Racks load only on Level 4, and leaving without a drop hands nothing over.
            Assert.True(run.Get<MeshRenderer>("SwitchVehicle.VehiclesParts[2].MeshRenderer").enabled);
            // Vehicle 1 stays active, because nothing has been handed over yet.
            Assert.True(run.Active("LevelManager.playervehicles[9].Vehicles[1]"));
            // Two open-hand exits yield exactly one "Change"; vehicle 1 goes off, vehicle 0's car
            // controller is enabled and the page is 1.
            run.Do(OpenHand + "exit LoaderScript Hand\n" + OpenHand + "exit LoaderScript Hand\nwait 0.1");
            Assert.Single(run.Output, l => l == "Change");
            Assert.False(run.Active("LevelManager.playervehicles[9].Vehicles[1]"));
            Assert.True(run.Get<Behaviour>("LevelManager.playervehicles[9].Vehicles[0].RCC_CarControllerV3").enabled);
            Assert.Equal(1, Page(run));
        }

        [Theory]
        [InlineData(8)]
        [InlineData(9)]
        [InlineData(10)]
        public void CameraTouch_BothRacksCompleteLevel9AndStartTheTourOnLevel10(int level)
        {
            // Each pick gets a name and layer 8 before the taps; picks[0] is tapped twice and
            // picks[1] once.
            var run = GameRun.InGamePlay(1, "pref Level " + level).Do("spawn CameraTouch\nwait 1.5\n"
                + "set CameraTouch.picks[0].name Collider1\nset CameraTouch.picks[1].name Collider2\nset CameraTouch.picks[0].layer 8\nset CameraTouch.picks[1].layer 8\n"
                + "tap CameraTouch.picks[0]\nwait 0.1\ntap CameraTouch.picks[0]\nwait 0.1\ntap CameraTouch.picks[1]\nwait 0.1");
            var mui = run.Get<MissionUI>("MissionUI");
            // Of levels 8 to 10, only 9 hides obj[0], and only 10 hides VehiclesParts[6] and stops
            // the places[15] Animator.
            Assert.Equal(level == 9, !run.Active("CameraTouch.obj[0]"));
            Assert.Equal(level == 10, !run.Active("SwitchVehicle.VehiclesParts[6]"));
            Assert.Equal(level == 10, !run.Get<Behaviour>("CameraTouch.rh[1].places[15].Animator").enabled);
            // Level 9 completes between 19.5 s and 37.5 s after the taps; level 10 reaches page 8
            // instead, and level 8 does neither.
            run.Do("wait 19.5");
            Assert.False(Done());
            run.Do("wait 18");
            Assert.Equal(level == 9, Done());
            Assert.Equal(level == 10 ? 8 : 0, mui.currentPage);
            Assert.DoesNotContain(run.Output, l => l.Contains("Exception"));
        }

        [Fact]
        public void D14_LiftPalletJackTrailerAndPlazaLift_ReachTheirStops()
        {
            var run = GameRun.InGamePlay(1, "pref Level 12").Do("spawn LiftScript\nspawn PalletJack\nspawn Loader\nspawn PlazaCameraView\nwait 2.5\n"
                + "enter LiftScript Forklift\npress LiftScript.LiftUp\npress PalletJack.UpPointerDown\npress Loader.UnloadLoader\nwait 3");
            // On Level 12 the free-look camera follows playervehicles[7] vehicle 0, and the
            // trailer tips to 320 degrees about z.
            Assert.Equal(1, Page(run));
            Assert.Same(run.Get<GameObject>("LevelManager.playervehicles[7].Vehicles[0]").transform, run.Get("GameManager.freeLookCamera.FreeLookCam.m_Target"));
            Assert.Equal(320f, run.Get<Transform>("Loader.trailer.transform").localEulerAngles.z, 1);
            // 3.1 s later the plaza contact comes; by then the lift stands at 7.75, the lifter is
            // near 2.2, the trailer is back at 0 and the sand particles are off.
            run.Do("wait 3.1\nenter PlazaCameraView Car\nwait 2.1");
            Assert.Equal(7.75f, run.Get<Transform>("LiftScript.transform").localPosition.y, 3);
            Assert.InRange(run.Get<Transform>("PalletJack.lifter.transform").localPosition.y, 2.2f, 2.25f);
            Assert.Equal(0f, run.Get<Transform>("Loader.trailer.transform").localEulerAngles.z, 1);
            Assert.False(run.Active("Loader.sandParticles"));
            Assert.False(run.Active("LevelManager.playervehicles[11].Vehicles[0]"));
            // After 5 more seconds vehicle 11 appears, the fake car hides and Lift2 reaches 10.31.
            run.Do("wait 5");
            Assert.True(run.Active("LevelManager.playervehicles[11].Vehicles[0]"));
            Assert.False(run.Active("PlazaCameraView.FakeCar"));
            Assert.Equal(10.31f, run.Get<Transform>("PlazaCameraView.Lift2.transform").localPosition.y, 3);
        }

        [Fact]
        public void D15_StoneDropHandsBackAndSecondCementBagCompletes()
        {
            var run = GameRun.InGamePlay(1, "pref Level 7").Do("spawn stonesHandler\nspawn CementPickScript\nspawn CementPickScript\nwait 2\nenter stonesHandler Pick\nwait 3.1");
            // The stone drop hands back: page 1, vehicle 1 off and vehicle 0's mass at 5500.
            Assert.Equal(1, Page(run));
            Assert.False(run.Active("LevelManager.playervehicles[7].Vehicles[1]"));
            Assert.Equal(5500f, run.Get<Rigidbody>("LevelManager.playervehicles[7].Vehicles[0].Rigidbody").mass);
            // The bags are found by type so Enter can hit each one in turn, since the enter
            // command reaches only the first.
            var bags = Object.FindObjectsOfType<CementPickScript>();
            Enter(bags[0], "BoxPick");
            run.Do("wait 2.1");
            Assert.Equal(1, Preferences.Instance.PickCount);
            Enter(bags[1], "BoxPick");
            // The second bag completes the level between 2.9 s and 3.1 s after its contact.
            run.Do("wait 2.9");
            Assert.False(Done());
            run.Do("wait 0.2");
            Assert.True(Done());
        }

        [Fact]
        public void CementPick_SecondBagWithinTwoSecondsStillCompletes()
        {
            // Here the second bag comes 1 s after the first, yet PickCount still reads 1 and the
            // level completes within 3.1 s.
            var run = GameRun.InGamePlay(1, "pref Level 7").Do("spawn CementPickScript\nspawn CementPickScript\nwait 1");
            var bags = Object.FindObjectsOfType<CementPickScript>();
            Enter(bags[0], "BoxPick");
            run.Do("wait 1");
            Enter(bags[1], "BoxPick");
            run.Do("wait 3.1");
            Assert.Equal(1, Preferences.Instance.PickCount);
            Assert.True(Done());
        }

        [Fact]
        public void D16_AnimationHandsOverToTheNextVehicleAfterNineSeconds()
        {
            // obj[8] is still active at 8.9 s after the press and inactive at 9.1 s.
            var run = GameRun.InGamePlay(1).Do("spawn animationScript\nwait 1.5\npress animationScript.animation\nwait 8.9");
            Assert.True(run.Active("animationScript.obj[8]"));
            run.Do("wait 0.2");
            Assert.False(run.Active("animationScript.obj[8]"));
            // Unity's overloaded == reports a destroyed object as null, so this checks that
            // obj[11] was destroyed.
            Assert.True(run.Get<GameObject>("animationScript.obj[11]") == null);
            Assert.Equal(1, Page(run));
            // The camera moves to SwitchControl's second vehicle, and obj[5] is rotated to 90
            // degrees about x.
            Assert.Same(run.Get("SwitchControl.vehicles[1]"), run.Get("GameManager.RCCcamera.RCC_Camera.playerCar"));
            Assert.Equal(90f, run.Get<Transform>("animationScript.obj[5].transform").localEulerAngles.x, 1);
        }

        [Fact]
        public void E1_SceneLife_TrafficWheelsAndOneKeptObject()
        {
            // Runs in the start scene, without InGamePlay; TrafficMover is given a life of 3 s and
            // WheelMover gets Z set.
            var run = new GameRun("spawn DontDestroyOnLoad\nspawn DontDestroyOnLoad\nspawn TrafficCreater\nspawn TrafficMover\nspawn WheelMover\n"
                + "set WheelMover.Z true\nset TrafficMover.life 3\nwait 1");
            // After 1 s the mover is at z -5, the wheel has turned to 140 degrees and the creator
            // has no child yet.
            Assert.Equal(-5f, run.Get<Transform>("TrafficMover.transform").position.z, 1);
            Assert.Equal(140f, run.Get<Transform>("WheelMover.transform").localEulerAngles.z, 1);
            Assert.Equal(0, run.Get<Transform>("TrafficCreater.transform").childCount);
            // By 3.1 s the creator holds one child and no TrafficMover remains, since its 3 s life
            // has passed.
            run.Do("wait 2.1");
            Assert.Equal(1, run.Get<Transform>("TrafficCreater.transform").childCount);
            Assert.Empty(Object.FindObjectsOfType<TrafficMover>());
            // After the scene load only one of the two DontDestroyOnLoad objects survives.
            run.Do("press LevelSelection.btnSelectLevel 1\nwait 13");
            Assert.Equal("GamePlay", Engine.ActiveScene);
            Assert.Single(Object.FindObjectsOfType<DontDestroyOnLoad>());
        }

        [Fact]
        public void Ambient_ArrowHidesWhileItsVehicleStays_LoaderContactIsTheMission()
        {
            // With Name set to Truck, a staying Car leaves the arrow shown, a staying Truck hides
            // it, and the exit shows it again.
            var run = GameRun.InGamePlay(1).Do("spawn ArrowRangeController\nspawn PickObjects\nset ArrowRangeController.Name Truck\nwait 0.1\nstay ArrowRangeController Car");
            Assert.True(run.Active("ArrowRangeController.arrow"));
            run.Do("stay ArrowRangeController Truck");
            Assert.False(run.Active("ArrowRangeController.arrow"));
            // A PickObjects collision with Rock writes "Mission Failed" and one with Loader writes
            // "Mission Done", as the last two lines.
            run.Do("exit ArrowRangeController Truck\ncollide PickObjects Rock\ncollide PickObjects Loader");
            Assert.True(run.Active("ArrowRangeController.arrow"));
            Assert.Equal(new[] { "Mission Failed", "Mission Done" }, run.Output.Skip(run.Output.Count - 2));
        }

        [Fact]
        public void Ambient_ArrowsAndLightsCycleColours_2DItemsFlattenOnFirstContact()
        {
            var run = new GameRun("spawn ArrowHandler\nspawn animationColorScript\nspawn Collider2dHandler\nwait 0.4");
            // The materials are read once so their colours can be followed over the waits.
            Material arrow = run.Get<MeshRenderer>("ArrowHandler.MeshRenderer").material, light = run.Get<MeshRenderer>("animationColorScript.MeshRenderer").material;
            // The arrow is red at 0.4 s, partly green at 1.0 s and red again at 1.6 s.
            Assert.Equal(Color.red, arrow.color);
            // The first 2D contact is expected to flatten child 1 to a y scale of 0.004 and retag
            // the item "Un".
            GameObject item = Enter(run.Get<Collider2dHandler>("Collider2dHandler"), "2D");
            run.Do("wait 0.6");
            Assert.InRange(arrow.color.g, 0.5f, 0.99f);
            run.Do("wait 0.6");
            Assert.Equal(Color.red, arrow.color);
            Assert.Equal(0.004f, item.transform.GetChild(1).localScale.y, 4);
            Assert.Equal("Un", item.tag);
            // The light's red channel falls to near 0 by 1.6 s, and its green channel by 3.6 s.
            run.Do("wait 0.4");
            Assert.InRange(light.color.r, 0f, 0.01f);
            run.Do("wait 2");
            Assert.InRange(light.color.g, 0f, 0.01f);
        }
    }
}
