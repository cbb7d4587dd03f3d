/*
 * Start screen model with a reactive skin id and star count and a plain current level.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class StartModel:ModelBase 
	{
		public ReactiveProperty<int> Skin;
        public ReactiveProperty<int> Stars;
        public int CurrentLv{ get; set; }
		public override void Setup()
		{
            Skin = new ReactiveProperty<int>().AddTo(Disposer);
            // Stars starts at -1 and Skin at 0.
            Stars = new ReactiveProperty<int>(-1).AddTo(Disposer);
        }
    }
}
