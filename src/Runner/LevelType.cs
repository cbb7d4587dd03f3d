/*
 * Two level kinds: Normal has value 0 and Loop has value 1.
 */
namespace Runner
{
    public enum LevelType
    {
        Normal,
        Loop,
    }
}
