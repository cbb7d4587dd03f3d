/*
 * Login step. It shows the login background and the start window with the value stored under
 * "level", then listens for procedure change events. A Main request goes straight to
 * ProcedureMain, while a Battle request goes through ProcedureLoad so that the loading screen runs
 * first.
 */
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using UnityGameFramework.Runtime;

namespace Game
{
    public class ProcedureLogin : ProcedureBase
    {
        private IFsm<IProcedureManager> owner;
        private VarObject levelParam;

        public ProcedureLogin()
        {
        }

        protected override void OnInit(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnInit(procedureOwner);
        }

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            owner = procedureOwner;
            // ProcedureLoad sets "level" before switching here. ProcedureMain switches here
            // directly without writing it, so in that case the earlier value is read.
            levelParam = procedureOwner.GetData<VarObject>("level");
            WindowManager.Instance.ShowBackGroundUI(ProcedureState.Login);
            WindowManager.Instance.Push(new StartUIContext(), levelParam.Value);
            GameEntry.Event.Subscribe(GameChangeProcedureEventArgs.EventId, OnChangeProcedureMessage);
        }

        private void OnChangeProcedureMessage(object sender, GameEventArgs e)
        {
            GameChangeProcedureEventArgs msg = (GameChangeProcedureEventArgs) e;
            if (msg.state == ProcedureState.Main)
            {
                // ProcedureMain reads "level" when it is entered, so the value must be set before
                // the change.
                owner.SetData<VarObject>("level", new VarObject(msg.data));
                ChangeState<ProcedureMain>(owner);
            }
            else if (msg.state == ProcedureState.Battle)
            {
                LoadingParam param = new LoadingParam(ProcedureState.Battle, msg.data);
                // ProcedureLoad reads "param" when it is entered and later routes to
                // ProcedureBattle.
                owner.SetData<VarObject>("param", new VarObject(param));
                ChangeState<ProcedureLoad>(owner);
            }
        }

        protected override void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);
            GameEntry.Event.Unsubscribe(GameChangeProcedureEventArgs.EventId, OnChangeProcedureMessage);
        }
    }
}
