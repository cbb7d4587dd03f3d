/*
 * Battle step. On entering it pushes the battle window with the value stored under "level", closes
 * the background window, and listens for procedure change events. Every handled request, whether
 * for Login, Main or another Battle, is stored as a LoadingParam under "param" and routed through
 * ProcedureLoad, so these exits from a battle all show the loading screen.
 */
#region

using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using Game;
using UnityGameFramework.Runtime;
using Log = UnityGameFramework.Runtime.Log;
using GameEntry = Game.GameEntry;

#endregion

namespace Runner
{
    internal class ProcedureBattle : ProcedureBase
    {
        private IFsm<IProcedureManager> owner;

        public ProcedureBattle()
        {
        }

        /// <summary>
        ///     进入状态时调用
        /// </summary>
        /// <param name="procedureOwner">状态拥有者</param>
        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            owner = procedureOwner;
            // ProcedureLoad writes this from the change event's data just before switching here.
            var level = procedureOwner.GetData<VarObject>("level");
            WindowManager.Instance.Push(new BattleUIContext(), level.Value);
            // Runs after the push, so the battle window is opened before the background closes.
            WindowManager.Instance.CloseBackGroundUI();
            GameEntry.Event.Subscribe(GameChangeProcedureEventArgs.EventId, OnProcedureChangeMessage);
        }

        protected override void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);
            GameEntry.Event.Unsubscribe(GameChangeProcedureEventArgs.EventId, OnProcedureChangeMessage);
        }


        private void OnProcedureChangeMessage(object sender, GameEventArgs e)
        {
            var msg = (GameChangeProcedureEventArgs) e;
            var param = msg.data;
            switch (msg.state)
            {
                case ProcedureState.Login:
                {
                    owner.SetData<VarObject>("param", new VarObject(new LoadingParam(ProcedureState.Login, param)));
                    ChangeState<ProcedureLoad>(owner);
                }
                    break;
                case ProcedureState.Main:
                {
                    owner.SetData<VarObject>("param",
                        new VarObject(new LoadingParam(ProcedureState.Main, param)));
                    ChangeState<ProcedureLoad>(owner);
                }
                    break;
                // A Battle request made while already in battle also passes through ProcedureLoad
                // instead of switching directly.
                case ProcedureState.Battle:
                {
                    owner.SetData<VarObject>("param",
                        new VarObject(new LoadingParam(ProcedureState.Battle, param)));
                    ChangeState<ProcedureLoad>(owner);
                }
                    break;
            }
        }
    }
}
