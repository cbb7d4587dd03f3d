/*
 * Launch step that calls InitNotification on entering and then changes at once to ProcedureData,
 * so it lasts only a single enter.
 */
using GameFramework.Event;
using GameFramework.Fsm;
using GameFramework.Procedure;

namespace Game
{
    public class ProcedureLaunch : ProcedureBase
    {
        public ProcedureLaunch()
        {
        }

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            InitNotification();
            ChangeState<ProcedureData>(procedureOwner);
        }

        private void InitNotification()
        {
        }
    }
}
