/*
 * Holds shared layer, tag, colour, save-file and physics query constants. Each mask is 1 shifted
 * by its layer number, so the player mask is bit 10 and the traffic mask is bit 13.
 * COLLISION_LAYER_MASK adds those two bits, 1024 + 8192 = 9216, which equals combining them with
 * OR because they are different bits. TrafficCar uses it for its rays and its overlap sphere. The
 * tag strings must match tags set up in the Unity project.
 */
namespace Assets.Source.DataControl.Components
{
    public static class Constants
    {
        public const int LAYER_PLAYER_MASK = 1 << LAYER_PLAYER_NUM;
        public const int LAYER_PLAYER_NUM = 10;

        public const int LAYER_WALL_MASK = 1 << 9;

        public const int LAYER_ROAD_MASK = 1 << 8;

        public const int LAYER_TRAFFIC_MASK = 1 << LAYER_TRAFFIC_NUM;
        public const int LAYER_TRAFFIC_NUM = 13;

        public const int LAYER_SPAWN_ZONE_NUM = 15;

        public const int LAYER_OPP_DIR_MASK = 1 << LAYER_OPP_DIR_NUM;
        public const int LAYER_OPP_DIR_NUM = 16;

        public const int LAYER_CHANGE_LANE_NUM = 17;

        public const int LAYER_TILE_TRIGGER_NUM = 11;



        public const string TAG_PLAYER = "PlayerVehicleTag";
        public const string TAG_WALL = "WallTag";
        public const string TAG_TRAFFIC_CAR = "TrafficCarTag";

        public const float DEFAULT_COLOR_RED_VAL = 1.0f;
        public const float DEFAULT_COLOR_GREEN_VAL = 0.3f;
        public const float DEFAULT_COLOR_BLUE_VAL = 0.0f;
        public const float DEFAULT_COLOR_ALPHA_VAL = 1.0f;

        public const string PPATH_CARS_DATA = "CarsData.dat";
        public const string PPATH_GAME_DATA = "GameData.dat";
        public const string PPATH_PROFILE_DATA = "ProfileData.dat";

        public const float OVERLAP_SPHERE_RADIUS_10 = 10.0f;
        public const float OVERLAP_SPHERE_RADIUS_15 = 15.0f;
        public const int COLLISION_LAYER_MASK = LAYER_PLAYER_MASK + LAYER_TRAFFIC_MASK;
    }
}
