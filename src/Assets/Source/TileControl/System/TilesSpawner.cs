/*
 * Keeps a moving chain of road tiles. Setup picks the prefab list for the current world and lays
 * tilesCount tiles end to end. After that, each tile reported through BaseTile.onTileEdgeRef is
 * dropped and a new tile is laid at the chain's end. TilesMotor reads spawnedTiles to move the
 * chain, and replacements happen only while subscribe is in effect.
 */
using Assets.Source.DataControl.GameData;
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Components;
using Assets.Source.TileControl.Master;
using Assets.Source.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.TileControl.System
{
    public class TilesSpawner : ITilesModule, IMessaging
    {
        public TilesMaster tilesMaster { get; set; }

        // The live chain, first to last; TilesMotor moves these.
        public List<BaseTile> spawnedTiles = new List<BaseTile>();

        private List<BaseTile> _worldTiles;
        /// <summary>
        /// This is the next prefab to lay. It starts at 0, so the chain opens with the list's first
        /// prefab.
        /// </summary>
        private int _nextTileIndex;

        public void initializeTilesModule(TilesMaster master)
        {
            tilesMaster = master;

            // Any world type other than WORLD_A uses the world B list.
            if (GameDataContainer.instance.worldType == GameDataContainer.WORLD_TYPE.WORLD_A)
            {
                _worldTiles = tilesMaster.worldATiles;
            }
            else
            {
                _worldTiles = tilesMaster.worldBTiles;
            }

            for (int i = 0; i < tilesMaster.tilesCount; i++)
            {
                this.spawnTile();
            }
        }

        public void updateTilesModule()
        {

        }

        // The world's tiles are laid in turn, each joined at the last tile's connection point.
        private void spawnTile()
        {
            Vector3 _position;

            if (spawnedTiles.Count == 0)
            {
                _position = tilesMaster.firstTilePosition;
            }
            else
            {
                // The position is read at spawn time, so the new tile joins the moving chain's
                // current end.
                _position = spawnedTiles[spawnedTiles.Count - 1].getTileConnectionPoint().position;
            }

            BaseTile _tile = Object.Instantiate(_worldTiles[_nextTileIndex], _position, Quaternion.identity);
            // The index wraps so the road repeats: with 3 prefabs it runs 0, 1, 2, 0, 1.
            _nextTileIndex = (_nextTileIndex + 1) % _worldTiles.Count;

            spawnedTiles.Add(_tile);
        }

        private void receiveTileEdge(object val)
        {
            Transform _edgePoint = (Transform)val;

            // Removing the matching tile and then adding one keeps the chain at its length when
            // exactly one tile matches.
            spawnedTiles.RemoveAll((t) => t.edgePoint == _edgePoint);
            this.spawnTile();
        }

        #region Messaging

        public void subscribe()
        {
            BaseTile.onTileEdgeRef += receiveTileEdge;
        }

        public void unsubscribe()
        {
            BaseTile.onTileEdgeRef -= receiveTileEdge;
        }

        #endregion
    }
}
