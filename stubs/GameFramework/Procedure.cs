// Stand-in for GameFramework.Procedure: IProcedureManager and ProcedureBase (a procedure FSM state).
using System;
using GameFramework.Fsm;

namespace GameFramework.Procedure
{
    public interface IProcedureManager
    {
    }

    public abstract class ProcedureBase
    {
        protected internal virtual void OnInit(IFsm<IProcedureManager> procedureOwner)
        {
        }

        protected internal virtual void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
        }

        protected internal virtual void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
        }

        protected internal virtual void OnLeave(IFsm<IProcedureManager> procedureOwner, bool isShutdown)
        {
        }

        protected void ChangeState<TState>(IFsm<IProcedureManager> procedureOwner) where TState : ProcedureBase
        {
            ChangeState(procedureOwner, typeof(TState));
        }

        /// <summary>
        /// Unlike GameFramework, this stub makes no checks: a null owner throws
        /// NullReferenceException, and any other IFsm throws InvalidCastException.
        /// </summary>
        protected void ChangeState(IFsm<IProcedureManager> procedureOwner, Type stateType)
        {
            ((ProcedureFsm)procedureOwner).ChangeState(stateType);
        }
    }
}
