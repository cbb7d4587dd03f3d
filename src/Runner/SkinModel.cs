/*
 * Skin screen model with a reactive selected skin id and star count, plus plain total and itemNum
 * values.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class SkinModel:ModelBase
	{
        public ReactiveProperty<int> UsedSkinId;
        public ReactiveProperty<int> Star;
        public int total;
        public int itemNum = 3;
        public override void Setup()
		{
            UsedSkinId = new ReactiveProperty<int>().AddTo(Disposer);
            // Star starts at -1 and UsedSkinId at 0, and itemNum defaults to 3.
            Star = new ReactiveProperty<int>(-1).AddTo(Disposer);
        }
	}
}
