/*
 * Builds asset paths by joining a fixed folder prefix, the given name and an extension. The name
 * is not checked, so a null name yields just the prefix and extension.
 */
namespace Game
{
    /// <summary>
    /// Asset paths of the game's resources, one fixed path per kind under Assets/Game.
    /// </summary>
    public static class Utility
    {
        public static class Asset
        {
            /// <summary>
            /// For example, the name Main gives Assets/Game/UI/Forms/Main.prefab.
            /// </summary>
            public static string GetUIFormAsset(string name) { return "Assets/Game/UI/Forms/" + name + ".prefab"; }
            public static string GetUIItemAsset(string name) { return "Assets/Game/UI/Items/" + name + ".prefab"; }
            /// <summary>
            /// UI, obstacle and skin atlases share one folder, so their names must not collide.
            /// </summary>
            public static string GetUIAtlasAsset(string name) { return GetAtlasAsset(name); }
            public static string GetObstacleAtlasAsset(string name) { return GetAtlasAsset(name); }
            public static string GetSkinAtlasAsset(string name) { return GetAtlasAsset(name); }
            /// <summary>
            /// Data tables and configs are both .txt files but sit in separate folders.
            /// </summary>
            public static string GetDataTableAsset(string name) { return "Assets/Game/DataTables/" + name + ".txt"; }
            public static string GetConfigAsset(string name) { return "Assets/Game/Configs/" + name + ".txt"; }
            public static string GetBattleLevelDataAsset(string name) { return "Assets/Game/Levels/" + name + ".xml"; }
            public static string GetMapPrefabAsset(string name) { return "Assets/Game/Battle/Maps/" + name + ".prefab"; }
            public static string GetBattlePrefabAsset(string name) { return "Assets/Game/Battle/Prefabs/" + name + ".prefab"; }
            public static string GetEffectPrefabAsset(string name) { return "Assets/Game/Battle/Effects/" + name + ".prefab"; }
            /// <summary>
            /// Music and sounds are both .mp3, and the music folder sits inside the sound folder.
            /// </summary>
            public static string GetMusicAsset(string name) { return "Assets/Game/Sounds/Music/" + name + ".mp3"; }
            public static string GetSoundAsset(string name) { return "Assets/Game/Sounds/" + name + ".mp3"; }

            private static string GetAtlasAsset(string name) { return "Assets/Game/Atlas/" + name + ".spriteatlas"; }
        }
    }
}
