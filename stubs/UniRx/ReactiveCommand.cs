// Stand-in for UniRx.ReactiveCommand: Execute() pushes Unit to its subscribers.
using System;

namespace UniRx
{
    public class ReactiveCommand : IObservable<Unit>, IDisposable
    {
        private readonly Subject<Unit> m_Trigger = new Subject<Unit>();

        /// <summary>
        /// This always pushes and returns nothing; UniRx's Execute returns a bool and pushes
        /// nothing while CanExecute is false.
        /// </summary>
        public void Execute()
        {
            m_Trigger.OnNext(Unit.Default);
        }

        public IDisposable Subscribe(IObserver<Unit> observer)
        {
            return m_Trigger.Subscribe(observer);
        }

        public void Dispose()
        {
            m_Trigger.OnCompleted();
        }
    }
}
