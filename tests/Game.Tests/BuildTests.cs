using Xunit;

namespace Game.Tests
{
    public class BuildTests
    {
        [Fact]
        public void GameAssemblyLoads()
        {
            Assert.Equal("Game", typeof(DATA).Assembly.GetName().Name);
        }
    }
}
