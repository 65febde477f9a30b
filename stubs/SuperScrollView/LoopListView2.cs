// Stand-in for "UGUI Super ScrollView" (namespace SuperScrollView: LoopListView2, LoopGridView,
// LoopListViewItem2, LoopListViewInitParam) (the package is not on this machine; README, "Stand-ins"); its
// enums are the game's copy in src/SuperScrollView. No scrolling geometry: a list shows its first items
// (as many as fit its viewport by the prefabs' heights, at most the item count), built through the
// caller's delegate, and recycles an item's object by prefab name when it is no longer shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    /// <summary>
    /// None of these is read here: items are made and recycled only when the count is set or the
    /// list refreshed, not while the view scrolls as in the real package.
    /// </summary>
    public class LoopListViewInitParam
    {
        public float mDistanceForRecycle0 = 300;
        public float mDistanceForNew0 = 200;
        public float mDistanceForRecycle1 = 300;
        public float mDistanceForNew1 = 200;
    }

    [Serializable]
    public class ItemPrefabConfData
    {
        public GameObject mItemPrefab;
        public float mPadding;
        public int mInitCreateCount;
        public float mStartPosOffset;
    }

    public class LoopListViewItem2 : MonoBehaviour
    {
        public int ItemIndex { get; set; } = -1;
        public string ItemPrefabName { get; set; }
        public LoopListView2 ParentListView { get; set; }
        public bool IsInitHandlerCalled { get; set; }
        public float Padding { get; set; }
    }

    /// <summary>What a list and a grid share: the item pools by prefab name and the shown items.</summary>
    public abstract class LoopViewBase : MonoBehaviour
    {
        [SerializeField] protected List<ItemPrefabConfData> mItemPrefabDataList = new List<ItemPrefabConfData>();
        [SerializeField] protected ScrollRect mScrollRect;
        protected readonly Dictionary<string, Stack<LoopListViewItem2>> mPools = new Dictionary<string, Stack<LoopListViewItem2>>();
        protected readonly List<LoopListViewItem2> mShown = new List<LoopListViewItem2>();
        protected int mItemTotalCount;

        public int ItemTotalCount => mItemTotalCount;
        public ScrollRect ScrollRect => mScrollRect != null ? mScrollRect : (mScrollRect = GetComponent<ScrollRect>());
        public RectTransform ContainerTrans => ScrollRect != null && ScrollRect.content != null ? ScrollRect.content : transform as RectTransform;

        protected LoopListViewItem2 NewItem(string itemPrefabName)
        {
            if (mPools.TryGetValue(itemPrefabName, out var pool) && pool.Count > 0)
            {
                var reused = pool.Pop();
                reused.gameObject.SetActive(true);
                return reused;
            }
            var conf = mItemPrefabDataList.FirstOrDefault(c => c.mItemPrefab != null && c.mItemPrefab.name == itemPrefabName);
            if (conf == null) return null;
            var go = Instantiate(conf.mItemPrefab, ContainerTrans);
            go.SetActive(true);
            var item = go.GetComponent<LoopListViewItem2>() ?? go.AddComponent<LoopListViewItem2>();
            item.ItemPrefabName = itemPrefabName;
            item.Padding = conf.mPadding;
            return item;
        }

        protected void RecycleItem(LoopListViewItem2 item)
        {
            if (item == null) return;
            if (!mPools.TryGetValue(item.ItemPrefabName ?? "", out var pool)) mPools[item.ItemPrefabName ?? ""] = pool = new Stack<LoopListViewItem2>();
            item.gameObject.SetActive(false);
            pool.Push(item);
        }

        /// <summary>How many items are shown: as many as fit the viewport, at most the count.</summary>
        protected int VisibleCount(float itemSize)
        {
            var view = ScrollRect != null && ScrollRect.viewport != null ? ScrollRect.viewport : transform as RectTransform;
            float viewSize = view != null ? view.rect.height : 0f;
            int fit = itemSize > 0f ? Mathf.CeilToInt(viewSize / itemSize) + 1 : mItemTotalCount;
            return Mathf.Clamp(fit, 0, mItemTotalCount);
        }

        public abstract void RefreshAllShownItem();
    }

    public class LoopListView2 : LoopViewBase
    {
        Func<LoopListView2, int, LoopListViewItem2> mOnGetItemByIndex;
        public LoopListViewInitParam InitParam { get; private set; }
        public bool ListViewInited { get; private set; }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex, LoopListViewInitParam initParam = null)
        {
            InitParam = initParam ?? new LoopListViewInitParam();
            mOnGetItemByIndex = onGetItemByIndex;
            ListViewInited = true;
            SetListItemCount(itemTotalCount, true);
        }

        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            var item = NewItem(itemPrefabName);
            if (item != null) item.ParentListView = this;
            return item;
        }

        /// <summary>
        /// resetPos is ignored: with no scroll position the list always rebuilds from item 0,
        /// whereas the real package keeps the current position when it is false.
        /// </summary>
        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            mItemTotalCount = Math.Max(itemCount, 0);
            Rebuild();
        }

        public override void RefreshAllShownItem() => Rebuild();

        LoopListViewItem2 Build(int index)
        {
            var item = mOnGetItemByIndex?.Invoke(this, index);
            if (item != null) { item.ItemIndex = index; item.IsInitHandlerCalled = true; }
            return item;
        }

        void Rebuild()
        {
            foreach (var item in mShown) RecycleItem(item);
            mShown.Clear();
            if (mOnGetItemByIndex == null) return;
            // Every item is taken as tall as the tallest prefab, where the real list sizes each by
            // its own height; e.g. a 500-high viewport and 120-high prefabs give ceil(4.17)+1 = 6
            // items, fewer if the count is smaller.
            float size = mItemPrefabDataList.Select(c => c.mItemPrefab != null ? (c.mItemPrefab.transform as RectTransform)?.rect.height ?? 0f : 0f).DefaultIfEmpty(0f).Max();
            int n = VisibleCount(size);
            for (int i = 0; i < n; i++)
            {
                var item = Build(i);
                if (item != null) mShown.Add(item);
            }
        }
    }

    public class LoopGridView : LoopViewBase
    {
        /// <summary>
        /// No method here sets this delegate (the real grid takes it in InitGridView), so it stays
        /// null and RefreshAllShownItem shows nothing.
        /// </summary>
        Func<LoopGridView, int, int, int, LoopListViewItem2> mOnGetItemByRowColumn;
        [SerializeField] int mFixedRowOrColumnCount = 1;

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            mItemTotalCount = Math.Max(itemCount, 0);
            RefreshAllShownItem();
        }
        public override void RefreshAllShownItem()
        {
            foreach (var item in mShown) RecycleItem(item);
            mShown.Clear();
            if (mOnGetItemByRowColumn == null) return;
            int cols = Math.Max(mFixedRowOrColumnCount, 1);
            for (int i = 0; i < mItemTotalCount; i++)
            {
                var item = mOnGetItemByRowColumn(this, i, i / cols, i % cols);
                if (item != null) { item.ItemIndex = i; mShown.Add(item); }
            }
        }
    }
}
