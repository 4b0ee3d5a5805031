/*
 * Contract for a module that is initialized with a TilesMaster, keeps it as a property, and is
 * updated.
 */
using Assets.Source.TileControl.Master;

namespace Assets.Source.TileControl.Components
{
    public interface ITilesModule
    {
        TilesMaster tilesMaster { get; set; }

        void initializeTilesModule(TilesMaster master);
        void updateTilesModule();
    }
}
