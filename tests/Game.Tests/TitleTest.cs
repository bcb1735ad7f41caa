using Start;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TitleTest : GameTest
    {
        // A first start without internet: the save's first-start values, the player's number, the offline gift,
        // and the start, set and close buttons only once 2.5 s have passed.
        [Fact]
        public void TitleScreenComesUpAsAUserSeesIt()
        {
            StartPanel start = UiMgr.Self.startPanel;
            Run(2.4f);
            Assert.False(start.StartBtn.gameObject.activeSelf || start.SetBtn.gameObject.activeSelf || start.CloseBtn.gameObject.activeSelf);
            Run(0.2f);
            Assert.True(start.StartBtn.gameObject.activeInHierarchy && start.SetBtn.gameObject.activeInHierarchy && start.CloseBtn.gameObject.activeInHierarchy);
            Data data = Data.self;
            Assert.Equal(new[] { 1000, 20, 20, 1, -1 }, new int[] { data.saveCoin, data.saveDiamond, data.saveStrength, data._savePlayers[0].level, data.savePassChapterI });
            Assert.Equal(0, data.curPlayerI);
            Assert.True(data.saveIsMusic);
            Assert.Equal("玩家编号：" + LAldenia.Instance.UID, start.uidText.text);
            Assert.True(start.onLineBag.gameObject.activeInHierarchy);
            Assert.Empty(EngineHost.Errors);
        }
    }
}
