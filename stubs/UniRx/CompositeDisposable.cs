// Stand-in for UniRx.CompositeDisposable: disposes everything added to it; later adds are disposed at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UniRx
{
    public sealed class CompositeDisposable : ICollection<IDisposable>, IDisposable
    {
        private readonly List<IDisposable> m_Items = new List<IDisposable>();
        private bool m_Disposed;

        public int Count
        {
            get { return m_Items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(IDisposable item)
        {
            if (m_Disposed)
            {
                item.Dispose();
                return;
            }
            m_Items.Add(item);
        }

        public bool Remove(IDisposable item)
        {
            if (!m_Items.Remove(item))
            {
                return false;
            }
            item.Dispose();
            return true;
        }

        public void Clear()
        {
            IDisposable[] items = m_Items.ToArray();
            m_Items.Clear();
            foreach (IDisposable item in items)
            {
                item.Dispose();
            }
        }

        public void Dispose()
        {
            m_Disposed = true;
            Clear();
        }

        public bool Contains(IDisposable item)
        {
            return m_Items.Contains(item);
        }

        public void CopyTo(IDisposable[] array, int arrayIndex)
        {
            m_Items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<IDisposable> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
