// Stand-in for UniRx.Unit: the value of a ReactiveCommand with no argument.
using System;

namespace UniRx
{
    public struct Unit : IEquatable<Unit>
    {
        public static readonly Unit Default = new Unit();

        public bool Equals(Unit other)
        {
            return true;
        }

        public override string ToString()
        {
            return "()";
        }
    }
}
