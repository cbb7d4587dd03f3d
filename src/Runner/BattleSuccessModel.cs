/*
 * Reactive model for the success screen, holding level, star, coin, skin and reward count plus a
 * plain chapter number. Setup creates each property and ties it to Disposer, so every property is
 * null before Setup runs.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class BattleSuccessModel:ModelBase 
	{
		public int chapter;
		public ReactiveProperty<int> Level{ get; private set; }
        public ReactiveProperty<int> Star { get; private set; }
        public ReactiveProperty<int> Coin { get; private set; }
        public ReactiveProperty<int> Skin { get; private set; }
        public ReactiveProperty<int> RewardNum { get; private set; }

        public BattleSuccessModel()
		{
			
		}
		
		public override void Setup()
		{
			Level = new ReactiveProperty<int>().AddTo(Disposer);
            // Star and Coin start at -1, while Level, Skin and RewardNum start at 0.
            Star = new ReactiveProperty<int>(-1).AddTo(Disposer);
            Coin= new ReactiveProperty<int>(-1).AddTo(Disposer);
            Skin = new ReactiveProperty<int>().AddTo(Disposer);
            RewardNum = new ReactiveProperty<int>().AddTo(Disposer);
        }
	}
}
