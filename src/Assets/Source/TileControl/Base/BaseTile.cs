/*
 * Base for track tiles. It holds the connection and edge points, lets callers move or destroy a
 * tile, and broadcasts a point through the static onTileEdgeRef event shared by all tiles.
 * Subclasses supply initializeTile.
 */
using Assets.Source.TileControl.Components;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.TileControl.Base
{
    public abstract class BaseTile : CustomMono, ITile
    {
        public Transform tileConnectionPoint;
        public Transform edgePoint;



        protected abstract void initializeTile();    

        protected void initializeConnectionPoint()
        {
            // A missing connection point is only logged, and getTileConnectionPoint then returns
            // null.
            if (tileConnectionPoint == null)
            {
                Debug.LogError("Tile Connection Point is null");
            }
        }

        public Transform getTileConnectionPoint()
        {
            return tileConnectionPoint;
        }

        public void destroyTile()
        {
            Object.Destroy(gameObject);
        }

        public void moveTile(Vector3 direction)
        {
            // Transform.Translate with one argument moves in Space.Self, so direction is taken
            // along the tile's own axes.
            cTransform.Translate(direction);
        }

        /// <summary>
        /// Static, so one subscriber list serves every tile, and subscriptions are not tied to any
        /// single tile's lifetime.
        /// </summary>
        public static event onTile onTileEdgeRef;
        protected void sendReference(Transform point)
        {
            if (onTileEdgeRef != null)
            {
                onTileEdgeRef(point);
            }else
            {
                Debug.Log("No listeners found for event 'onTileEdgeRef'");
            }
        }
    }
}
