/*
 * Keeps a tree of UI view controllers that register with ViewManager in Awake and unregister on
 * destroy. The logical tree lives in _parent and childrens, but every child's transform is moved
 * directly under the root controller's transform. Present and Replace reuse a direct child of the
 * same name or load one through ViewManager, and the async forms are guarded by _isLoading.
 * Removing a child first removes its descendants, then hides or destroys it, and ViewActions is
 * told of each add and remove.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class ViewController : MonoBehaviour {
	[SerializeField]
	[Tooltip("控制器的名字 标注唯一，一般为prefab名字")]
	private string _ctrlName = "";

	private List<ViewController> childrens = new ();

	[SerializeField] private ViewController _parent;

	[SerializeField]
	[Tooltip("默认阻挡Parent显示")]
	public bool BlockParent = true;

	/// <summary>
	/// 子关系变化回调(父 变化的children 是否添加)
	/// </summary>
	public Action<ViewController, ViewController, bool> ViewActions;

	public virtual bool isRoot() {
		return false;
	}

	public string CtrlName {
		get {
			return _ctrlName;
		}

		set {
			_ctrlName = value;
		}
	}

	public ViewController Root {
		get  {
			// Walks up Parent until a controller overrides isRoot to return true or has no parent.
			if (isRoot() || Parent == null) {
				return this;
			} else {
				return Parent.Root;
			}
		}
	}

	public ViewController Parent {
		get {
			return _parent;
		}

		protected set
			=> _parent = value;
	}

	public int ChildCot {
		get {
			return childrens.Count;
		}
	}

	void Awake() {
		if (string.IsNullOrEmpty(_ctrlName)) {
			// A clone named "Menu(Clone) " becomes "Menu".
			_ctrlName = gameObject.name.Replace("(Clone)", "").Trim();
		}
		ViewManager.AddController(this);
	}

	void Start() {

	}

	void OnDestroy() {
		if(_parent != null) {
			// Passing false here detaches this controller's descendants and hides them rather than
			// destroying them.
			_parent.RemoveChildren(this, false);
		}
		ViewManager.RemoveController(this);
	}

	/// <summary>
	/// 设置父亲
	/// </summary>
	public void OverrideParent(ViewController parent) {
		// A null parent just detaches this controller, which also deactivates it.
		if(parent != Parent) {
			Parent?.RemoveChildren(this, false);
			if (parent) {
				parent.AddChildren(this);
			}
		}
	}

	private void AddChildren(ViewController sub) {
		sub.Parent = this;
		Transform parent = Root.transform;
		if (sub.transform.parent != parent) {
			// This flat layout makes every view in a tree a sibling under the root, so
			// SetAsLastSibling brings a re-presented child to the front.
			sub.transform.SetParent(parent, false);
		}
		sub.transform.SetAsLastSibling();
		if (!childrens.Contains(sub)) {
			childrens.Add(sub);
		}
		sub.gameObject.SetActive(true);
		ViewActions?.Invoke(this, sub, true);
	}

	public void RemoveChildrenBy(string name, bool bDestroy) {
		ViewController sub = GetSubView(name);
		if (sub) {
			RemoveChildren(sub, bDestroy);
		}
	}

	public void RemoveChildren(ViewController sub, bool bDestroy) {
		int index = childrens.IndexOf(sub);
		if (index >= 0) {
			RemoveChildAt(index, bDestroy);
		}
	}

	void RemoveChildAt(int index, bool bDestroy = false) {
		ViewController sub = childrens.Count > index ? childrens[index] : null;
		if (sub) {
			sub.Parent = null;
			childrens.RemoveAt(index);
			// Walks backwards because each call removes one entry from sub.childrens.
			// Grandchildren share the same bDestroy and fire sub's own ViewActions.
			for (var i = sub.childrens.Count - 1; i >= 0; i--) {
				sub.RemoveChildAt(i, bDestroy);
			}
			if (!bDestroy) {
				sub.gameObject.SetActive(false);
			} else {
				Destroy(sub.gameObject);
			}
			// Listeners run after the child is hidden or destroyed, and Destroy only takes effect
			// at the end of the frame.
			ViewActions?.Invoke(this, sub, false);
		}
	}

	/// <summary>
	/// 丢失引用，不需要关闭子
	/// </summary>
	void RemoveChildrenOnDestroy(ViewController sub) {
		int index = childrens.IndexOf(sub);
		if (index >= 0) {
			sub.Parent = null;
			childrens.RemoveAt(index);
		}
	}

	public ViewController GetSubView(string viewName) {
		return childrens.Find((_sub) => {
			return _sub.CtrlName == viewName;
		});
	}

	public bool GetSubViewVisible(string viewName) {
		ViewController tmp = GetSubView(viewName);
		return tmp != null && tmp.isActiveAndEnabled;
	}

	public int GetBlackParentCot() {
		int count = 0;
		foreach (var child in childrens) {
			if (child.BlockParent) {
				count++;
			}
		}
		return count;
	}

	public void RemoveAllChildren(bool bDestroy) {
		// Iterates over a copy because RemoveChildren shrinks childrens.
		foreach (var sub in new List<ViewController>(childrens)) {
			RemoveChildren(sub, bDestroy);
		}
	}

	#region navigator

	/// <summary>
	/// 显示子Controller
	/// </summary>
	/// <param name="data">临时数据</param>
	public ViewController Present(string viewName, object data) {
		ViewController sub = GetSubView(viewName);
		sub = sub == null ? ViewManager.LoadView(viewName) : sub;
		if(sub) {
			// tmpData is set before AddChildren, so ViewActions listeners already see it.
			sub.tmpData = data;
			AddChildren(sub);
		}
		return sub;
	}
	/// <summary>
	/// 替换Controller为另外一个
	/// </summary>
	public ViewController Replace(string viewName, object data, bool bDestroy) {
		// Without a parent nothing happens and null is returned. This controller is dismissed only
		// after the new one has been presented.
		ViewController sub = Parent?.Present(viewName, data);
		if(sub) {
			Dismiss(bDestroy);
		}
		return sub;
	}
	private bool _isLoading;
	public bool PresentAsync(string viewName, object data, Action<ViewController> onComplete = null) {
		if (!_isLoading) {
			_isLoading = true;
			_loadSubAsync(viewName, this, data, onComplete);
			// _loadSubAsync runs synchronously up to its first pending await. So when the view is
			// already a child, the flag is cleared before this line and the call returns false.
			return _isLoading;
		}
		return false;
	}

	public bool ReplaceAsync(string viewName, object data, bool bDestroy, Action<ViewController> onComplete = null) {
		ViewController parent = Parent;
		if (!_isLoading && parent != null) {
			// The flag is set from the parent's result so this controller also refuses further
			// async replaces until the parent's load completes, when the callback clears it.
			_isLoading = parent.PresentAsync(viewName, data, (sub) => {
				_isLoading = false;
				onComplete?.Invoke(sub);
				if (sub) {
					Dismiss(bDestroy);
				}
			});
			return _isLoading;
		}
		return false;
	}

	private static async void _loadSubAsync(string viewName, ViewController parent, object data, Action<ViewController> onComplete) {
		ViewController sub = parent.GetSubView(viewName);
		sub = sub == null ? await ViewManager.LoadViewAsync(viewName) : sub;
		if (sub) {
			sub.tmpData = data;
			parent.AddChildren(sub);
		}
		// The flag is cleared before onComplete so the callback can start another load. A failed
		// load still calls onComplete, with null.
		parent._isLoading = false;
		onComplete?.Invoke(sub);
		if (sub == null) {
			Debug.LogError("[View Controller] _load sub async failed:" + viewName);
		}
	}

	/// <summary>
	/// 关闭当前Controller，并选择隐藏或者销毁
	/// </summary>
	public virtual void Dismiss(bool bDestroy) {
		// Root controllers are never removed by Dismiss.
		if(!isRoot())
			Parent?.RemoveChildren(this, bDestroy);
	}

	/// <summary>
	/// 临时数据
	/// </summary>
	public object tmpData {
		get {
			return _data;
		}
		set {
			_data = value;
		}
	}
	private object _data;

	#endregion

	#region tools
	public static ViewController GetCtrl(GameObject obj) {
		return obj?.GetComponent<ViewController>();
	}

	public static ViewController GetCtrl(Component component) {
		if (component is ViewController)
			return component as ViewController;
		return GetCtrl(component ? component.gameObject : null);
	}

	public static ViewController GetCtrlBy(string name) {
		// FindObjectsOfType skips inactive objects, so hidden controllers are not found, and the
		// first match wins.
		ViewController[] viewCtrls = FindObjectsOfType<ViewController>();
		foreach (ViewController vc in viewCtrls) {
			if (vc.CtrlName == name) {
				return vc;
			}
		}
		return null;
	}
	#endregion
}
