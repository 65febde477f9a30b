/*
 * Pools reusable instances of configured prefabs by entry name: NewChild or NewChildWith hand
 * items out and Recycle or RecycleItem take them back. Each name owns two queues. currentPool
 * holds deactivated items. tempPool holds items parked by RecycleTemp, which stay active until
 * ClearAllTemps deactivates them into currentPool. _CreateItem draws from the temp queue first,
 * then the main queue, and instantiates under Parent only when both are empty. Queues exist only
 * for names prepared in Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class RecyclePool : MonoBehaviour
{
    [SerializeField] private Transform _parent;
    [SerializeField] private RecycleObject[] prefabs;

    private Dictionary<string, Queue<RecyclePoolItem>> currentPool = new Dictionary<string, Queue<RecyclePoolItem>>();
    private Dictionary<string, Queue<RecyclePoolItem>> tempPool = new Dictionary<string, Queue<RecyclePoolItem>>();
    private int recycleItemCount;

    /// <summary>
    /// When _parent is unset, this object's own transform is used, so new instances become its
    /// children.
    /// </summary>
    public Transform Parent
    {
        get
        {
            if (_parent == null) return transform;
            return _parent;
        }
    }

    public int PrefabCot
    {
        get { if (prefabs != null) return prefabs.Length; return 0;}
    }

    public int RecycleItemCount
    {
        get { return recycleItemCount; }
    }

    /// <summary>
    /// Each entry with a prefab gets a RecyclePoolItem if it lacks one, tagged with the entry name,
    /// and that prefab item is itself recycled, so the first request for that name returns it
    /// before any instance is made. Entries without a prefab are dropped, which shifts indexes: [A,
    /// no prefab, C] becomes [A, C], so NewChildWith(1) returns C.
    /// </summary>
    private void Awake()
    {
        if (prefabs != null && prefabs.Length > 0)
        {
            var list = new List<RecycleObject>();
            for (int i = 0; i < prefabs.Length; ++i)
            {
                var obj = prefabs[i];
                if (obj.prefab)
                {
                    var item = obj.prefab.GetComponent<RecyclePoolItem>();
                    if (item == null)
                        item = obj.prefab.AddComponent<RecyclePoolItem>();

                    item.itemName = obj.name;
                    if (!currentPool.ContainsKey(obj.name))
                    {
                        currentPool.Add(obj.name, new Queue<RecyclePoolItem>());
                    }

                    if (!tempPool.ContainsKey(obj.name))
                    {
                        tempPool.Add(obj.name, new Queue<RecyclePoolItem>());
                    }

                    RecycleItem(item);
                    list.Add(obj);
                }
            }

            prefabs = list.ToArray();
        }
    }

    /// <summary>
    /// Temp items are first deactivated into currentPool, then every queue is emptied and refilled
    /// from the RecyclePoolItems found under this transform, inactive ones included. Items living
    /// under a separate Parent fall out of the pool, and the request counter restarts at zero.
    /// </summary>
    public void ResetAll()
    {
        ClearAllTemps();
        recycleItemCount = 0;
        if (currentPool != null)
        {
            foreach (var pool in currentPool)
            {
                pool.Value.Clear();
            }

            var itmes = GetComponentsInChildren<RecyclePoolItem>(true);
            foreach (var item in itmes)
            {
                RecycleItem(item);
            }
        }

        if (tempPool != null)
        {
            foreach (var pool in tempPool)
            {
                pool.Value.Clear();
            }
        }
    }

    private RecycleObject _GetPrefab(string name)
    {
        // An empty or null name selects the first prefab, or null when the list is empty.
        if (string.IsNullOrEmpty(name))
        {
            if (prefabs.Length == 0)
                return null;
            return prefabs[0];
        }

        return Array.Find(prefabs, v => v.name == name);
    }

    public bool Recycle(GameObject go)
    {
        var item = go.GetComponent<RecyclePoolItem>();
        return RecycleItem(item);
    }

    public bool Recycle2(Component go)
    {
        var item = go.GetComponent<RecyclePoolItem>();
        return RecycleItem(item);
    }

    /// <summary>
    /// Nothing checks whether the item is already queued, so each call enqueues it once more.
    /// </summary>
    public bool RecycleItem(RecyclePoolItem item)
    {
        if (item && currentPool.TryGetValue(item.itemName, out var pool))
        {
            item.SetActive(false);
            item.SetPool(null);
            pool.Enqueue(item);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike RecycleItem, this leaves the item active until _CreateItem reuses it or ClearAllTemps
    /// deactivates it.
    /// </summary>
    public bool RecycleTemp(RecyclePoolItem item)
    {
        if (item && tempPool.TryGetValue(item.itemName, out var pool))
        {
            pool.Enqueue(item);
            item.SetPool(null);
            return true;
        }

        return false;
    }

    public void ClearAllTemps()
    {
        foreach (var pool in tempPool)
        {
            var cot = pool.Value.Count;
            while (cot > 0)
            {
                --cot;
                var item = pool.Value.Dequeue();
                RecycleItem(item);
            }
            pool.Value.Clear();
        }
    }

    /// <summary>
    /// A positive sort orders by ascending sibling index and a negative one by descending; 0 keeps
    /// the order GetComponentsInChildren gives. With sort 7, Math.Sign gives 1, so indexes 2 and 5
    /// compare as -1 and 2 comes first.
    /// </summary>
    public RecyclePoolItem[] GetAllItems(bool includeInactive, int sort)
    {
        var itmes = GetComponentsInChildren<RecyclePoolItem>(includeInactive);
        if(sort != 0)
        {
            sort = Math.Sign(sort);
            Array.Sort(itmes, (a, b) => {
                var da = a.transform.GetSiblingIndex();
                var db = b.transform.GetSiblingIndex();
                if (da == db)
                    return 0;
                else if (da < db)
                    return -sort;
                else
                    return sort;
            });
        }
        return itmes;
    }

    /// <summary>
    /// With bIns true a fresh instance is always made and returned without SetPool. Dequeued items
    /// are not reactivated here.
    /// </summary>
    private RecyclePoolItem _CreateItem(RecycleObject prefab, bool bIns = false)
    {
        RecyclePoolItem item = null;
        if (prefab != null)
        {
            if (bIns && prefab.prefab != null)
            {
                item = Instantiate(prefab.prefab, Parent).GetComponent<RecyclePoolItem>();
                return item;
            }
            if (tempPool.TryGetValue(prefab.name, out var pool) && pool.Count > 0)
            {
                item = pool.Dequeue();
            }

            if (item == null && currentPool.TryGetValue(prefab.name, out var curr) && curr.Count > 0)
            {
                item = curr.Dequeue();
            }

            if (item == null && prefab.prefab != null)
            {
                item = Instantiate (prefab.prefab, Parent).GetComponent<RecyclePoolItem>();;
            }

            if (item != null)
                item.SetPool(this);
        }
        return item;
    }

    /// <summary>
    /// The counter rises on every call, even when no prefab matches and null is returned.
    /// </summary>
    public RecyclePoolItem NewChild(string name = "", bool bIns = false)
    {
        var obj = _GetPrefab(name);
        recycleItemCount += 1;
        return _CreateItem(obj,bIns);
    }

    /// <summary>
    /// An index at or past the filtered prefab count yields a null item, still counted.
    /// </summary>
    public RecyclePoolItem NewChildWith(int idx, bool bIns = false)
    {
        var obj = prefabs.Length > idx ? prefabs[idx] : null;
        recycleItemCount += 1;
        return _CreateItem(obj, bIns);
    }
}
