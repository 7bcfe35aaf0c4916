using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Buildings;
using Game.Scripts.Managers;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameModeTests
    {
        private static GameObject Root(string name) =>
            Object.FindObjectsOfType<Transform>(true).Single(t => t.parent == null && t.name == name).gameObject;

        [Fact]
        public void ShopModeShowsItsSceneOverTheGameplayCanvasAndPlayBringsTheCanvasBack()
        {
            Scenes.Boot();
            Host.LoadScene(Scenes.Arena);
            var canvas = Canvases.Instance.GameplayCanvas;
            var shop = Root("Shop");
            Assert.All(Scenes.ModeScenes, mode => Assert.False(Root(mode).activeSelf));
            GameModeManager.StartPlay();

            var modes = new List<GameMode>();
            GameModeManager.OnModeUpdated += modes.Add;
            try
            {
                GameModeManager.StartMode(GameMode.Shop);
                Assert.Equal(GameMode.Shop, GameModeManager.Mode);
                Assert.True(shop.activeSelf);
                Assert.False(canvas.enabled);
                Assert.False(Root("Bar").activeSelf);

                GameModeManager.StartPlay();
                Assert.True(canvas.enabled);
                Assert.False(shop.activeSelf);
                Assert.Equal(new[] { GameMode.Shop, GameMode.Play }, modes);
            }
            finally
            {
                GameModeManager.OnModeUpdated -= modes.Add;
            }
        }
    }
}
