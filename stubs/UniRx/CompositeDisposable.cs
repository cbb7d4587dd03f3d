// Stand-in for UniRx.CompositeDisposable: disposes everything added to it.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public sealed class CompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> m_Items = new List<IDisposable>();

        /// <summary>
        /// Items added after Dispose are only stored here; UniRx's CompositeDisposable disposes
        /// such an item at once.
        /// </summary>
        public void Add(IDisposable item)
        {
            m_Items.Add(item);
        }

        public void Dispose()
        {
            IDisposable[] items = m_Items.ToArray();
            m_Items.Clear();
            foreach (IDisposable item in items)
            {
                item.Dispose();
            }
        }
    }
}
