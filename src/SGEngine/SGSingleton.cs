/*
 * Keeps one instance per type argument in a public static field. DoCreateInstance builds it with
 * new() the first time and returns that same object for as long as the field stays non-null.
 */
using UnityEngine;

namespace SGEngine
{
    public class SGSingleton<SGBigSingletonType> 
        where SGBigSingletonType : new()
    {
        public static SGBigSingletonType sInstance = default(SGBigSingletonType);
        public static SGBigSingletonType DoCreateInstance()
        {
            if (sInstance != null)
            {
                return sInstance;
            }

            sInstance = new SGBigSingletonType();
            return sInstance;
        }
    }
}
