using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class FrontEndTests
    {
        [Fact]
        public void A1_MainMenu_PlayShakesThenShowsFarmPanel()
        {
            var run = new GameRun("wait 3");
            Assert.Equal(1f, run.Get<Image>("MainMenuUI.fillimage.Image").fillAmount);
            Assert.Contains("ads: ShowBanner", run.Output);
            run.Do("press MainMenuUI.btn_Play\nwait 0.5");
            Assert.False(run.Get<Button>("MainMenuUI.playBTn.Button").enabled);
            Assert.True(run.Active("MainMenuUI.MainMenu"));
            run.Do("wait 0.6");
            Assert.False(run.Active("MainMenuUI.MainMenu"));
            Assert.True(run.Active("MainMenuUI.panelLevel"));
            Assert.True(run.Get<Button>("MainMenuUI.playBTn.Button").enabled);
        }
    }
}
