/*
 * Contract for a tile that returns its connection point as a Transform.
 */
using UnityEngine;

namespace Assets.Source.TileControl.Components
{
    public interface ITile
    {
        Transform getTileConnectionPoint();
    }
}
