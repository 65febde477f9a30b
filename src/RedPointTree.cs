/*
 * Keeps a static tree of red-point counters addressed by dotted paths such as "a.b", creating
 * nodes on demand. Each node holds its own num plus refnum, the sum of changes pushed up from its
 * descendants, and GetNum returns both. SetRedNum and Increment change one node, then walk toward
 * the root, adding the change in total to each ancestor's refnum and notifying each visited node's
 * receivers with its new total. The root's refnum is updated, but the root is never notified.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;

public class RedPointNode
{
    private Dictionary<string, RedPointNode> childs = new Dictionary<string, RedPointNode>();
    private RedPointNode parent;
    private Action<int> notifyAction;
    public string name { get; protected set; }
    public int num { get; protected set; }
    public int refnum { get; protected set; }

    public RedPointNode(string _name, RedPointNode _parent)
    {
        name = _name;
        parent = _parent;
    }

    public RedPointNode GetChildOrCreate(string _name)
    {
        if (!childs.TryGetValue(_name, out var n))
        {
            n = new RedPointNode(_name, this);
            childs.Add(_name, n);
        }
        return n;
    }

    public void AddReciver(Action<int> reciver)
    {
        notifyAction += reciver;
    }

    public void RemoveReciver(Action<int> reciver)
    {
        notifyAction -= reciver;
    }

    public void Notify(int n)
    {
        // Nodes with an empty name, such as the middle segment of "a..b", never notify.
        if (!string.IsNullOrEmpty(name) && RedPointTree.SystemEnabled)
            notifyAction?.Invoke(n);
    }

    public int Increment(int add = 1)
    {
        return SetNum(num + add);
    }

    /// <summary>
    /// Returns the change in total so callers can pass it up: with num 2 and refnum 3, SetNum(5)
    /// returns 3.
    /// </summary>
    public int SetNum(int n)
    {
        var old = GetNum();
        num = n;
        return GetNum() - old;
    }

    public int RecountRefNum(int cot)
    {
        var old = GetNum();
        refnum += cot;
        return GetNum() - old;
    }

    public int GetNum()
    {
        return num + refnum;
    }

    public RedPointNode GetParent()
    {
        return parent;
    }

    public List<RedPointNode> GetSubs()
    {
        return new List<RedPointNode>(childs.Values);
    }

    /// <summary>
    /// With the default null endpoint the root's name is included, so node b under a gives
    /// "root.a.b", while passing the root gives "a.b".
    /// </summary>
    public string FullPath(RedPointNode endpoint = null)
    {
        var str = new StringBuilder();
        str.Insert(0, name);
        var p = GetParent();
        while (p != endpoint)
        {
            str.Insert(0, p.name + ".");
            p = p.GetParent();
        }

        return str.ToString();
    }

    /// <summary>
    /// Appends leaf nodes depth-first; a node without children adds only itself.
    /// </summary>
    public void PairsChild(List<RedPointNode> outputs)
    {
        var cot = childs.Count;
        if (cot == 0)
        {
            outputs.Add(this);
            return;
        }
        foreach (var kv in childs)
        {
            kv.Value.PairsChild(outputs);
        }
    }
}

public class RedPointTree 
{
    private static RedPointNode rootNode = new RedPointNode("root", null);

    public static bool SystemEnabled { get; protected set; } = true;

    /// <summary>
    /// Nodes already handed to callers stay attached to the replaced tree and get no further
    /// notifications from SetRedNum or Increment.
    /// </summary>
    public static void ResetAll()
    {
        rootNode = new RedPointNode("root", null);
    }

    /// <summary>
    /// Missing nodes along the path are created, so registering on a path never set yields a node
    /// with total 0.
    /// </summary>
    public static RedPointNode Regist(string path, Action<int> reciver)
    {
        if(!string.IsNullOrEmpty(path))
        {
            var ns = path.Split('.');
            var node = rootNode;
            foreach (var n in ns)
            {
                node = node.GetChildOrCreate(n);
            }
            if(node != rootNode)
            {
                node.AddReciver(reciver);
                return node;
            }
        }
        return null;
    }

    public static void UnRegist(string path, Action<int> reciver)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var ns = path.Split('.');
            var node = rootNode;
            foreach (var n in ns)
            {
                node = node.GetChildOrCreate(n);
            }
            if (node != rootNode)
            {
                node.RemoveReciver(reciver);
            }
        }
    }

    /// <summary>
    /// Lookups create every missing node on the path, so merely querying a path adds it to the
    /// tree.
    /// </summary>
    public static RedPointNode GetNode(string path)
    {
        if (!string.IsNullOrEmpty(path))
        {
            var ns = path.Split('.');
            if (ns.Length > 0)
            {
                var node = rootNode;
                foreach (var n in ns)
                {
                    node = node.GetChildOrCreate(n);
                }
                return node;
            }
        }
        return null;
    }

    public static void SetRedNum(string path, int num)
    {
        var node = GetNode(path);
        if (node != null)
        {
            // Trace for "a.b" with b at 0 and SetRedNum 2: b changes by 2 and is notified with 2.
            // Then a's refnum rises by 2 and a is notified with its new total. Finally root's
            // refnum rises by 2 and the loop stops.
            var add = node.SetNum(num);
            while (node != null && node != rootNode)
            {
                node.Notify(node.GetNum());
                node = node.GetParent();
                add = node != null ? node.RecountRefNum(add) : 0;
            }
        }
    }


    public static void Increment(string path, int num = 1)
    {
        var node = GetNode(path);
        if(node != null)
        {
            var add = node.Increment(num);
            while(node != null && node != rootNode)
            {
                node.Notify(node.GetNum());
                node = node.GetParent();
                add = node != null ? node.RecountRefNum(add) : 0;
            }
        }
    }

    /// <summary>
    /// The path is set first so the behaviour is subscribed before SetRedNum notifies; a negative
    /// num only binds.
    /// </summary>
    public static void GoWatchAndSet(GameObject go, string path, int num = -1)
    {
        var rp = go.GetComponent<RedPointBehaviour>();
        if (rp)
        {
            rp.treeNode = path;
            if(num >= 0)
                RedPointTree.SetRedNum(path, num);
        }
    }

    public static void GoWatch(GameObject go, string path)
    {
        var rp = go.GetComponent<RedPointBehaviour>();
        if (rp)
        {
            rp.treeNode = path;
        }
    }

    public static void ComWatchAndSet(Component go, string path, int num = -1)
    {
        // Accepts the behaviour itself or any component on its GameObject.
        var rp = go is RedPointBehaviour ? go as RedPointBehaviour : go.GetComponent<RedPointBehaviour>();
        if (rp)
        {
            rp.treeNode = path;
            if (num >= 0)
                SetRedNum(path, num);
        }
    }

    public static void ComWatch(Component go, string path)
    {
        var rp = go is RedPointBehaviour ? go as RedPointBehaviour : go.GetComponent<RedPointBehaviour>();
        if (rp)
        {
            rp.treeNode = path;
        }
    }

    /// <summary>
    /// Refreshes only when the flag changes. FindObjectsOfType skips inactive objects, and disabled
    /// behaviours redraw through Regist when next enabled.
    /// </summary>
    public static void SetSystemEnable(bool bEnable, bool update = true)
    {
        var b = bEnable != SystemEnabled;
        SystemEnabled = bEnable;
        if(b && update)
        {
            var cpns = UnityEngine.Object.FindObjectsOfType<RedPointBehaviour>();
            for (int i = 0; i < cpns.Length; ++i)
            {
                var cpn = cpns[i];
                if (cpn.isActiveAndEnabled)
                {
                    cpn.UpdateReds();
                }
            }
        }
    }
}
