/*
 * Static registry for views. configs maps a view name to an asset path, controllers holds every
 * ViewController that has run Awake, and preloadConfigs lists paths flagged at registration.
 * LoadView and LoadViewAsync first reuse a parentless controller of that name. Otherwise they load
 * the prefab through libx.Assets and instantiate it under one shared, inactive holder, where it
 * waits until a ViewController adopts it. PreloadAssets walks both preload lists, yielding between
 * paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ViewManager {

	/// <summary>
	/// 配置表
	/// </summary>
	private static Dictionary<string, string> configs = new Dictionary<string, string>();

	private static List<ViewController> controllers = new List<ViewController>();

	private static List<string> preloadConfigs = new List<string>();

	/// <summary>
	/// 注册viewconfig
	/// </summary>
	/// <param name="needPreload">加载时预加载 view默认false</param>
	public static void Regist(string viewName, string path, bool needPreload = false) {
		string tmp;
		if(configs.TryGetValue(viewName, out tmp)) {
			Debug.LogWarning(string.Format("{0} view config exist -> {1}!", viewName, tmp));
		}
		// A duplicate name is warned about, then Dictionary.Add throws ArgumentException, so the
		// first path stays registered.
		configs.Add(viewName, path);
		if (needPreload) {
			preloadConfigs.Add(path);
		}
	}

	/// <summary>
	/// 按照名字进行view资源预加载
	/// </summary>
	public static void PreloadByName(string name) {
		string temp;
		// Unknown names are ignored without a log.
		if (configs.TryGetValue(name, out temp)) {
			PreloadByPath(temp);
		}
	}

	public static void PreloadByPath(string path) {
		var req = libx.Assets.LoadAssetAsync(path, typeof(GameObject));
		if (req.refCount > 1) {
			libx.Assets.UnloadAsset(req);
		}
	}


	public static IEnumerator PreloadAssets() {
		// 预创建view资源
		string[] preloadResList = new string[] {
			"Assets/SGResources/MapGraphics/Prefab/UI_VisualReset.prefab",
			"Assets/SGResources/MapGraphics/TileMaps/Prefabs/selected.prefab",
			"Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedRed.prefab",
			"Assets/SGResources/MapGraphics/TileMaps/Prefabs/selectedBlue.prefab"
		};

		foreach (var res in preloadResList) {
			PreloadByPath(res);
			// 每隔0.5秒创建下一个，避免卡顿
			yield return Awaiters.Seconds(0.5f);
		}

		foreach (var res in preloadConfigs) {
			PreloadByPath(res);
			yield return Awaiters.Seconds(0.5f);
		}
	}

	#region load view 

	/// <summary>
	/// 获取非子的view
	/// </summary>
	public static ViewController GetView(string viewName) {
		return controllers.Find((ctrl) => {
			// Only parentless controllers qualify, so a view that is currently a child is never
			// reused and LoadView creates another instance of it.
			return ctrl.Parent == null && ctrl.CtrlName == viewName;
		});
	}

	public static bool AddController(ViewController ctrl) {
		bool res = false;
		if(ctrl && !controllers.Contains(ctrl)) {
			controllers.Add(ctrl);
			res = true;
		}
		return res;
	}

	public static void RemoveController(ViewController ctrl) {
		if(ctrl) {
			controllers.Remove(ctrl);
		}
	}

	/// <summary>
	/// 临时创建view的parent
	/// </summary>
	private static RectTransform _create_parent = null;
	private static RectTransform CreateParent() {
		if(_create_parent == null) {
			// The holder is created once, kept inactive and kept across scene loads by
			// DontDestroyOnLoad.
			GameObject tmpparent = new GameObject("View Controller Tmp", typeof(RectTransform));
			_create_parent = tmpparent.GetComponent<RectTransform>();
			_create_parent.SetWidth(Screen.width);
			_create_parent.SetHeight(Screen.height);
			_create_parent.gameObject.SetActive(false);
			GameObject.DontDestroyOnLoad(tmpparent);
		}
		return _create_parent;
	}

	public static ViewController LoadView(string viewName) {
		ViewController ctrl = GetView(viewName);
		if (ctrl == null) {
			libx.AssetRequest req = null;
			string path;
			if (configs.TryGetValue(viewName, out path)) {
				req = libx.Assets.LoadAsset(path, typeof(GameObject));
				if (req != null && req.asset != null) {
					// Because the holder is inactive, the instance's Awake, and so its
					// AddController registration, waits until AddChildren reparents and activates
					// it. Setting CtrlName first keeps Awake from renaming the instance.
					GameObject controllerObj = GameObject.Instantiate(req.asset, CreateParent()) as GameObject;
					ctrl = controllerObj.GetComponent<ViewController>();
					if (ctrl == null) {
						// Prefabs without a ViewController still load, because one is added here.
						ctrl = controllerObj.AddComponent<ViewController>();
					}
					ctrl.CtrlName = viewName;
					if (req.refCount > 1) {
						libx.Assets.UnloadAsset(req);
					}
				} else {
					Debug.LogError(string.Format("[View Manager] load view failed: {0}", req == null ? "asset is nil!" : req.error));
				}
			} else {
				Debug.LogErrorFormat("[View Manager] load view failed {0} config not exist!", viewName);
			}
		}
		return ctrl;
	}

	/// <summary>
	/// 实例化gameobject自身ctrl无效
	/// </summary>
	public static GameObject LoadChildNode(string viewName) {
		libx.AssetRequest req = null;
		string path;
		if (configs.TryGetValue(viewName, out path)) {
			req = libx.Assets.LoadAsset(path, typeof(GameObject));
			if (req != null && req.asset != null) {
				if (req.refCount > 1) {
					libx.Assets.UnloadAsset(req);
				}
				// Returns the prefab asset itself, not an instance, so callers must instantiate
				// it.
				return req.asset as GameObject;
			}
			Debug.LogError(string.Format("[View Manager] load view failed: {0}", req == null ? "asset is nil!" : req.error));
		} else {
			Debug.LogErrorFormat("[View Manager] load view failed {0} config not exist!", viewName);
		}
		return null;
	}

	public static async System.Threading.Tasks.Task<ViewController> LoadViewAsync(string viewName) {
		ViewController ctrl = GetView(viewName);
		if (ctrl == null) {
			libx.AssetRequest req = null;
			string path;
			if (configs.TryGetValue(viewName, out path)) {
				req = libx.Assets.LoadAssetAsync(path, typeof(GameObject));
				await req;
				// Unlike LoadView, a non-null error also counts as failure here, even when an
				// asset arrived.
				if (req.asset != null && req.error == null) {
					GameObject controllerObj = GameObject.Instantiate(req.asset, CreateParent()) as GameObject;
					ViewController temp = controllerObj.GetComponent<ViewController>();
					if (temp == null) {
						temp = controllerObj.AddComponent<ViewController>();
					}
					ctrl = temp;
					ctrl.CtrlName = viewName;
					if (req.refCount > 1) {
						libx.Assets.UnloadAsset(req);
					}
				} else {
					Debug.LogErrorFormat("[View Manager] load view failed:{0}", req == null ? "asset is nil!" : req.error);
				}
			} else {
				Debug.LogError(string.Format("[View Manager] load view failed {0} config not exist!", viewName));
			}
		}
		return ctrl;
	}

	public static void Clear() {
		// Empties only the controller list. Reset below also clears configs, but preloadConfigs is
		// kept.
		controllers.Clear();
	}

	public static void Reset() {
		ViewManager.Clear();
		configs.Clear();
	}

	#endregion

	#region tools

	public static ViewController FindView(string name) {
		foreach(ViewController ctr in controllers) {
			// Matches CtrlName (the registered view name; a loaded view's GameObject is "X(Clone)"),
			// and only parented or root controllers.
			if(ctr.CtrlName == name) {
				// A parentless non-root controller is skipped, such as a freshly loaded view still
				// under the holder.
				if(ctr.Parent != null || ctr.isRoot()) {
					return ctr;
				}
			}
		}
		return null;
	}

	#endregion
}
