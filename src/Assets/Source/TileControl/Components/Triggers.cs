/*
 * Declares a trigger delegate whose BaseTile argument defaults to null.
 */
using Assets.Source.TileControl.Base;

namespace Assets.Source.TileControl.Components
{
    public delegate void onTrigger(BaseTile tile = null);
}
