/*
 * Sprite atlas names as exact strings; note the differing capitalisation, such as ObstacleAtlas
 * versus baseAtlas.
 */
namespace Game
{
    public class SpriteAtlasNameConst
    {
        public static readonly string BaseAtlasName = "baseAtlas";
        public static readonly string LevelIconAtlasName = "iconAtlas";
        public static readonly string ObstacleAtlasName = "ObstacleAtlas";
        public static readonly string SkinAtlasName = "skinAtlas";
    }
}
