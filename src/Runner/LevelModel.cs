/*
 * Level screen model with a reactive star count, created in Setup and disposed through Disposer,
 * plus a plain chapter number.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class LevelModel : ModelBase
    {
        public ReactiveProperty<int> Star;
        public int Chapter;
		public override void Setup()
		{
            Star = new ReactiveProperty<int>().AddTo(Disposer);
        }
	}
}
