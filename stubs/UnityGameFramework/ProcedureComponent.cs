// Stand-in for UnityGameFramework.Runtime.ProcedureComponent: builds the procedures and runs their FSM.
using System;
using System.Collections.Generic;
using System.Reflection;
using GameFramework.Fsm;
using GameFramework.Procedure;

namespace UnityGameFramework.Runtime
{
    public sealed class ProcedureComponent : GameFrameworkComponent
    {
        /// <summary>Full type names of the procedures; set right after AddComponent.</summary>
        public string[] AvailableProcedureTypeNames = new string[0];

        public string EntranceProcedureTypeName;

        private ProcedureFsm m_Fsm;
        private Type m_EntranceType;

        // Builds every procedure (OnInit); the entrance starts on the next framework tick.
        private void Start()
        {
            List<ProcedureBase> procedures = new List<ProcedureBase>();
            foreach (string typeName in AvailableProcedureTypeNames)
            {
                procedures.Add((ProcedureBase)Activator.CreateInstance(FindType(typeName), true));
            }
            m_EntranceType = FindType(EntranceProcedureTypeName);
            m_Fsm = new ProcedureFsm(procedures);
        }

        internal void Tick(float elapseSeconds, float realElapseSeconds)
        {
            if (m_Fsm == null)
            {
                return;
            }
            if (m_EntranceType != null)
            {
                Type entrance = m_EntranceType;
                m_EntranceType = null;
                m_Fsm.Start(entrance);
                return;
            }
            m_Fsm.Update(elapseSeconds, realElapseSeconds);
        }

        private static Type FindType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            // Throws here; the framework's procedure component logs an error and stops, leaving no
            // procedure started.
            throw new InvalidOperationException("Can not find procedure type '" + typeName + "'.");
        }
    }
}
