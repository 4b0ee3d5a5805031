/*
 * Tests the traffic system through the pool kept by TrafficMaster: filling and spawning, how each
 * TrafficCar drives and brakes, which lanes run backward in two-way races, the triggers that
 * return cars to the pool, hits versus accidents, the spawn zone, and the road tiles moving under
 * the traffic. put takes a chosen pooled car, fixes its speed, places it and activates it. inPool
 * checks that a car has gone back, meaning inactive and standing on a spawn point. Some tests step
 * single frames with Game.frames or Engine.frame, and the hit tests add handlers to the static
 * onHit and onAccident events and remove them before the end.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Source.Containers;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Traffic;
using Assets.Source.DataControl.VehiclesData;
using Assets.Source.Game.Race;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Master;
using Assets.Source.Vehicles.TrafficCars;
using TrafficRacer.Example;
using UnityEngine;
using Xunit;
using static Assets.Source.DataControl.GameData.GameDataContainer;

namespace TrafficRacer.Tests
{
    public class TrafficTests
    {
        private static TrafficMaster master => TrafficMaster.instance;
        private static List<GameObject> pool => TrafficMaster.instance.trafficCarsPool;

        // A pooled car, not started yet, set in a lane at its own real speed and activated.
        private static TrafficCar put(GameObject car, float x, float z, float speed)
        {
            TrafficCar traffic = car.GetComponent<TrafficCar>();
            // Speed and the random flag are set while the car is still inactive, so they are in
            // place when SetActive starts it.
            traffic.drivingSpeed = speed;
            traffic.isDrivingSpeedRandom = false;
            car.transform.position = new Vector3(x, 0f, z);
            car.SetActive(true);
            return traffic;
        }

        private static void inPool(GameObject car)
        {
            Assert.False(car.activeSelf);
            // An idle car is parked exactly on one of the spawn point positions.
            Assert.Contains(car.transform.position, master.spawnPoints.Select(p => p.position));
        }

        [Fact]
        public void poolFillsThenSpawnsFromStartSpeedEveryDelay()
        {
            using (Game game = new Game())
            {
                game.race(spawnSpeed: 40f);
                Assert.Equal(GameDataContainer.instance.trafficPoolSize, pool.Count);
                foreach (GameObject car in pool)
                {
                    inPool(car);
                    // Every pooled car hangs under the traffic container and is a clone of one of
                    // the traffic prefabs.
                    Assert.Same(ContainerMaster.instance.trafficContainer, car.transform.parent);
                    Assert.Contains(TrafficResourcesContainer.instance.trafficCars, c => car.name.StartsWith(c.name + "(Clone)"));
                }

                game.run("press GasButton");
                List<int> spawns = new List<int>();
                for (int frame = 0; frame < 240; frame++)
                {
                    // Speed and zone state are read before the frame, because they decide whether
                    // that frame may spawn.
                    float speed = RaceMaster.instance.playerCarReference.carDashboard.actualRealSpeed;
                    bool busy = master.spawnZone.IsBusy;
                    List<GameObject> idle = pool.Where(c => !c.activeSelf).ToList();
                    Engine.frame(Host.FRAME_TIME);
                    List<GameObject> spawned = idle.Where(c => c.activeSelf).ToList();
                    // A spawn is allowed only at 40 km/h or more with a free spawn zone, and after
                    // the first spawn only on frames a multiple of 30 after it. For example, a
                    // first spawn at frame 100 allows later ones only at 130, 160, 190 and so on.
                    bool may = speed >= 40f && !busy && (spawns.Count == 0 || (frame - spawns[0]) % 30 == 0);
                    // The first allowed frame must spawn exactly one car. Later allowed frames may
                    // spawn one or none, and any other frame none.
                    Assert.InRange(spawned.Count, may && spawns.Count == 0 ? 1 : 0, may ? 1 : 0);
                    if (spawned.Count > 0)
                    {
                        Assert.Contains(spawned[0].transform.position, master.spawnPoints.Select(p => p.position));
                        spawns.Add(frame);
                    }
                }
                Assert.True(spawns.Count >= 2);
            }
        }

        [Fact]
        public void carMovesAgainstRoadAndBrakesForWhatIsAhead()
        {
            using (Game game = new Game())
            {
                game.race();
                TrafficCar behindPlayer = put(pool[0], 0f, 0f, 20f);
                Game.frames(15);
                // A car put at x 0, z 0 with the player standing brakes below 8 km/h within 15
                // frames, shows brake lights, and stays alive.
                Assert.True(behindPlayer.CurrentRawDrivingSpeed < 8f && behindPlayer.carBrakeLights.activeSelf);
                Assert.True(behindPlayer.isCarAlive);

                game.run("press GasButton", "wait 8");
                TrafficCar slow = put(pool[1], 2.5f, 70f, 20f);
                // The fast car is 12 behind the slow one in the same lane.
                TrafficCar fast = put(pool[2], 2.5f, 58f, 60f);
                Game.frames(2);
                float z = slow.transform.position.z;
                float raw = slow.CurrentRawDrivingSpeed;
                Game.frames(30);
                // Over these 30 frames the slow car moves back by the road speed minus its own raw
                // speed.
                Assert.Equal(z - (GameDataContainer.instance.tilesMoveSpeed - raw), slow.transform.position.z, 2);
                Assert.False(slow.carBrakeLights.activeSelf);
                // With nothing ahead, the slow car shows no brake lights. The fast one brakes
                // below the slow car's 20 and lights up.
                Assert.True(fast.CurrentRawDrivingSpeed < 20f && fast.carBrakeLights.activeSelf);
            }
        }

        [Fact]
        public void twoWaysSendsOppositeLanesBackOneWayNone()
        {
            foreach (GAME_TYPE type in new[] { GAME_TYPE.ONE_WAY, GAME_TYPE.TWO_WAYS })
            {
                using (Game game = new Game())
                {
                    game.race(new[] { type == GAME_TYPE.ONE_WAY ? "click OneWayButton" : "click TwoWaysButton" });
                    // One idle car from the left lanes and one from the right are started without
                    // put, so they keep the pool's own setup.
                    GameObject[] lanes = { pool.First(c => c.transform.position.x < 0f), pool.First(c => c.transform.position.x > 0f) };
                    foreach (GameObject car in lanes)
                    {
                        car.SetActive(true);
                    }
                    game.run("wait 1");
                    foreach (GameObject car in pool)
                    {
                        bool back = type == GAME_TYPE.TWO_WAYS && car.transform.position.x < 0f;
                        Assert.Equal(back, car.GetComponent<TrafficCar>()._isDrivingBack);
                        if (lanes.Contains(car))
                        {
                            // Backward cars end below z 150 and are turned 180 degrees. Forward
                            // cars end at or beyond 150 and face 0 degrees.
                            Assert.Equal(back, car.transform.position.z < 150f);
                            Assert.Equal(back ? 180f : 0f, car.transform.eulerAngles.y, 1);
                        }
                    }
                }
            }
        }

        [Fact]
        public void disableTriggersReturnCarsToPool()
        {
            using (Game game = new Game())
            {
                game.race();
                GameObject ahead = pool[0];
                // A car 250 ahead of the standing player is back in the pool within 1 s.
                put(ahead, 2.5f, 250f, 60f);
                game.run("wait 1");
                inPool(ahead);

                game.run("press GasButton", "wait 8");
                GameObject behind = pool[1];
                // A car 15 behind the moving player also returns.
                put(behind, 2.5f, -15f, 60f);
                game.run("wait 1");
                inPool(behind);
                Assert.Equal(GameDataContainer.instance.trafficPoolSize, pool.Count);
                // Returned cars are neither lost nor moved out of the traffic container.
                Assert.Equal(pool.Count, ContainerMaster.instance.trafficContainer.childCount);
            }
        }

        [Fact]
        public void hitCarBlinksThenComesBackAlive()
        {
            using (Game game = new Game())
            {
                game.race();
                int hits = 0;
                onTrafficCar hit = () => hits++;
                TrafficCar.onHit += hit;

                // Into the standing player from behind, 20 km/h apart: a hit, not an accident.
                TrafficCar car = put(pool[0], 0f, 7f, 20f);
                // A single frame of contact raises onHit once.
                Game.frames(1);
                Assert.Equal(1, hits);
                HashSet<bool> lights = new HashSet<bool>();
                Game.frames(80, () => lights.Add(car.carBrakeLights.activeSelf));
                // Seeing the brake lights both on and off over 80 frames shows the car blinks. It
                // is still active after that and back in the pool 10 frames later.
                Assert.Equal(2, lights.Count);
                Assert.True(car.gameObject.activeSelf);
                Game.frames(10);
                inPool(car.gameObject);

                // Spawned again beside the player: its overtake module counts, it drives on, its
                // rays see a car ahead, and a contact is a hit again.
                int overtakes = RaceMaster.instance.CloseOvertakes;
                put(car.gameObject, 2.5f, 10f, 20f);
                Game.frames(15);
                // A reused car still counts a close overtake and drives on without brake lights,
                // so returning it to the pool left it in working order.
                Assert.Equal(overtakes + 1, RaceMaster.instance.CloseOvertakes);
                Assert.False(car.carBrakeLights.activeSelf);
                // A standing car 10 ahead in the same lane switches the brake lights on within 4
                // frames.
                put(pool[1], 2.5f, 20f, 0f);
                Game.frames(4);
                Assert.True(car.carBrakeLights.activeSelf);
                car.transform.position = new Vector3(0f, 0f, 7f);
                Game.frames(1);
                // Moving it onto the player counts a second hit.
                Assert.Equal(2, hits);
                TrafficCar.onHit -= hit;
            }
        }

        [Fact]
        public void roadIsChosenWorldJoinedMovedAndRenewed()
        {
            using (Game game = new Game())
            {
                game.race(new[] { "click WorldBButton" });
                TilesMaster tiles = Game.find<TilesMaster>();
                List<BaseTile> chain = tiles.tilesSpawner.spawnedTiles;
                List<BaseTile> first = chain.ToList();
                game.run("press GasButton", "wait 8");

                Assert.Equal(tiles.tilesCount, chain.Count);
                // Unity's == reports the oldest tile as null once it has been destroyed. The last
                // tile is new, yet the chain length stays at tilesCount.
                Assert.True(first[0] == null && chain.Last() != first.Last());
                for (int i = 0; i < chain.Count; i++)
                {
                    Assert.Contains(tiles.worldBTiles, w => chain[i].name == w.name + "(Clone)");
                    // Each tile starts within 0.01 of the previous tile's connection point.
                    Assert.True(i == 0 || Vector3.Distance(chain[i - 1].getTileConnectionPoint().position, chain[i].transform.position) < 0.01f);
                }
                BaseTile last = chain.Last();
                float z = last.transform.position.z;
                game.run("wait 1");
                // A tile moves back by tilesMoveSpeed in each second.
                Assert.Equal(z - GameDataContainer.instance.tilesMoveSpeed, last.transform.position.z, 2);
            }
        }

        [Fact]
        public void spawnZoneHoldsTheSpawnWhileACarIsInside()
        {
            using (Game game = new Game())
            {
                game.race();
                GameObject blocker = pool[0];
                // A standing car at z 150 sits in the spawn zone and keeps it busy.
                put(blocker, 2.5f, 150f, 0f);
                Game.frames(1);
                // A start speed of 0 removes the speed condition, so only the zone holds spawning
                // back.
                GameDataContainer.instance.startSpawnSpeed = 0f;
                game.run("wait 3");
                Assert.Single(pool, c => c.activeSelf);

                blocker.transform.position = new Vector3(2.5f, 0f, 100f);
                game.run("wait 1.1");
                // Once the blocker is moved out to z 100, a new car spawns within 1.1 s.
                Assert.Contains(pool, c => c.activeSelf && c != blocker);
            }
        }

        [Fact]
        public void hitOrAccidentAtAllowedGap()
        {
            using (Game game = new Game())
            {
                game.race(new[] { "click TwoWaysButton" });
                int hits = 0, accidents = 0;
                onTrafficCar hit = () => hits++, accident = () => accidents++;
                TrafficCar.onHit += hit;
                TrafficCar.onAccident += accident;
                List<GameObject> forward = pool.Where(c => !c.GetComponent<TrafficCar>()._isDrivingBack).ToList();

                GameDataContainer.instance.allowedMaximumOfSpeedDifference = 60f;
                // The player stands still, so a forward car at 60 km/h hits it with a speed
                // difference of exactly 60. A difference equal to the allowed maximum is still a
                // hit.
                put(forward[0], -1.5f, 10f, 60f);
                Game.frames(1);
                Assert.Equal((1, 0), (hits, accidents));

                // Lowering the allowance to 59.9 makes the same contact an accident.
                GameDataContainer.instance.allowedMaximumOfSpeedDifference = 59.9f;
                put(forward[1], 1.5f, 10f, 60f);
                Game.frames(1);
                Assert.Equal((1, 1), (hits, accidents));

                GameDataContainer.instance.allowedMaximumOfSpeedDifference = 1000f;
                // A backward-driving car counts as an accident even at 0 km/h with an allowance of
                // 1000.
                put(pool.First(c => c.GetComponent<TrafficCar>()._isDrivingBack), 0f, 10f, 0f);
                Game.frames(1);
                Assert.Equal((1, 2), (hits, accidents));
                TrafficCar.onHit -= hit;
                TrafficCar.onAccident -= accident;
            }
        }
    }
}
