/*
 * Binds a UI badge to a dotted path in RedPointTree. OnEnable subscribes OnRedPointNotify to that
 * node and OnDisable unsubscribes. Each notification shows uiRoot only while the count is above
 * zero and writes the count to whichever text fields are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedPointBehaviour : MonoBehaviour
{
    [SerializeField] private GameObject uiRoot;
    [SerializeField] private Text _text;
    [SerializeField] private TMPro.TMP_Text _tmp_text;
    [SerializeField] private string _treeNode = "";
    [SerializeField] private int _maxNum = -1;
    protected RedPointNode curNode;
    
    public int MaxNum
    {
        get
        {
            return _maxNum;
        }
        set
        {
            // Changing the cap redraws at once from the bound node's total.
            _maxNum = value;
            if (curNode != null)
                OnRedPointNotify(curNode.GetNum());
        }
    }

    public int RedPointCount
    {
        get
        {
            if (curNode != null)
                return curNode.GetNum();
            return 0;
        }
    }

    /// <summary>
    /// RedPointRef is the part of the total pushed up from descendants; RedPointNum is the node's
    /// own count.
    /// </summary>
    public int RedPointRef
    {
        get
        {
            if (curNode != null)
                return curNode.refnum;
            return 0;
        }
    }

    public int RedPointNum
    {
        get
        {
            if (curNode != null)
                return curNode.num;
            return 0;
        }
    }

    public string treeNode
    {
        // Regist runs even for an unchanged path, which refreshes the display; while inactive only
        // the path is stored and OnEnable subscribes later.
        set
        {
            if (_treeNode != value)
            {
                _treeNode = value;
                ResetPoint();
            }
            Regist();
        }
        get { return _treeNode; }
    }

    private void OnEnable()
    {
        Regist();
    }

    private void OnDisable()
    {
        ResetPoint();
    }

    public void ResetPoint()
    {
        if (curNode != null)
            curNode.RemoveReciver(OnRedPointNotify);
        curNode = null;
    }

    protected void Regist()
    {
        if (this.isActiveAndEnabled)
        {
            if(!string.IsNullOrEmpty(_treeNode))
            {
                // Setting the same path again drops the old subscription first, so the node keeps
                // one receiver for this badge.
                ResetPoint();
                curNode = RedPointTree.Regist(treeNode, OnRedPointNotify);
                OnRedPointNotify(curNode != null ? curNode.GetNum() : 0);
            }
            else
            {
                OnRedPointNotify(0);
            }
        }
    }

    public void OnRedPointNotify(int num)
    {
        // A disabled system makes every badge read 0. A positive _maxNum caps the number: with 99
        // and a count of 150 the text shows 99. Without uiRoot nothing is updated.
        int cot = RedPointTree.SystemEnabled ? num : 0;
        if (uiRoot)
        {
            cot = _maxNum > 0 ? Math.Min(cot, _maxNum) : cot;
            uiRoot.SetActive(cot > 0);
            if(_text)
                _text.text = cot.ToString();
            if (_tmp_text)
                _tmp_text.text = cot.ToString();
        }
    }

    public void UpdateReds()
    {
        OnRedPointNotify(curNode != null ? curNode.GetNum() : 0);
    }

    /// <summary>
    /// Collects the leaf nodes under the bound node, or the node itself when it has no children;
    /// empty when unbound.
    /// </summary>
    public List<RedPointNode> RefPoints()
    {
        var item = new List<RedPointNode>();
        curNode?.PairsChild(item);
        return item;
    }
}
