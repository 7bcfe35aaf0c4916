using Start;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsTheFirstSceneAndAnswersTheDevice()
        {
            Scenes.Boot();
            var device = new Device();

            Assert.StartsWith("scene Loading, 0.0 s", device.Execute("look"));
            Assert.Equal("", device.Execute("wait 2"));
            Assert.StartsWith("scene Loading, 2.0 s", device.Execute("look"));
            Assert.StartsWith("Unknown command", device.Execute("jump"));
            Assert.Null(device.Execute("quit"));
            Assert.Empty(UnityEngine.Host.Errors);
        }
    }
}
