/*
 * Scrolls the road: each update shifts every tile in the spawner's live list along z by minus the
 * shared tile speed times the frame time. The world moves past a player car that keeps its z, and
 * initializeTilesModule must run first.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.TileControl.Components;
using Assets.Source.TileControl.Master;
using UnityEngine;

namespace Assets.Source.TileControl.System
{
    public class TilesMotor : ITilesModule
    {
        public TilesMaster tilesMaster { get; set; }

        private Vector3 _moveDirection = Vector3.zero;

        public void initializeTilesModule(TilesMaster master)
        {
            tilesMaster = master;
        }

        public void updateTilesModule()
        {
            // Only z is ever set. With a speed of 30 and a 0.02 s frame, each tile moves by -0.6.
            _moveDirection.z = -GameDataContainer.instance.tilesMoveSpeed * Time.deltaTime;

            tilesMaster.tilesSpawner.spawnedTiles.ForEach((t) =>
            {
                t.moveTile(_moveDirection);
            });
        }
    }
}
