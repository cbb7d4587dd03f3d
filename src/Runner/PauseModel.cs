/*
 * Pause screen model that holds a plain Level number; Setup creates nothing.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class PauseModel:ModelBase 
	{
		public int Level;
		public override void Setup()
		{
		}
	}
}
