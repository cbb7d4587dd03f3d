// Stand-in for UniRx.ReactiveProperty<T>: Subscribe pushes the current value, then every change.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public class ReactiveProperty<T> : IObservable<T>, IDisposable
    {
        private readonly Subject<T> m_Changes = new Subject<T>();
        private T m_Value;

        public ReactiveProperty()
            : this(default(T))
        {
        }

        public ReactiveProperty(T initialValue)
        {
            m_Value = initialValue;
        }

        /// <summary>Setting an equal value notifies nobody.</summary>
        public T Value
        {
            get { return m_Value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(m_Value, value))
                {
                    return;
                }
                m_Value = value;
                m_Changes.OnNext(value);
            }
        }

        /// <summary>
        /// After Dispose this still subscribes the observer and pushes the current value; UniRx's
        /// ReactiveProperty instead completes the observer at once and returns an empty
        /// subscription.
        /// </summary>
        public IDisposable Subscribe(IObserver<T> observer)
        {
            IDisposable subscription = m_Changes.Subscribe(observer);
            observer.OnNext(m_Value);
            return subscription;
        }

        public void Dispose()
        {
            m_Changes.OnCompleted();
        }
    }
}
