using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests
    {
        [Fact]
        public void RewardedVideoGrantsItsRewardAndTheNextOneLoadsAfterIt()
        {
            Launch.NewGame();
            var ads = AdsController.Instance;
            Assert.True(ads.IsSdkInitialized);
            Assert.True(AdsRewardedLogic.IsRewardedVideoReady);

            var rewards = 0;
            ads.AdsRewardedLogic.ActivateWithRewardedVideo(() => rewards++, "test", "tests", InventoryManager.CoinId, 10);
            Assert.Equal(1, rewards);
            Assert.False(AdsRewardedLogic.IsRewardedVideoReady);

            Host.Run(0.5f);
            Assert.True(AdsRewardedLogic.IsRewardedVideoReady);
            ads.AdsRewardedLogic.ActivateWithRewardedVideo(() => rewards++, "test", "tests", InventoryManager.CoinId, 10);
            Assert.Equal(2, rewards);
            Assert.Empty(Host.Errors);
        }
    }
}
