/*
 * Checks that Environments keeps the Current value it was given, returns it through IEnvironments,
 * and is an IServiceComponent.
 */
using Unity.Services.Core.Environments.Internal;
using Unity.Services.Core.Internal;
using Xunit;

namespace Game.Tests
{
    public class EnvironmentsTests
    {
        [Fact]
        public void CurrentEnvironmentIsSetInsideThePartAndReadThroughItsInterface()
        {
            var environments = new Environments { Current = "production" };

            Assert.Equal("production", ((IEnvironments)environments).Current);
            Assert.IsAssignableFrom<IServiceComponent>(environments);
        }
    }
}
