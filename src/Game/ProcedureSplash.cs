/*
 * Splash step that does nothing except change to ProcedureLaunch on its first OnUpdate call.
 */
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;

namespace Game
{
    public class ProcedureSplash : ProcedureBase
    {
        public ProcedureSplash()
        {
        }

        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds,
            float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            ChangeState(procedureOwner, typeof(ProcedureLaunch));
        }
    }
}
