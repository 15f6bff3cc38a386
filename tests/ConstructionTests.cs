/*
 * Drives construction missions through GameRun: each test starts gameplay, feeds newline-separated
 * commands such as spawn, set, axis, press, enter, collide and wait, then reads state back by
 * dotted paths. Later Do calls continue the same run, so objects, timers and stick values carry
 * over. Times are seconds of simulated play, and several asserts sit just before or after a timed
 * change.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ConstructionTests
    {
        /// <summary>
        /// Adds a "pref Level" line holding the level ahead of the script; with no level given it
        /// is 0, as in the tower-crane, mobile-crane and threshold tests.
        /// </summary>
        static GameRun Play(string script, int level = 0)
        {
            return GameRun.InGamePlay(1, "pref Level " + level).Do(script);
        }

        /// <summary>
        /// Accepts a path that resolves to a Transform or a GameObject; any other object fails the
        /// cast, and a null result throws a NullReferenceException.
        /// </summary>
        static Transform T(GameRun run, string path) { object o = run.Get(path); return o as Transform ?? ((GameObject)o).transform; }

        /// <summary>
        /// Local Euler angles come back between 0 and 360, so a joint turned to -20 reads about 340
        /// and one turned to -10 reads about 350.
        /// </summary>
        static Vector3 Angles(GameRun run, string path) { return T(run, path).localEulerAngles; }

        /// <summary>
        /// In these tests the distance reads 6 while a bridge hand-off is still pending and 16 once
        /// it has happened.
        /// </summary>
        static float TpsDistance(GameRun run) { return run.Get<RCC_Camera>("GameManager.RCCcamera.RCC_Camera").TPSDistance; }

        [Fact]
        public void D1_CranePickAndPlace_AttachDropThenHandOff()
        {
            // Entering the hook with a PlacingBody tag, after the 2.1 s wait, makes it hold the
            // part as a child and shows the attach button.
            var run = Play("spawn MissionAI\nspawn BridgeAI\nwait 2.1\nenter AttachOnCollision_QR2 PlacingBody", 1);
            var part = run.Get<GameObject>("AttachOnCollision_QR2.PickObject");
            Assert.Same(run.Get<AttachOnCollision_QR2>("AttachOnCollision_QR2").transform, part.transform.parent);
            Assert.True(run.Active("GameManager.AttachBtn"));
            // The second argument here is a path, so the held part itself touches the bridge; 1.1
            // s later it is tagged "Un", unparented and set at a fixed world position.
            run.Do("enter BridgeAI AttachOnCollision_QR2.PickObject\nwait 1.1");
            Assert.Equal("Un", part.tag);
            Assert.Null(part.transform.parent);
            Assert.Equal(new Vector3(43.31f, 11.95f, -19.79f), part.transform.position);
            Assert.False(run.Active("SwitchVehicle.PickAnimation[0]"));
            // Twelve seconds on, the distance is 16 and the mission UI is on page 3; nine more
            // seconds give the second placing wall its PlacingBody tag and bring back page 1.
            run.Do("wait 12");
            Assert.Equal(16f, TpsDistance(run));
            Assert.Equal(3, run.Get<int>("MissionUI.currentPage"));
            run.Do("wait 9");
            Assert.Equal("PlacingBody", run.Get<GameObject>("SwitchVehicle.placingWalls[1]").tag);
            Assert.Equal(1, run.Get<int>("MissionUI.currentPage"));
            // Any output line containing "Exception" fails the test, even when no assert above
            // noticed a problem.
            Assert.DoesNotContain(run.Output, l => l.Contains("Exception"));
        }

        [Fact]
        public void D1_MissionWaitsForEveryBridge_HookHoldsOnePart()
        {
            // With two bridges spawned, a second PlacingBody contact while a part is held leaves
            // the same part in the hook.
            var run = Play("spawn MissionAI\nspawn BridgeAI\nspawn BridgeAI\nwait 2.1\nenter AttachOnCollision_QR2 PlacingBody", 1);
            var first = run.Get<GameObject>("AttachOnCollision_QR2.PickObject");
            run.Do("enter AttachOnCollision_QR2 PlacingBody");
            Assert.Same(first, run.Get<GameObject>("AttachOnCollision_QR2.PickObject"));
            // The distance stays 6: one finished bridge out of two does not end the mission.
            run.Do("enter BridgeAI AttachOnCollision_QR2.PickObject\nwait 12");
            Assert.Equal(6f, TpsDistance(run));
            // With that bridge deactivated and its pickCount set to 2, the next contact gives a
            // new part, and only after this second pick does the distance reach 16.
            run.Do("set BridgeAI.gameObject.active false\nset BridgeAI.pickCount 2\nenter AttachOnCollision_QR2 PlacingBody");
            Assert.NotSame(first, run.Get<GameObject>("AttachOnCollision_QR2.PickObject"));
            run.Do("enter BridgeAI AttachOnCollision_QR2.PickObject\nwait 12");
            Assert.Equal(16f, TpsDistance(run));
            // The two picks clone the 256 segments between them, none missed.
            Assert.Equal(256, T(run, "SwitchVehicle.VehiclesParts[2]").childCount);
        }

        [Theory]
        [InlineData(1, -0.26f, 6)]
        [InlineData(2, -0.32f, 5)]
        public void D1_LiftChild_SeatsPlacingBody(int id, float y, int page)
        {
            // For id 1 the first child ends at local y -0.26 with page 6, for id 2 at y -0.32 with
            // page 5; in both cases this is 1.1 s after the contact, with the placing animation
            // off.
            var run = Play("spawn LiftChild\nset LiftChild.id " + id + "\nwait 2.1\nenter LiftChild PlacingBody\nwait 1.1");
            Transform part = run.Get<LiftChild>("LiftChild").transform.GetChild(0);
            Assert.Equal("PlacingBody", part.tag);
            Assert.Equal(new Vector3(0.11f, y, 0.16f), part.localPosition);
            Assert.False(run.Active("SwitchVehicle.placingAnimation[1]"));
            Assert.Equal(page, run.Get<int>("MissionUI.currentPage"));
        }

        [Fact]
        public void D2_TowerCrane_SticksMoveCraneAndHookTakesPickAble()
        {
            // Rotation limit 30, both sticks at 1 and Down held for 1 s: the trolley ends between
            // -5 and -4.8 on x, the rope scale is 0.5 and the hook sits on hookPosition.
            var run = Play("spawn FreakManager\nspawn Hook\nset CranController.maxRotatePart 30\naxis TowerCraneL&R 1\naxis TowerCraneU&D 1\npress CranController.DownPointerDown\nwait 1");
            Assert.InRange(T(run, "CranController.scrollPart").localPosition.x, -5f, -4.8f);
            Assert.Equal(0.5f, T(run, "CranController.rope").localScale.y, 3);
            Assert.Equal(T(run, "CranController.hookPosition").position, T(run, "CranController.hook").position);
            // One more second with Down held, then release: the turn has stopped at 30 with at
            // most 0.41 degrees over, the rope scale is near 0, and a PickAble collision becomes
            // the hook's first child.
            run.Do("wait 1\npress CranController.DownPointerUp\naxis TowerCraneL&R 0\nwait 1\ncollide Hook PickAble");
            Assert.InRange(Angles(run, "CranController.rotatPart").y, 30f, 30.41f);
            Assert.InRange(T(run, "CranController.rope").localScale.y, 0f, 0.011f);
            Transform hook = run.Get<Hook>("Hook").transform;
            Assert.Equal("PickAble", hook.GetChild(0).tag);
        }

        [Theory]
        [InlineData(-1, 0f)]
        [InlineData(1, -26f)]
        public void D2_TrolleyAtEndStop_RopeStillMoves(int stick, float end)
        {
            // Stick -1 pushes toward the end at 0 and stick 1 toward the end at -26, matching the
            // negative x seen above; the trolley is placed on that end first.
            var run = Play("spawn FreakManager\nwait 0.1");
            Transform trolley = T(run, "CranController.scrollPart");
            trolley.localPosition = new Vector3(end, 0f, 0f);
            run.Do("axis TowerCraneU&D " + stick + "\npress CranController.UpPointerDown\nwait 0.5");
            // The trolley stays on its end, yet half a second of Up still brings the rope scale to
            // 1.25.
            Assert.Equal(end, trolley.localPosition.x);
            Assert.Equal(1.25f, T(run, "CranController.rope").localScale.y, 2);
        }

        [Fact]
        public void D3_MobileCrane_SticksTurnBodyAndGrowRodToEndStops()
        {
            // Two seconds at full stick stop the body at 20 to 20.4 degrees and the rod scale at 2
            // to 2.04.
            var run = Play("spawn MobileCraneControlls\nset MobileCran.maxBody 20\nset MobileCran.minBody -20\nset MobileCran.maxrod 2\naxis CraneL&R 1\naxis CraneU&D 1\nwait 2");
            Assert.InRange(Angles(run, "MobileCran.body").y, 20f, 20.4f);
            Assert.InRange(T(run, "MobileCran.cranRod").localScale.y, 2f, 2.04f);
            // Four seconds of opposite stick carry the body to minBody -20, read as 340; axis 0
            // leaves the rod where it stopped.
            run.Do("axis CraneL&R -1\naxis CraneU&D 0\nwait 4");
            Assert.InRange(Angles(run, "MobileCran.body").y, 339.6f, 340f);
            Assert.InRange(T(run, "MobileCran.cranRod").localScale.y, 2f, 2.04f);
        }

        [Fact]
        public void D3_MobileCraneRope_ExtendsAndShortensAtItsSpeeds()
        {
            // At axis -1 the rope extends at speed 2 for 1 s, reaching about 2; at axis 1 it
            // shortens at 0.5 for 1 s, so 2 - 0.5 = 1.5.
            var run = Play("spawn MobileCrane\nset MobileCrane.ropecontroll Rope\nset MobileCrane.RopeExtensionSpeed 2\nset MobileCrane.RopeShortenSpeed 0.5\naxis Rope -1\nwait 1");
            var rope = run.Get<UltimateRope>("MobileCrane.Rope");
            Assert.InRange(rope.m_fCurrentExtension, 1.95f, 2.05f);
            run.Do("axis Rope 1\nwait 1");
            Assert.InRange(rope.m_fCurrentExtension, 1.45f, 1.55f);
        }

        [Theory]
        [InlineData("MobileCrane")]
        [InlineData("normalMobileCraneControlls")]
        public void D3_AxisCastMovesBodyOnlyAtFullStick(string crane)
        {
            // With the stick at 0.9 both crane types leave the body at 0; only a full stick turns
            // it, and then no further than maxBody 10.
            var run = Play("spawn " + crane + "\nset " + crane + ".bodycontroll Body\nset " + crane + ".maxBody 10\naxis Body 0.9\nwait 1");
            Assert.Equal(0f, Angles(run, crane + ".body").y);
            run.Do("axis Body 1\nwait 1");
            Assert.InRange(Angles(run, crane + ".body").y, 10f, 10.4f);
        }

        [Theory]
        [InlineData("ExControlls", "ExBodyLR", 0.95f, "ExcavatorControl.StateBody", 1)]
        [InlineData("ExControlls", "ExBodyLR", 0.85f, "ExcavatorControl.StateBody", 0)]
        [InlineData("ExControlls", "EXBodyU&D", 0.95f, "ExcavatorControl.StateLBow", -1)]
        [InlineData("ExControlls", "EXinnerBodyU&D", -0.95f, "ExcavatorControl.StateArm", 1)]
        [InlineData("ExControlls", "ExInnerBodyLR", -0.85f, "ExcavatorControl.StateHand", 0)]
        [InlineData("MobileCraneControlls", "CraneL&R", 0.95f, "MobileCran.StateBody", 1)]
        [InlineData("MobileCraneControlls", "CraneL&R", 0.45f, "MobileCran.StateBody", 0)]
        [InlineData("MobileCraneControlls", "CraneU&D", -0.95f, "MobileCran.StateLBow", -1)]
        [InlineData("MobileCraneControlls", "CraneU&D", -0.85f, "MobileCran.StateLBow", 0)]
        [InlineData("FreakManager", "TowerCraneL&R", 0.95f, "CranController.StateRotatPart", 0)]
        [InlineData("FreakManager", "TowerCraneU&D", -1f, "CranController.StateScroll", -1)]
        public void Controls_AxisThresholdsSetStates(string control, string axis, float value, string state, int expected)
        {
            // The stick goes to 1 first, so each state is what remains after easing off. On the
            // excavator body 0.95 keeps 1 but 0.85 gives 0; on EXBodyU&D 0.95 gives -1; the tower
            // crane's turn reads 0 even at 0.95.
            var run = Play("spawn " + control + "\naxis " + axis + " 1\nwait 0.1\naxis " + axis + " " + value + "\nwait 0.1");
            Assert.Equal(expected, run.Get<int>(state));
        }

        [Fact]
        public void D4_Excavator_SticksDriveJointsToLimitsAndHandOutlines()
        {
            // Two seconds at full stick bring each joint to its lowered limit, the lower bow's -10
            // reading near 350; a Hand staying in the outline trigger swaps obj1 for obj2, and
            // leaving swaps them back.
            var run = Play("spawn ExControlls\nspawn OutlineHandler\nset ExcavatorControl.maxBody 10\nset ExcavatorControl.minLBow -10\nset ExcavatorControl.maxArm 10\nset ExcavatorControl.maxHand 10\n"
                + "axis ExBodyLR 1\naxis EXBodyU&D 1\naxis EXinnerBodyU&D -1\naxis ExInnerBodyLR 1\nwait 2", 2);
            Assert.InRange(Angles(run, "ExcavatorControl.body").y, 10f, 10.4f);
            Assert.InRange(Angles(run, "ExcavatorControl.lBow").z, 349.7f, 350f);
            Assert.InRange(Angles(run, "ExcavatorControl.arm").z, 10f, 10.3f);
            Assert.InRange(Angles(run, "ExcavatorControl.hand").z, 10f, 11f);
            Assert.True(run.Active("OutlineHandler.obj1"));
            Assert.False(run.Active("OutlineHandler.obj2"));
            run.Do("stay OutlineHandler Hand");
            Assert.True(run.Active("OutlineHandler.obj2"));
            Assert.False(run.Active("OutlineHandler.obj1"));
            run.Do("exit OutlineHandler Hand");
            Assert.True(run.Active("OutlineHandler.obj1"));
        }

        [Fact]
        public void D5_DigAndFill_Level2_CompletesAfterTwoBucketsOverTheHole()
        {
            // The dirt and the level-complete panel are switched off first, so the asserts see the
            // game turn them on; the hand limits are widened to 30 and -60.
            var run = Play("spawn ExControlls\nspawn HoleFill\nset ExcavatorControl.maxHand 30\nset ExcavatorControl.minHand -60\n"
                + "set ObjectsPicker.exDirt.active false\nset GameManager.pnLevelComplete.active false\nwait 2.1\nenter HoleFill Hand", 2);
            // In each load, a Pick contact and 0.7 s of hand at 1 show the dirt; 2 s at -1 drop it
            // and clear picked.
            for (int load = 1; load <= 2; load++)
            {
                run.Do("enter ObjectsPicker Pick\naxis ExInnerBodyLR 1\nwait 0.7");
                Assert.True(run.Active("ObjectsPicker.exDirt"));
                run.Do("axis ExInnerBodyLR -1\nwait 2\naxis ExInnerBodyLR 0");
                Assert.False(run.Active("ObjectsPicker.exDirt"));
                Assert.False(run.Get<bool>("ObjectsPicker.picked"));
            }
            // The level is not complete right after the second load; 3.1 s later the sand sits at
            // -0.56 and the panel shows.
            Assert.False(run.Active("GameManager.pnLevelComplete"));
            run.Do("wait 3.1");
            Assert.Equal(-0.56f, T(run, "HoleFill.fillSand").localPosition.y, 3);
            Assert.True(run.Active("GameManager.pnLevelComplete"));
        }

        [Theory]
        [InlineData(2, true)]
        [InlineData(6, false)]
        public void D5_HoleFill_SecondDropOverHoleCompletesLevel2Only(int level, bool completes)
        {
            // A fill press after a Bucket contact leaves the sand at 0.
            var run = Play("spawn HoleFill\nset GameManager.pnLevelComplete.active false\nwait 0.1\nenter HoleFill Bucket\npress HoleFill.FillSand\nwait 2.1", level);
            Transform sand = T(run, "HoleFill.fillSand");
            Assert.Equal(0f, sand.localPosition.y);
            // After an Arm contact, the next press lowers the sand to -0.85 within 4 s; one more
            // press raises it to -0.56, and only level 2 shows the panel.
            run.Do("enter HoleFill Arm\npress HoleFill.FillSand\nwait 4");
            Assert.Equal(-0.85f, sand.localPosition.y, 3);
            Assert.False(run.Active("GameManager.pnLevelComplete"));
            run.Do("press HoleFill.FillSand\nwait 3.1");
            Assert.Equal(-0.56f, sand.localPosition.y, 3);
            Assert.Equal(completes, run.Active("GameManager.pnLevelComplete"));
        }
    }
}
