/*
 * Lazily built singleton: the first read of Instance creates one T through its parameterless
 * constructor, and Lazy<T> creates it only once across threads.
 */
using System;
using UnityEngine;

public class Singleton<T> where T : class, new()
{
    protected Singleton()
    {
    }

    /// <summary>
    /// The instance.
    /// </summary>
    private static readonly Lazy<T> instance = new Lazy<T>(() => new T());

    /// <summary>
    /// 获取T的实例
    /// </summary>
    public static T Instance
    {
        get
        {
            return instance.Value;
        }
    }
}
