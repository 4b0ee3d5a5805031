/*
 * Declares the onTile delegate, which passes one object value.
 */
using Assets.Source.Utilities;

namespace Assets.Source.TileControl.Base
{
    public delegate void onTile(object val);
}
