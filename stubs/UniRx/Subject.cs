// Stand-in for UniRx.Subject<T>: pushes each OnNext to the observers subscribed at that moment.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class Subject<T> : IObservable<T>
    {
        private readonly List<IObserver<T>> m_Observers = new List<IObserver<T>>();

        public void OnNext(T value)
        {
            foreach (IObserver<T> observer in m_Observers.ToArray())
            {
                observer.OnNext(value);
            }
        }

        /// <summary>
        /// Completing only empties the list, so observers that subscribe later still receive
        /// OnNext; a completed UniRx Subject ignores further OnNext calls and completes each new
        /// subscriber at once.
        /// </summary>
        public void OnCompleted()
        {
            foreach (IObserver<T> observer in m_Observers.ToArray())
            {
                observer.OnCompleted();
            }
            m_Observers.Clear();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            m_Observers.Add(observer);
            return new Subscription(() => m_Observers.Remove(observer));
        }
    }

    internal sealed class Subscription : IDisposable
    {
        private Action m_Dispose;

        public Subscription(Action dispose)
        {
            m_Dispose = dispose;
        }

        public void Dispose()
        {
            Action dispose = m_Dispose;
            m_Dispose = null;
            if (dispose != null)
            {
                dispose();
            }
        }
    }

    internal sealed class ActionObserver<T> : IObserver<T>
    {
        private readonly Action<T> m_OnNext;

        public ActionObserver(Action<T> onNext)
        {
            m_OnNext = onNext;
        }

        public void OnNext(T value)
        {
            m_OnNext(value);
        }

        public void OnError(Exception error)
        {
            throw error;
        }

        public void OnCompleted()
        {
        }
    }
}
