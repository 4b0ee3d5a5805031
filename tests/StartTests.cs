/*
 * Checks that what one session leaves in its save folder is what the next Game started on that
 * folder loads. The first Game begins from the defaults: 1000 cash, car 1 locked, one-way. It
 * changes all three through menu and garage clicks and quits, and a second Game on the same save
 * path finds them. The profile file is then overwritten with an unrelated serialized type. A third
 * start must not deserialize that type, resets only the profile, and keeps the bought car.
 */
using System.IO;
using System.Runtime.Serialization;
using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.VehiclesData;
using TrafficRacerUtility;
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
                // The save path is kept outside the using block so later Games can reopen the same
                // folder.
                save = game.save;
                Assert.Equal(1000, ProfileDataContainer.instance.cash);
                Assert.False(CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked);
                Assert.Equal(GameDataContainer.GAME_TYPE.ONE_WAY, GameDataContainer.instance.gameType);
                game.run("wait 4.1", "click TwoWaysButton", "click GarageButton", "wait 4.5");
                // the garage takes up the next car's price within 7 frames
                game.run("click NextCarButton", "wait 0.3", "click BuyCarButton", "click MenuButton", "wait 0.1");
                // 0.1 s after Menu the loading scene is active. Each data container still exists
                // exactly once, so scene loads do not duplicate them.
                Assert.Equal("loadingMenu", Engine.sceneName);
                Assert.Single(Object.FindObjectsOfType<ProfileDataContainer>());
                Assert.Single(Object.FindObjectsOfType<CarsResourcesContainer>());
                game.run("quit");
            }
            using (Game game = new Game(save))
            {
                // 1000 minus 200 means the bought car cost 800.
                Assert.Equal(200, ProfileDataContainer.instance.cash);
                Assert.True(CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked);
                Assert.Equal(GameDataContainer.GAME_TYPE.TWO_WAYS, GameDataContainer.instance.gameType);
            }

            // a profile file replaced by another program's data: its type is not created, the profile starts anew
            DataSerializer.WriteToBinaryFile(Path.Combine(save, Constants.PPATH_PROFILE_DATA), new OtherData());
            using (Game game = new Game(save))
            {
                // made stays false, so no OtherData was ever being built from the file.
                Assert.False(OtherData.made);
                Assert.Equal(1000, ProfileDataContainer.instance.cash);
                Assert.True(CarsResourcesContainer.instance.carsDataSlots[1].carSpecs.isUnlocked);
            }
        }

        [System.Serializable]
        public class OtherData
        {
            /// <summary>
            /// The flag is static so it survives the instance, and nothing resets it. The test
            /// therefore relies on it still being false in this process.
            /// </summary>
            public static bool made;

            /// <summary>
            /// OnDeserializing runs as soon as the formatter starts building an OtherData, before
            /// its fields are filled, so any attempt to read the type sets the flag.
            /// </summary>
            [OnDeserializing]
            private void reading(StreamingContext context)
            {
                made = true;
            }
        }
    }
}
