/*
 * A reusable-object pool with two queues: the main pool of returned objects, and a temporary queue
 * filled by PutTemp. Get prefers the temporary queue, then the main pool, and only then calls the
 * allocator. RecycleTemps moves temporary items into the main pool through Put, so they pass
 * through the intoPool hook. Reset runs destroy over both queues and empties them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameScene
{
    /// <summary>
    /// 对象池
    /// </summary>
    public class Pool<T>
    {
        Queue<T> pool;
        Queue<T> tempRecycles;
        Func<T> alloctor;
        Action<T> intoPool;
        Action<T> destroy;

        public Pool(int cat, Func<T> alloc, Action<T> intoPool, Action<T> destroy)
        {
            pool = new Queue<T>(cat);
            // The temporary queue's initial capacity is half of cat; for example, 10 gives 5.
            tempRecycles = new Queue<T>((int)(cat * 0.5f));
            alloctor = alloc;
            this.intoPool = intoPool;
            this.destroy = destroy;
        }
        public T Get()
        {
            // Items from the temporary queue are handed out again without the intoPool hook having
            // run on them.
            if (tempRecycles.Count != 0)
                return tempRecycles.Dequeue();
            T result;
            if (pool.Count == 0)
            {
                // With no allocator, an empty pool returns default, which is null for reference
                // types.
                result = alloctor != null ? alloctor() : default;
            }
            else
                result = pool.Dequeue();
            return result;
        }
        public void Put(T item)
        {
            // Null items are ignored, so neither queue ever holds null.
            if (item != null)
            {
                intoPool?.Invoke(item);
                pool.Enqueue(item);
            }
        }
        public void PutTemp(T item)
        {
            if (item != null)
            {
                tempRecycles.Enqueue(item);
            }
        }
        
        public void RecycleTemps()
        {
            // Put only enqueues into pool, not tempRecycles, so iterating the temporary queue here
            // is allowed. Clearing it afterwards avoids handing items out twice.
            foreach (var t in tempRecycles)
            {
                Put(t);
            }
            tempRecycles.Clear();
        }
        public void Reset()
        {
            // Without a destroy callback, Reset just drops every reference.
            if( destroy != null ){
                foreach (var t in tempRecycles)
                {
                    destroy( t );
                }
                foreach (var t in pool)
                {
                    destroy(t);
                }
            }
            tempRecycles.Clear();
            pool.Clear();
        }
    }
}
