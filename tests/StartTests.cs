using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;
using UnityEngine;
using Xunit;

namespace TrafficRacer.Tests
{
    public class StartTests
    {
        [Fact]
        public void quitSavesWhatTheNextStartFinds()
        {
            string save;
            using (Game game = new Game())
            {
                save = game.save;
                Assert.Equal(1000, ProfileDataContainer.instance.cash);
                Assert.False(CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked);
                Assert.Equal(GameDataContainer.GAME_TYPE.ONE_WAY, GameDataContainer.instance.gameType);
                game.run("wait 4.1", "click TwoWaysButton", "click GarageButton", "wait 4.5");
                // the garage takes up the next car's price within 7 frames
                game.run("click NextCarButton", "wait 0.3", "click BuyCarButton", "click MenuButton", "wait 0.1");
                Assert.Equal("loadingMenu", Engine.sceneName);
                Assert.Single(Object.FindObjectsOfType<ProfileDataContainer>());
                Assert.Single(Object.FindObjectsOfType<CarsResourcesContainer>());
                game.run("quit");
            }
            using (Game game = new Game(save))
            {
                Assert.Equal(200, ProfileDataContainer.instance.cash);
                Assert.True(CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked);
                Assert.Equal(GameDataContainer.GAME_TYPE.TWO_WAYS, GameDataContainer.instance.gameType);
            }
        }
    }
}
