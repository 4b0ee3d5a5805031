using Xunit;

namespace TrafficRacer.Tests
{
    public class StartTests
    {
        [Fact]
        public void loadingMenuReachesTheMenuAfterItsDelay()
        {
            using (Game game = new Game())
            {
                Assert.Contains("scene: loadingMenu", game.run("wait 3", "show"));
                Assert.Contains("scene: menu", game.run("wait 2", "show"));
            }
        }
    }
}
