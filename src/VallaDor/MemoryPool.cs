/*
 * Recycles packet objects. The pool starts with initCount free objects, creates growCount more
 * whenever it runs dry, and never holds more than maxCount objects in all; past that Alloc still
 * returns a new object that Free will not keep.
 */
using System;
using System.Collections.Generic;

namespace VallaDor
{
    public class MemoryPool<T> where T : new()
    {
        public MemoryPool(Int32 initCount, Int32 growCount, Int32 maxCount)
        {
            m_growCount = growCount;
            m_maxCount = maxCount;
            m_freeList = new Stack<T>(initCount);
            Grow(initCount);
        }

        public T Alloc()
        {
            lock (m_freeList)
            {
                if (m_freeList.Count == 0)
                {
                    Grow(m_growCount);
                }

                return m_freeList.Count > 0 ? m_freeList.Pop() : new T();
            }
        }

        public void Free(T item)
        {
            lock (m_freeList)
            {
                if (m_freeList.Count < m_maxCount)
                {
                    m_freeList.Push(item);
                }
            }
        }

        void Grow(Int32 count)
        {
            for (Int32 i = 0; i < count && m_createdCount < m_maxCount; ++i, ++m_createdCount)
            {
                m_freeList.Push(new T());
            }
        }

        Stack<T> m_freeList;
        Int32 m_growCount;
        Int32 m_maxCount;
        Int32 m_createdCount;
    }
}
