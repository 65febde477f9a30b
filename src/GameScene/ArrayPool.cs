/*
 * A growable array-backed list in which Clear only resets the count. Old entries stay in the
 * backing array, so callers can take them back through Last or tidy them through ClearOthers.
 * FullClear also wipes the slots themselves.
 */
using System;
using UnityEngine;

namespace GameScene
{
    /// <summary>
    /// 数组池
    /// </summary>
    public class ArrayPool<T>
    {
        private int size;
        /// <summary>
        /// Starts with one slot, so Add always has a non-empty array to grow from. The constructor
        /// taking a capacity only ever enlarges it.
        /// </summary>
        T[] items = new T[1];
        public ArrayPool()
        {
            size = 0;
        }
        public ArrayPool(int cat)
        {
            Resize(cat);
        }
        void Resize(int cat)
        {
            if (items.Length < cat)
            {
                Array.Resize(ref items, cat);
            }
        }
        public int Count => size;
        public T this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public void Add(T item)
        {
            // Grows by ten slots once every slot is used. For example, the default length-1 array
            // holding one item becomes length 11 on the next Add.
            if (items.Length - size <= 0)
            {
                Resize(items.Length + 10);
            }
            items[size++] = item;
        }

        /// <summary>
        /// Writes to the next slot without growing the array, so the caller must already know that
        /// the array's length exceeds Count.
        /// </summary>
        public void IncrementSet(T item){
            items[size++] = item;
        }

        /// <summary>
        /// Returns the slot just past Count, which after Clear still holds whatever was stored
        /// there before. Returns false only when every slot is in use.
        /// </summary>
        public bool Last( out T _v){
            if( size < items.Length ){
                _v = items[size];
                return true;
            }
            _v = default(T);
            return false;
        }

        public void Clear()
        {
            size = 0;
        }
        public void FullClear()
        {
            Array.Clear(items, 0, items.Length);
            size = 0;
        }

        /// <summary>
        /// Passes each non-null leftover slot, from Count to the end, through cleaner and stores
        /// what it returns. Slots below Count are not touched.
        /// </summary>
        public void ClearOthers(Func<T,T> cleaner){
            if( size < items.Length ){
                for( int i = size; i < items.Length; ++i ){
                    if( items[i] != null ){
                        items[i] = cleaner( items[i] );
                    }
                }
            }
        }

        public T[] ToArray(){
            T[] ans = new T[ Count ];
            Array.Copy( items, ans, Count );
            return ans;
        }

        public void Swap(int idx, int idx2){
            // Out-of-range or equal indices make the swap do nothing rather than throw.
            if( idx >= 0 && idx2 >= 0 && idx != idx2 && idx < Count && idx2 < Count ){
                T temp = items[idx2];
                items[idx2] = items[idx];
                items[idx] = temp;
            }
        }
    }
}
