/*
 * Reactive model of the battle's level, coin and star counts, each created in Setup and disposed
 * through Disposer.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class BattleModel:ModelBase 
	{
		public ReactiveProperty<int> Level{ get; private set; }
		public ReactiveProperty<int> Coin{ get; private set; }
		public ReactiveProperty<int> Star{ get; protected set; }

        public BattleModel()
		{
			
		}
		
		public override void Setup()
		{
			Level = new ReactiveProperty<int>().AddTo(Disposer);
			// Coin and Star start at -1 while Level starts at 0, and all three stay null until
			// Setup runs.
			Coin = new ReactiveProperty<int>(-1).AddTo(Disposer);
			Star = new ReactiveProperty<int>(-1).AddTo(Disposer);
		}
	}
}
