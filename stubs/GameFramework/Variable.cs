// Stand-in for GameFramework's Variable (the base of FSM data values such as VarObject).
namespace GameFramework
{
    public abstract class Variable
    {
        public abstract object GetValue();
    }
}
