/*
 * Settings model with reactive music and sound switches and a language index, each created in
 * Setup and disposed through Disposer.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class SettingModel:ModelBase 
	{
		public ReactiveProperty<bool> Music;
        public ReactiveProperty<bool> Sound;
        public ReactiveProperty<int> Language;
        public SettingModel()
		{
			
		}
		
		public override void Setup()
		{
            // Music and Sound start false and Language starts at 0 until they are set.
            Music = new ReactiveProperty<bool>().AddTo(Disposer);
            Sound = new ReactiveProperty<bool>().AddTo(Disposer);
            Language = new ReactiveProperty<int>().AddTo(Disposer);
        }
	}
}
