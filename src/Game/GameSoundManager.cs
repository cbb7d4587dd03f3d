/*
 * Wraps the sound component for two uses: one looping background track at a time, tracked by its
 * ID, and UI sounds that play once or loop. For UI sounds the caller keeps the returned ID and
 * passes it back to CloseSound.
 */
using GameFramework.Sound;
using UnityEngine;

namespace Game
{
	public class GameSoundManager
	{
		public static GameSoundManager Instance = new GameSoundManager();

		/// <summary>
		/// -1 until the first PlayMusic call; after that it holds the latest music ID, which
		/// PlayMusic stops before starting the next track.
		/// </summary>
		private int backgroundSoundID = -1;

		private GameSoundManager()
		{
		}

		public int PlayMusic(string asset)
		{
			if (backgroundSoundID != -1)
			{
				GameEntry.Sound.StopSound(backgroundSoundID);
			}
			PlaySoundParams playSoundParams = new PlaySoundParams();
			playSoundParams.MuteInSoundGroup = false;
			playSoundParams.Loop = true;
			return backgroundSoundID = GameEntry.Sound.PlaySound(Utility.Asset.GetMusicAsset(asset), GameConst.Sound_Music, playSoundParams);
		}

		public int PlayUISound(string asset, bool loop = false)
		{
			PlaySoundParams playSoundParams = new PlaySoundParams();
			playSoundParams.Loop = loop;
			return GameEntry.Sound.PlaySound(Utility.Asset.GetSoundAsset(asset), GameConst.Sound_Sound, playSoundParams);
		}

		public bool CloseSound(int id)
		{
			return GameEntry.Sound.StopSound(id);
		}
	}
}
