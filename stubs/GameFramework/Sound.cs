// Stand-in for GameFramework.Sound.PlaySoundParams.
namespace GameFramework.Sound
{
    /// <summary>
    /// Only Loop and MuteInSoundGroup exist here; GameFramework's PlaySoundParams also carries
    /// priority, volume, pitch and fade settings.
    /// </summary>
    public sealed class PlaySoundParams
    {
        public bool Loop { get; set; }

        public bool MuteInSoundGroup { get; set; }
    }
}
