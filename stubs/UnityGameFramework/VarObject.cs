// Stand-in for UnityGameFramework.Runtime.VarObject: an FSM data value holding any object.
using GameFramework;

namespace UnityGameFramework.Runtime
{
    public sealed class VarObject : Variable
    {
        public VarObject(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }

        public override object GetValue()
        {
            return Value;
        }
    }
}
