/*
 * Loading step. On entering it reads the LoadingParam stored under "param", shows the background
 * for that state and the loading window, and then waits for a GameChangeProcedureEventArgs. The
 * event's data is stored under "level", and the procedure changes to Login, Main or Battle, each
 * of which reads "level" when it is entered.
 */
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using UnityGameFramework.Runtime;

namespace Game
{
    public class ProcedureLoad : ProcedureBase
    {
        private IFsm<IProcedureManager> owner;

        public ProcedureLoad()
        {
        }

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            owner = procedureOwner;
            GameEntry.Event.Subscribe(GameChangeProcedureEventArgs.EventId, ChangeProcedureMessage);
            var param = (LoadingParam) owner.GetData<VarObject>("param").GetValue();
            WindowManager.Instance.ShowBackGroundUI(param.procedureState);
            WindowManager.Instance.ShowLoading(new LoadingUIContext(), param);
        }

        private void ChangeProcedureMessage(object sender, GameEventArgs e)
        {
            var msg = e as GameChangeProcedureEventArgs;
            // Written before the switch, so even a state the switch does not handle overwrites
            // "level" while the procedure stays here.
            owner.SetData<VarObject>("level", new VarObject(msg.data));
            switch (msg.state)
            {
                case ProcedureState.Login:
                {
                    ChangeState<ProcedureLogin>(owner);
                }
                    break;
                case ProcedureState.Main:
                {
                    ChangeState<ProcedureMain>(owner);
                }
                    break;
                case ProcedureState.Battle:
                {
                    ChangeState<Runner.ProcedureBattle>(owner);
                }
                    break;
            }
        }

        protected override void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);
            // Unsubscribing here stops a later change event from reaching this handler after the
            // procedure has left; the loading window is then closed.
            GameEntry.Event.Unsubscribe(GameChangeProcedureEventArgs.EventId, ChangeProcedureMessage);
            WindowManager.Instance.CloseLoading();
        }
    }
}
