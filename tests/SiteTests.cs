/*
 * Starts farm 1's GamePlay at a chosen Level pref and drives construction-site scripts: excavator
 * piles into the mixer, sand pick, parking and smart parking, mixer truck fill, road building, and
 * ParkingManager's per-level branches and buttons. Done counts as completion only when farm 1's
 * saved stage reads Wheatfarm1L2. Spot and Park are shared script fragments, and Park takes both
 * zones of a spot by setting tNum before each stay.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SiteTests
    {
        static GameRun Level(int level, string script)
        {
            // The Level pref is written before the farm is selected, so the GamePlay scene starts
            // on that level.
            return GameRun.InGamePlay(1, "pref Level " + level).Do(script);
        }

        // LevelComplete moves farm 1's saved stage on.
        static bool Done { get { return GameRun.Stage(1) == "Wheatfarm1L2"; } }

        static string Times(int n, string line)
        {
            return string.Concat(Enumerable.Repeat(line + "\n", n));
        }

        static string Wait(double seconds)
        {
            // Invariant culture prints 2.1 as "2.1" under any locale; the leading newline lets
            // this follow a line that has no trailing newline.
            return "\nwait " + seconds.ToString(CultureInfo.InvariantCulture);
        }

        const string Spot = "spawn ParkingManager\nspawn ParkingTrigger\n";
        /// <summary>
        /// After 2.1 s, zone 1 gets a staying Vehicle contact and zone 2 a staying Player contact.
        /// </summary>
        const string Park = "wait 2.1\nset ParkingTrigger.tNum 1\nstay ParkingTrigger Vehicle\nset ParkingTrigger.tNum 2\nstay ParkingTrigger Player\n";

        [Fact]
        public void D6_SandGravelMixer_Level6_PilesLoadBucketThenMixerCompletes()
        {
            var run = Level(6, "spawn ExcavatorControl\nspawn SandGravelHandler\nspawn MixerHoleFillerClass\nspawn Mixture\nwait 2.1\n"
                + "set ExcavatorControl.SandMesh.active false\nset ExcavatorControl.gravelMesh.active false\npress Mixture.MixerUp\nwait 2.1");
            // After MixerUp the page is 1, and vehicle 1's car controller is disabled.
            Assert.Equal(1, run.Get<int>("MissionUI.currentPage"));
            Assert.False(run.Get<Behaviour>("LevelManager.playervehicles[5].Vehicles[1].RCC_CarControllerV3").enabled);
            // With the default Id the handler fills the sand mesh; after Id is set to 1 it fills
            // the gravel mesh instead.
            run.Do("enter SandGravelHandler Hand");
            Assert.True(run.Active("ExcavatorControl.SandMesh"));
            Assert.False(run.Active("ExcavatorControl.gravelMesh"));
            run.Do("enter MixerHoleFillerClass Hand");
            Assert.False(run.Active("ExcavatorControl.SandMesh"));
            // SpeacialCheck stays false after sand alone and turns true once gravel has also been
            // dropped, moving the page to 2.
            Assert.False(run.Get<bool>("MixerHoleFillerClass.SpeacialCheck"));
            run.Do("set SandGravelHandler.Id 1\nenter SandGravelHandler Hand");
            Assert.True(run.Active("ExcavatorControl.gravelMesh"));
            run.Do("enter MixerHoleFillerClass Hand");
            Assert.False(run.Active("ExcavatorControl.gravelMesh"));
            Assert.True(run.Get<bool>("MixerHoleFillerClass.SpeacialCheck"));
            Assert.Equal(2, run.Get<int>("MissionUI.currentPage"));
            // After MixerDown and Rotate the page is 3 at 7.9 s, and completion comes by 8.1 s.
            run.Do("press Mixture.MixerDown\npress Mixture.Rotate\nwait 7.9");
            Assert.Equal(3, run.Get<int>("MissionUI.currentPage"));
            Assert.False(Done);
            run.Do("wait 0.2");
            Assert.True(Done);
        }

        [Fact]
        public void D6_MixerAxisHeldRaisesOnce()
        {
            // The axis is held for 0.5 s, yet the mixer part ends at exactly 90 degrees, so the
            // held input raises it once.
            var run = Level(6, "spawn MixerHoleFillerClass\nspawn Mixture\nwait 2.1\naxis MiserUp&Down 1\nwait 0.5\npress MissionUI.btnCloseBriefing\nwait 1.6");
            Assert.False(run.Active("MissionUI.briefingPanel"));
            Assert.Equal(90f, run.Get<Transform>("Mixture.mixterPart.transform").localEulerAngles.x, 1);
        }

        [Fact]
        public void D7_Sandpick_ScoopDumpWaterAndPour_CompleteLevel()
        {
            // Two spots: the scoop's, then the dump's once the first is put away.
            var run = Level(6, "spawn Sandpick\nspawn Sandpick\nwait 2.1\nenter Sandpick Hand");
            // While the scoop runs the excavator controls are hidden; they return by 4.1 s and the
            // page moves to 1.
            Assert.False(run.Active("GameManager.EXBtnControlls[0]"));
            run.Do("wait 4.1");
            Assert.True(run.Active("GameManager.EXBtnControlls[0]"));
            Assert.Equal(1, run.Get<int>("MissionUI.currentPage"));
            // The first spot is switched off so the next enter reaches the second one, which is
            // set to stage 2.
            run.Do("set Sandpick.gameObject.active false\nset Sandpick.stage 2\nenter Sandpick Hand\nwait 16");
            Assert.Equal(2, run.Get<int>("MissionUI.currentPage"));
            Assert.False(run.Active("LevelManager.playervehicles[5].Vehicles[0]"));
            run.Do("press Sandpick.waterdrop\nwait 11.1");
            Assert.Equal(4, run.Get<int>("MissionUI.currentPage"));
            Assert.Same(run.Get("LevelManager.playervehicles[5].Vehicles[1]"), run.Get("GameManager.RCCcamera.RCC_Camera.playerCar"));
            // Completion after concfill is expected between 11.3 s and 11.7 s.
            run.Do("press Sandpick.concfill\nwait 11.3");
            Assert.False(Done);
            run.Do("wait 0.4");
            Assert.True(Done);
        }

        [Fact]
        public void D8_Parking_Level8ParksThenSmartParkingLifts()
        {
            // Eight SmartParkingHandler machines are spawned; after parking, the page is 2,
            // vehicle 0 is frozen and the park marker turns green.
            var run = Level(8, Times(8, "spawn SmartParkingHandler") + "spawn smartTrriger\n" + Spot + Park + "wait 0.1");
            Assert.Equal(2, run.Get<int>("MissionUI.currentPage"));
            Assert.Equal(RigidbodyConstraints.FreezeAll, run.Get<Rigidbody>("LevelManager.playervehicles[7].Vehicles[0].Rigidbody").constraints);
            Assert.Equal(Color.green, run.Get<MeshRenderer>("GameManager.ParkRenderer").material.color);
            var machines = Object.FindObjectsOfType<SmartParkingHandler>();
            // Hold and stop leave every platform at 1; rehold then lifts them all to 3 within 2.1
            // s.
            run.Do("press smartTrriger.hold\nwait 1\npress smartTrriger.stop\nwait 1");
            Assert.All(machines, m => Assert.Equal(1f, m.platform.transform.localPosition.y, 2));
            run.Do("press smartTrriger.rehold\nwait 2.1");
            Assert.All(machines, m => Assert.Equal(3f, m.platform.transform.localPosition.y, 3));
        }

        [Fact]
        public void D9_MixerTruckFill_Level3_FillsThenFreesTheTruck()
        {
            // The spot is the part the Level 3 branch hides once the truck is parked.
            var run = Level(3, "spawn ParkingManager SwitchVehicle.VehiclesParts[9]\nspawn ParkingTrigger\n");
            // After parking, the page is 1 and part 3 is shown; FILL then hides it within 9.1 s,
            // raises part 0 to 1.8 and frees the truck.
            run.Do(Park + "wait 0.1");
            Assert.Equal(1, run.Get<int>("MissionUI.currentPage"));
            Assert.True(run.Active("SwitchVehicle.VehiclesParts[3]"));
            run.Do("press SwitchVehicle.FILL\nwait 9.1");
            Assert.False(run.Active("SwitchVehicle.VehiclesParts[3]"));
            Assert.Equal(1.8f, run.Get<Transform>("SwitchVehicle.VehiclesParts[0].transform").localPosition.y, 3);
            Assert.Equal(2, run.Get<int>("MissionUI.currentPage"));
            Assert.Equal(RigidbodyConstraints.None, run.Get<Rigidbody>("LevelManager.playervehicles[2].Vehicles[0].Rigidbody").constraints);
            Assert.Same(run.Get("LevelManager.playervehicles[2].Vehicles[0]"), run.Get("GameManager.RCCcamera.RCC_Camera.playerCar"));
        }

        // Each road step completes the level on the entry past its count, and not before; the
        // roller and the cleaner show their progress on part 2's text.
        [Theory]
        [InlineData("RoadCreaterHandler", "Road", 551, 2.1, null)]
        [InlineData("RollerDirtHandler", "flat", 251, 0, "100%")]
        [InlineData("cleanroadscript", "dirt", 71, 0, "98%")]
        public void D10_RoadBuilding_CompletesPastItsCount(string type, string tag, int count, double delay, string text)
        {
            // Sends count - 1 entries, for example 550 roads; the delay of 0 for the roller and
            // the cleaner yields "wait 0", so they must complete on the final entry itself.
            var run = Level(5, "spawn " + type + "\nwait 1.1\n" + Times(count - 1, "enter " + type + " " + tag) + "wait 2.5");
            Assert.False(Done);
            if (text != null) Assert.Equal(text, run.Get<UnityEngine.UI.Text>("SwitchVehicle.VehiclesParts[2].Text").text);
            run.Do("enter " + type + " " + tag + Wait(delay));
            Assert.True(Done);
        }

        // ParkingManager's Level branches (Park: both zones of a spot taken) and its buttons: each
        // ends the level or opens its briefing page at its time, not before.
        [Theory]
        [InlineData(1, 1, Park, 1, "done")]
        [InlineData(1, 1, Park + "exit ParkingTrigger Trailer\n", 3, "page 0")]
        [InlineData(4, 1, Park, 2, "done")]
        [InlineData(10, 2, Park, 2, "done")]
        [InlineData(10, 1, Park, 0.2, "page 1")]
        [InlineData(7, 1, Park, 0.2, "page 2")]
        [InlineData(3, 2, Park, 4, "page 3")]
        [InlineData(6, 1, Park, 3, "page 5")]
        [InlineData(2, 1, "wait 2.1\npress ParkingManager.animationStart\n", 7.5, "done")]
        [InlineData(2, 1, "wait 2.1\npress ParkingManager.playAnimation\n", 10, "done")]
        [InlineData(2, 1, "wait 2.1\npress ParkingManager.fillWholeConcrete\n", 14, "done")]
        [InlineData(2, 1, "wait 2.1\npress ParkingManager.btnforwater\n", 15, "done")]
        public void ParkingManager_EndsByLevelAndButton(int level, int number, string script, double seconds, string result)
        {
            // Checks not done and page 0 at seconds - 0.2, then the result after 0.5 s more, so
            // the event must fall in that window; for example, Level 10 spot 1 turns to page 1
            // between 0 s and 0.3 s.
            var run = Level(level, Spot + "set ParkingManager.number " + number + "\n" + script + Wait(seconds - 0.2));
            Assert.False(Done);
            Assert.Equal(0, run.Get<int>("MissionUI.currentPage"));
            run.Do("wait 0.5");
            Assert.Equal(result, Done ? "done" : "page " + run.Get<int>("MissionUI.currentPage"));
        }

        // While the vehicle stays parked, the spot's sequence runs once: a closed briefing stays closed.
        [Theory]
        [InlineData(3, 1, "EnTer Enter")]
        [InlineData(7, 1, "EnTer7")]
        [InlineData(10, 1, "EnTer110")]
        [InlineData(10, 2, "EnTer110")]
        public void ParkingManager_SpotRunsOnceWhileTheVehicleStays(int level, int number, string log)
        {
            // After parking, 2.5 s pass and the briefing is closed; the spot's log line must
            // appear once and the briefing must stay closed 0.5 s later.
            var run = Level(level, Spot + "set ParkingManager.number " + number + "\n" + Park + "wait 2.5\npress MissionUI.btnCloseBriefing\nwait 0.5");
            Assert.Single(run.Output, l => l == log);
            Assert.False(run.Active("MissionUI.briefingPanel"));
        }
    }
}
