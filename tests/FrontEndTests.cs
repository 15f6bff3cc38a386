/*
 * Checks the main menu, crop-card drag and drop, farm selection, stage display and the loading
 * scene through GameRun, reading saved values with GameRun.Int and GameRun.Stage and the current
 * scene from Engine.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class FrontEndTests
    {
        // Plays the farm, then goes back to the main menu, whose scene is loaded but not started yet.
        static GameRun ReturnToMenu(GameRun run, int farm, string prefs)
        {
            // The prefs lines run after the farm is chosen, and an empty string gives a blank
            // script line; 13 s pass before the main menu button is pressed.
            return run.Do("press LevelSelection.btnSelectLevel " + farm + "\n" + prefs + "\nwait 13\npress GameManager.btn_MainMenu\nwait 0.02");
        }

        static Image StageText(GameRun run, int farm)
        {
            // farm counts from 1 and fields from 0; the stage text is the Image on the field's
            // first grandchild.
            return run.Get<Transform>("LevelSelection.fields[" + (farm - 1) + "].transform").GetChild(0).GetChild(0).GetComponent<Image>();
        }

        [Fact]
        public void A1_MainMenu_PlayShakesThenShowsFarmPanel()
        {
            var run = new GameRun("wait 3");
            Assert.Equal(1f, run.Get<Image>("MainMenuUI.fillimage.Image").fillAmount);
            Assert.Contains("ads: ShowBanner", run.Output);
            // Play disables its button during the shake: at 0.5 s the main menu is still shown,
            // and by 1.1 s the farm panel shows and the button is enabled again.
            run.Do("press MainMenuUI.btn_Play\nwait 0.5");
            Assert.False(run.Get<Button>("MainMenuUI.playBTn.Button").enabled);
            Assert.True(run.Active("MainMenuUI.MainMenu"));
            run.Do("wait 0.6");
            Assert.False(run.Active("MainMenuUI.MainMenu"));
            Assert.True(run.Active("MainMenuUI.panelLevel"));
            Assert.True(run.Get<Button>("MainMenuUI.playBTn.Button").enabled);
            // More Fun and Rate Now each open one https link; Exit then No closes the exit panel.
            run.Do("press MainMenuUI.btn_help\npress MainMenuUI.btn_More_Fun\npress MainMenuUI.btn_rate_Now\npress MainMenuUI.btn_Exit\npress MainMenuUI.btn_Exit_No");
            Assert.True(run.Active("MainMenuUI.helpScreen"));
            Assert.Equal(2, run.Output.FindAll(l => l.StartsWith("OpenURL: https://")).Count);
            Assert.False(run.Active("MainMenuUI.exit_Panel"));
            run.Do("press MainMenuUI.btn_Exit_Yes\nwait 1");
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void A2_CropDragAndDrop_MatchingCardUnlocksFarmWrongCardGoesBack()
        {
            // Dropping the first card sets Field, Farm1Lock and LHand to 1 and shows the first
            // stage text; the next card is named "Corn card".
            var run = new GameRun("dragdrop Draggable DropZone\nwait 1.1");
            Assert.Equal(1, GameRun.Int("Field"));
            Assert.Equal(1, GameRun.Int("Farm1Lock"));
            Assert.Equal(1, GameRun.Int("LHand"));
            Assert.Same(run.Get<LevelSelection>("LevelSelection").ProcessText[0], StageText(run, 1).sprite);
            Assert.Equal("Corn card", run.Get<Draggable>("Draggable").name);
            // With the drop zone moved to x 300, the card lands there, returns to local x 0 within
            // 0.6 s, and Farm2Lock stays 0.
            run.Get<DropZone>("DropZone").transform.position = new Vector3(300f, 200f, 0f);
            Transform card = run.Get<GameObject>("Draggable.Sprite[0]").transform;
            run.Do("dragdrop Draggable DropZone");
            Assert.Equal(300f, card.position.x);
            run.Do("wait 0.6");
            Assert.Equal(0f, card.localPosition.x);
            Assert.Equal(0, GameRun.Int("Farm2Lock"));
            Assert.True(card.gameObject.activeSelf);
        }

        [Fact]
        public void A3_FarmSelection_ShowsUnlockedStagesAndLoadsChosenFarm()
        {
            var run = new GameRun("wait 0.1");
            Assert.Equal("Wheatfarm1L1", GameRun.Stage(1));
            Assert.Equal("Cabbagefarm6L1", GameRun.Stage(6));
            Assert.Equal(0, GameRun.Int("Farm1Lock"));
            // Back at the menu, farm 3 saved at L2 shows the second stage text fully opaque and
            // its field button enabled.
            ReturnToMenu(run, 1, "pref Farm3Lock 1\npref 3 SugarCanefarm3L2");
            run.Do("wait 1.1");
            Assert.Same(run.Get<LevelSelection>("LevelSelection").ProcessText[1], StageText(run, 3).sprite);
            Assert.Equal(1f, StageText(run, 3).color.a);
            Assert.True(run.Get<Button>("LevelSelection.fields[2].Button").enabled);
            Assert.True(run.Get<GameObject>("LevelSelection.btnFields[1]").activeSelf);
            Assert.False(run.Get<GameObject>("LevelSelection.btnFields[2]").activeSelf);
            run.Do("press LevelSelection.btn_back");
            Assert.True(run.Active("LevelSelection.mainMenu"));
            Assert.False(run.Active("LevelSelection.levelSelection"));
            run.Do("press LevelSelection.btnSelectLevel 3\nwait 0.1\nscene");
            Assert.Equal(3, GameRun.Int("Field"));
            Assert.Equal("LoadingScene", Engine.ActiveScene);
        }

        [Fact]
        public void FirstStartSeedingHappensOnceUnlessTesting()
        {
            // The first return keeps the saved L3; with test set true, the next return reseeds
            // farm 2 to L1 with Farm2Lock 0.
            var run = ReturnToMenu(new GameRun(), 2, "pref 2 Cornfarm2L3\npref Farm2Lock 1").Do("wait 0.1");
            Assert.Equal("Cornfarm2L3", GameRun.Stage(2));
            Assert.Equal(2, GameRun.Int("Field"));
            ReturnToMenu(run, 2, "").Do("set LevelSelection.test true\nwait 0.1");
            Assert.Equal("Cornfarm2L1", GameRun.Stage(2));
            Assert.Equal(0, GameRun.Int("Farm2Lock"));
        }

        // The last digit of a farm's saved string picks its stage text; the farm picks its artwork.
        [Theory]
        [InlineData('1', 0)]
        [InlineData('2', 1)]
        [InlineData('3', 2)]
        [InlineData('4', 3)]
        [InlineData('5', -1)]
        public void StageDisplayFollowsLastDigit(char digit, int text)
        {
            // Digits 1 to 4 pick ProcessText[0] to [3], and digit 5 leaves both sprites null;
            // playfield(4) is farm 5, whose artwork is ProcessImage[4].
            var run = new GameRun("pref 5 Carrotfarm5L" + digit);
            var ls = run.Get<LevelSelection>("LevelSelection");
            ls.playfield(4);
            Image art = ls.fields[4].transform.GetChild(1).GetComponent<Image>();
            Assert.Same(text < 0 ? null : ls.ProcessText[text], StageText(run, 5).sprite);
            Assert.Same(text < 0 ? null : ls.ProcessImage[4], art.sprite);
        }

        [Fact]
        public void A4_LoadingScene_SlidesBarThenSwitchesToGamePlay()
        {
            // After 5 s the bar is between -2000 and -800 on x and a native ad has shown; the
            // loading scene is still active at 10.8 s and gives way to GamePlay by 12 s.
            var run = new GameRun("press LevelSelection.btnSelectLevel 4\nwait 5");
            Assert.Equal("LoadingScene", Engine.ActiveScene);
            float x = run.Get<RectTransform>("LoadingScene.Image.transform").anchoredPosition.x;
            Assert.InRange(x, -2000f, -800f);
            Assert.Contains("ads: ShowNative", run.Output);
            run.Do("wait 5.8");
            Assert.Equal("LoadingScene", Engine.ActiveScene);
            run.Do("wait 1.2");
            Assert.Equal("GamePlay", Engine.ActiveScene);
        }
    }
}
