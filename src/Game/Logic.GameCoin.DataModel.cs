/*
 * Reads and writes the coin count through GameSaveData. Each update fires GameStarChangeEventArgs
 * with a null sender, which lets listeners refresh.
 */
using GameFramework.Event;
using Runner;

namespace Game
{
    public static partial class Logic
    {
        /// <summary>
        /// 管理金币
        /// </summary>
        public static class GameCoin
        {
            public static void UpdateCoin(int coin)
            {
                GameSaveData.Instance.SaveCoin(coin);

                // The event is fired only after the save call, so a handler that reads Coin sees
                // the new value.
                GameEntry.Event.Fire(null, new GameStarChangeEventArgs());
            }

            public static int Coin
            {
                get { return GameSaveData.Instance.GetCoin(); }
            }

        }
    }
}
