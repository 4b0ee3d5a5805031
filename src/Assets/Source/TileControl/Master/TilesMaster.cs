/*
 * Drives the road tile chain by owning a TilesSpawner and a TilesMotor, made and initialized with
 * this master in Awake and updated every frame, spawner first. The inspector supplies the tile
 * prefabs for each world, the number of tiles and where the first one sits. The spawner's event
 * subscription follows the component's enabled state.
 */
using Assets.Source.TileControl.Base;
using Assets.Source.TileControl.Components;
using Assets.Source.TileControl.System;
using Assets.Source.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.TileControl.Master
{
    public class TilesMaster : MonoBehaviour, ITilesMaster, IMessaging
    {
        [Header("Tile prefabs")]
        public List<BaseTile> worldATiles = new List<BaseTile>();
        public List<BaseTile> worldBTiles = new List<BaseTile>();

        [Header("Chain")]
        public int tilesCount = 6;
        public Vector3 firstTilePosition = new Vector3(0.0f, 0.0f, -40.0f);

        public TilesSpawner tilesSpawner { get; set; }
        public TilesMotor tilesMotor { get; set; }

        public void Awake()
        {
            // Modules are built in Awake, so they exist before OnEnable subscribes the spawner.
            this.createTileModules();
        }

        public void OnEnable()
        {
            subscribe();
        }

        public void OnDisable()
        {
            unsubscribe();
        }

        public void Update()
        {
            tilesSpawner.updateTilesModule();
            tilesMotor.updateTilesModule();
        }

        public void createTileModules()
        {
            tilesSpawner = new TilesSpawner();
            tilesMotor = new TilesMotor();

            // Both modules are assigned before either is initialized, so each initialize call
            // finds both properties set on this master.
            tilesSpawner.initializeTilesModule(this);
            tilesMotor.initializeTilesModule(this);
        }

        #region Messaging

        // The spawner listens to the static BaseTile.onTileEdgeRef, so it must not outlive the scene.
        public void subscribe()
        {
            tilesSpawner.subscribe();
        }

        public void unsubscribe()
        {
            tilesSpawner.unsubscribe();
        }

        #endregion
    }
}
