/*
 * Main step. It pushes the chapter window with the value stored under "level", shows the main
 * background, and listens for procedure change events while active. Login requests switch
 * directly, and Battle requests go through ProcedureLoad with a LoadingParam; other states are
 * ignored.
 */
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;
using UnityGameFramework.Runtime;
using Log = UnityGameFramework.Runtime.Log;

namespace Game
{
    public class ProcedureMain : ProcedureBase
    {
        private IFsm<IProcedureManager> owner;

        public ProcedureMain()
        {
        }

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            owner = procedureOwner;
            Log.Debug("enter game main.");
            var level = procedureOwner.GetData<VarObject>("level");
            WindowManager.Instance.Push(new Runner.ChapterUIContext(), level.Value);
            WindowManager.Instance.ShowBackGroundUI(ProcedureState.Main);
            GameEntry.Event.Subscribe(GameChangeProcedureEventArgs.EventId, OnProcedureChangeMessage);
        }

        protected override void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
            base.OnLeave(procedureOwner, isShutdown);
            // Matches the subscription in OnEnter, so the handler runs only while this procedure
            // is active.
            GameEntry.Event.Unsubscribe(GameChangeProcedureEventArgs.EventId, OnProcedureChangeMessage);
        }

        private void OnProcedureChangeMessage(object sender, GameEventArgs e)
        {
            GameChangeProcedureEventArgs msg = (GameChangeProcedureEventArgs) e;
            if (msg.state == ProcedureState.Login)
            {
                // No "level" is written here, so ProcedureLogin reads whatever value that key
                // already holds.
                ChangeState<ProcedureLogin>(owner);
            }
            else if (msg.state == ProcedureState.Battle)
            {
                LoadingParam param = new LoadingParam(ProcedureState.Battle, msg.data);
                // Stored before ChangeState because ProcedureLoad reads "param" in its OnEnter.
                owner.SetData<VarObject>("param", new VarObject(param));
                ChangeState<ProcedureLoad>(owner);
            }
        }
    }
}
