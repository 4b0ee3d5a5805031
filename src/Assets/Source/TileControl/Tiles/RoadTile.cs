using Assets.Source.TileControl.Base;
using UnityEngine;

namespace Assets.Source.TileControl.Tiles
{
    public class RoadTile : BaseTile
    {
        // The edge point is the tile's far end: past this z the whole tile is behind the player.
        public float destroyBehindZ = -20.0f;

        private bool _isPassed;

        public void Awake()
        {
            this.initializeCustomMono();
            this.initializeTile();
        }

        public void Update()
        {
            if (!_isPassed && edgePoint.position.z < destroyBehindZ)
            {
                _isPassed = true;
                this.sendReference(edgePoint);
                this.destroyTile();
            }
        }

        protected override void initializeTile()
        {
            this.initializeConnectionPoint();
        }
    }
}
