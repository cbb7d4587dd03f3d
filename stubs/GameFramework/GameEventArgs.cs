// Stand-in for GameFramework.Event.GameEventArgs: the base of every event sent through EventComponent.
using System;

namespace GameFramework.Event
{
    public abstract class GameEventArgs : EventArgs
    {
        public abstract int Id { get; }

        public abstract void Clear();
    }
}
