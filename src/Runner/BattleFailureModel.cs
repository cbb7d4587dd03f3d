/*
 * Model for the failure screen that holds a plain Level number; Setup creates no reactive state.
 */
using UniRx;
using BattleFramework;
using UI.MVCFramework;
using UnityEngine.UI;
using BattleFramework.Model;

namespace Runner{
	public class BattleFailureModel:ModelBase 
	{
		public int Level;
		public override void Setup()
		{
		}
	}
}
