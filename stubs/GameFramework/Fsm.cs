// Stand-in for GameFramework.Fsm: the FSM interface procedures get, and the procedure FSM itself.
using System;
using System.Collections.Generic;
using GameFramework.Procedure;

namespace GameFramework.Fsm
{
    public interface IFsm<T> where T : class
    {
        TData GetData<TData>(string name) where TData : Variable;

        void SetData<TData>(string name, TData data) where TData : Variable;
    }

    /// <summary>
    /// One procedure FSM: every state is built once, the data dictionary lives as long as the FSM.
    /// </summary>
    internal sealed class ProcedureFsm : IFsm<IProcedureManager>
    {
        private readonly Dictionary<Type, ProcedureBase> m_States = new Dictionary<Type, ProcedureBase>();
        private readonly Dictionary<string, Variable> m_Datas = new Dictionary<string, Variable>();

        public ProcedureFsm(IEnumerable<ProcedureBase> states)
        {
            foreach (ProcedureBase state in states)
            {
                m_States.Add(state.GetType(), state);
            }
            foreach (ProcedureBase state in m_States.Values)
            {
                state.OnInit(this);
            }
        }

        public ProcedureBase CurrentState { get; private set; }

        public TData GetData<TData>(string name) where TData : Variable
        {
            Variable data;
            return m_Datas.TryGetValue(name, out data) ? data as TData : null;
        }

        public void SetData<TData>(string name, TData data) where TData : Variable
        {
            m_Datas[name] = data;
        }

        public void Start(Type stateType)
        {
            CurrentState = GetState(stateType);
            CurrentState.OnEnter(this);
        }

        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            CurrentState.OnUpdate(this, elapseSeconds, realElapseSeconds);
        }

        // The target's OnEnter may change state again: current is set before it runs, never after.
        public void ChangeState(Type stateType)
        {
            ProcedureBase next = GetState(stateType);
            CurrentState.OnLeave(this, false);
            CurrentState = next;
            next.OnEnter(this);
        }

        private ProcedureBase GetState(Type stateType)
        {
            ProcedureBase state;
            if (!m_States.TryGetValue(stateType, out state))
            {
                throw new InvalidOperationException("FSM has no state " + stateType.FullName);
            }
            return state;
        }
    }
}
