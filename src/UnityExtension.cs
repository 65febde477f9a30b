/*
 * Extension and static helpers used by gameplay and UI code to work with Unity objects. Most
 * methods read a struct property from a Transform, RectTransform or Renderer, change one field,
 * and assign it back, because these properties return copies. Lookups by child path or by
 * LuaBehaviour name return null, or default(T) for the generic lookups, when the object or child
 * is missing, so callers can chain them without exceptions. The network and location helpers start
 * async void work and report through a callback. The caller gets at most a request handle or a
 * bool saying the work started.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using XLua;

public static class UnityExtension
{
    /// <summary>
    /// Uses UnityEngine.Object's overloaded ==, so this also returns true for a destroyed object
    /// whose C# reference still exists.
    /// </summary>
    public static bool IsNull(UnityEngine.Object obj)
    {
        return obj == null;
    }

    /// <summary>
    /// Reads rect, which is the laid-out size. This can differ from sizeDelta when the anchors are
    /// stretched.
    /// </summary>
    public static Vector2 GetSize(this RectTransform rt)
    {
        Vector2 v = Vector2.zero;
        v.x = rt.rect.width;
        v.y = rt.rect.height;
        return v;
    }

    /// <summary>
    /// Right and Top are stored as negated offsetMax values, so a positive v insets from the edge.
    /// For example, SetRight(10) gives offsetMax.x = -10.
    /// </summary>
    public static void SetRight(this RectTransform rt, float v)
    {
        var off = rt.offsetMax;
        off.x = v * -1f;
        rt.offsetMax = off;
    }

    public static void SetTop(this RectTransform rt, float v)
    {
        var off = rt.offsetMax;
        off.y = v * -1f;
        rt.offsetMax = off;
    }

    /// <summary>
    /// Left and Bottom map to offsetMin directly, with no sign change.
    /// </summary>
    public static void SetLeft(this RectTransform rt, float v)
    {
        var off = rt.offsetMin;
        off.x = v;
        rt.offsetMin = off;
    }

    public static void SetBottom(this RectTransform rt, float v)
    {
        var off = rt.offsetMin;
        off.y = v;
        rt.offsetMin = off;
    }

    /// <summary>
    /// sizeDelta equals the width only when both horizontal anchors coincide. With stretched
    /// anchors, v is added to the anchor span instead.
    /// </summary>
    public static void SetWidth(this RectTransform rt, float v)
    {
        var size = rt.sizeDelta;
        size.x = v;
        rt.sizeDelta = size;
    }

    public static void SetHeight(this RectTransform rt, float v)
    {
        var size = rt.sizeDelta;
        size.y = v;
        rt.sizeDelta = size;
    }

    public static void SetAnchoredPositionX(this RectTransform rt, float x)
    {
        Vector2 v = rt.anchoredPosition;
        v.x = x;
        rt.anchoredPosition = v;
    }

    public static void SetAnchoredPositionY(this RectTransform rt, float y)
    {
        Vector2 v = rt.anchoredPosition;
        v.y = y;
        rt.anchoredPosition = v;
    }

    public static void SetPositionX(this Transform tf, float x)
    {
        Vector3 v = tf.position;
        v.x = x;
        tf.position = v;
    }

    public static void SetPositionY(this Transform tf, float y)
    {
        Vector3 v = tf.position;
        v.y = y;
        tf.position = v;
    }

    public static void SetPositionZ(this Transform tf, float z)
    {
        Vector3 v = tf.position;
        v.z = z;
        tf.position = v;
    }

    public static void SetLocalPositionX(this Transform tf, float x)
    {
        Vector3 v = tf.localPosition;
        v.x = x;
        tf.localPosition = v;
    }

    public static void SetLocalPositionY(this Transform tf, float y)
    {
        Vector3 v = tf.localPosition;
        v.y = y;
        tf.localPosition = v;
    }

    public static void SetLocalPositionZ(this Transform tf, float z)
    {
        Vector3 v = tf.localPosition;
        v.z = z;
        tf.localPosition = v;
    }

    public static void SetLocalScaleX(this Transform tf, float x)
    {
        Vector3 v = tf.localScale;
        v.x = x;
        tf.localScale = v;
    }

    public static void SetLocalScaleY(this Transform tf, float y)
    {
        Vector3 v = tf.localScale;
        v.y = y;
        tf.localScale = v;
    }

    public static void SetLocalScaleZ(this Transform tf, float z)
    {
        Vector3 v = tf.localScale;
        v.z = z;
        tf.localScale = v;
    }

    /// <summary>
    /// All three axes are overwritten, so starting from Vector3.one only provides a value to
    /// modify.
    /// </summary>
    public static void SetLocalScaleAll(this Transform tf, float scale)
    {
        Vector3 v = Vector3.one;
        v.x = scale;
        v.y = scale;
        v.z = scale;
        tf.localScale = v;
    }

    /// <summary>
    /// Each rotation setter works on Euler angles read back from the quaternion, and these are
    /// normalized to 0–360. The untouched axes may come back as a different but equivalent triple
    /// before the chosen axis is replaced.
    /// </summary>
    public static void SetLocalRotationX(this Transform tf, float x)
    {
        Vector3 v = tf.localRotation.eulerAngles;
        v.x = x;
        tf.localRotation = Quaternion.Euler(v);
    }

    public static void SetLocalRotationY(this Transform tf, float y)
    {
        Vector3 v = tf.localRotation.eulerAngles;
        v.y = y;
        tf.localRotation = Quaternion.Euler(v);
    }

    public static void SetLocalRotationZ(this Transform tf, float z)
    {
        Vector3 v = tf.localRotation.eulerAngles;
        v.z = z;
        tf.localRotation = Quaternion.Euler(v);
    }

    public static void SetRotationX(this Transform tf, float x)
    {
        Vector3 v = tf.rotation.eulerAngles;
        v.x = x;
        tf.rotation = Quaternion.Euler(v);
    }

    public static void SetRotationY(this Transform tf, float y)
    {
        Vector3 v = tf.rotation.eulerAngles;
        v.y = y;
        tf.rotation = Quaternion.Euler(v);
    }

    public static void SetRotationZ(this Transform tf, float z)
    {
        Vector3 v = tf.rotation.eulerAngles;
        v.z = z;
        tf.rotation = Quaternion.Euler(v);
    }

    /// <summary>
    /// Assigns the shared material, which every renderer using that asset also sees. Returns false
    /// when either argument is null or there is no Renderer.
    /// </summary>
    public static bool SetShareMaterial(this GameObject go, Material material)
    {
        if (go == null || material == null) return false;
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.sharedMaterial = material;
            return true; 
        }
        return false;
    }

    /// <summary>
    /// Renderer.material gives this renderer its own material. Other renderers that share the asset
    /// are unaffected.
    /// </summary>
    public static bool SetIndetMaterial(this GameObject go, Material material)
    {
        if (go == null || material == null) return false;
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.material = material;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Grows the slot array when idx is past the end. For example, with 2 shared materials and idx
    /// 3, a 4-slot array is built: slots 0 and 1 are copied, slot 2 stays null, and slot 3 gets the
    /// new material.
    /// </summary>
    public static bool SetShareMaterialIdx(this GameObject go, Material material, int idx)
    {
        if (go == null || material == null) return false;
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            int sz = renderer.sharedMaterials.Length <= idx ? idx + 1 : renderer.sharedMaterials.Length;
            Material[] materials = new Material[sz];
            for (int i = 0; i < renderer.sharedMaterials.Length; ++i)
            {
                materials[i] = renderer.sharedMaterials[i];
            }
            materials[idx] = material;
            renderer.sharedMaterials = materials;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds the array from sharedMaterials exactly like the shared variant, but assigns it to
    /// materials, so only this renderer is changed.
    /// </summary>
    public static bool SetIndetMaterialIdx(this GameObject go, Material material, int idx)
    {
        if (go == null || material == null) return false;
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null)
        {
            int sz = renderer.sharedMaterials.Length <= idx ? idx + 1 : renderer.sharedMaterials.Length;
            Material[] materials = new Material[sz];
            for (int i = 0; i < renderer.sharedMaterials.Length; ++i)
            {
                materials[i] = renderer.sharedMaterials[i];
            }
            materials[idx] = material;
            renderer.materials = materials;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reading Renderer.material makes this renderer use its own material. Callers that only read
    /// should prefer GetShareMaterial.
    /// </summary>
    public static Material GetMaterial(this GameObject go)
    {
        
        Renderer renderer = go.GetComponent<Renderer>();

        if (renderer != null ) return renderer.material;
        return null;
    }

    public static Material GetShareMaterial(this GameObject go)
    {
        
        Renderer renderer = go.GetComponent<Renderer>();

        if (renderer != null) return renderer.sharedMaterial;
        return null;
    }

    /// <summary>
    /// An idx outside 0..Length-1 returns null rather than throwing.
    /// </summary>
    public static Material GetMaterialAt(this GameObject go, int idx)
    {
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null && idx < renderer.materials.Length && idx >= 0) return renderer.materials[idx];
        return null;
    }

    public static Material GetShareMaterialAt(this GameObject go, int idx)
    {
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null && idx < renderer.sharedMaterials.Length && idx >= 0) return renderer.sharedMaterials[idx];
        return null;
    }

    /// <summary>
    /// Linear search over the controller's clips by name. When several clips share a name, the
    /// first match is returned.
    /// </summary>
    public static AnimationClip GetAnimeClip(this Animator animator, string clipName)
    {
        var rtc = animator.runtimeAnimatorController;
        foreach (var item in animator.runtimeAnimatorController.animationClips)
        {
            if (item.name == clipName) return item;
        }
        return null;
    }

    public static bool CleanEvents(this AnimationClip clip)
    {
        if (clip != null)
        {
            clip.events = null;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Prefers the Canvas on the CanvasRootController's object, then one on its parents. When there
    /// is no controller, it falls back to whichever Canvas FindObjectOfType returns first.
    /// FindObjectOfType only sees active objects, so any of these can yield null.
    /// </summary>
    public static Canvas GetRootCanvas()
    {
        var canvasRootController = GameObject.FindObjectOfType<CanvasRootController>();
        Canvas canvasRoot = null;
        if (canvasRootController == null)
        {
            canvasRoot = GameObject.FindObjectOfType<Canvas>();
        }
        else
        {
            canvasRoot = canvasRootController.GetComponent<Canvas>();
            if (canvasRoot == null)
            {
                canvasRoot = canvasRootController.GetComponentInParent<Canvas>();
            }
        }
        return canvasRoot;
    }

    /// <summary>
    /// child is a Transform.Find path, so "a/b" reaches a grandchild. A null go or a missing child
    /// both return null.
    /// </summary>
    public static GameObject GetChildren(GameObject go, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        if (tf != null)
        {
            return tf.gameObject;
        }

        return null;
    }

    public static GameObject GetChildren(Component go, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        if (tf != null)
        {
            return tf.gameObject;
        }

        return null;
    }

    public static Component GetComponent(Component go, Type type, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        if (tf != null)
        {
            return tf.GetComponent(type);
        }
        return null;
    }

    public static Component GetComponent(GameObject go, Type type, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        if (tf != null)
        {
            return tf.GetComponent(type);
        }
        return null;
    }

    /// <summary>
    /// Returns default(T), which is null for component types, when go or the child is missing.
    /// </summary>
    public static T GetComponentBy<T>(GameObject go, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        if (tf != null)
        {
            return tf.GetComponent<T>();
        }
        return default(T);
    }

    public static T GetComponentBy<T>(this Component go, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        if (tf != null)
        {
            return tf.GetComponent<T>();
        }
        return default(T);
    }

    /// <summary>
    /// Resolves the child Transform, then passes it to the Component overload of GetLuaComponent. A
    /// missing child becomes a null argument, and that call returns null.
    /// </summary>
    public static LuaBehaviour GetLuaChildren(this GameObject go, string name, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        return GetLuaComponent(tf, name);
    }

    public static LuaBehaviour GetLuaChildren(this Component go, string name, string child)
    {
        var tf = go != null ? go.transform.Find(child) : null;
        return GetLuaComponent(tf, name);
    }

    /// <summary>
    /// Several LuaBehaviours can sit on one object, so the match is by BehaviourName. The first one
    /// found wins.
    /// </summary>
    public static LuaBehaviour GetLuaComponent(GameObject go, string name)
    {
        if (go != null)
        {
            var components = go.GetComponents<LuaBehaviour>();
            foreach (var behaviour in components)
            {
                if (behaviour.BehaviourName == name)
                {
                    return behaviour;
                }
            }
        }

        return null;
    }

    public static LuaBehaviour GetLuaComponent(Component go, string name)
    {
        if (go != null)
        {
            var components = go.GetComponents<LuaBehaviour>();
            foreach (var behaviour in components)
            {
                if (behaviour.BehaviourName == name)
                {
                    return behaviour;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Takes the first LuaBehaviour on the object without checking its name. The implicit bool
    /// check also rejects a destroyed component.
    /// </summary>
    public static LuaTable GetLuaBehaviour(GameObject go)
    {
        var luaBehaviour = go.GetComponent<LuaBehaviour>();

        if (luaBehaviour)
        {
            return luaBehaviour.Lua();
        }

        return null;
    }

    public static LuaTable GetLuaBehaviour(Component go)
    {
        // When go is itself a LuaBehaviour it is used directly. With several behaviours on one
        // object, this returns that exact one rather than whichever GetComponent finds first.
        var luaBehaviour = go is LuaBehaviour ? go as LuaBehaviour : go.GetComponent<LuaBehaviour>();

        if (luaBehaviour)
        {
            return luaBehaviour.Lua();
        }

        return null;
    }

    public delegate void HandleObject(GameObject gameObject);

    /// <summary>
    /// Two preset handlers so RemoveAllChildren can pick hide or destroy once instead of branching
    /// on every child.
    /// </summary>
    private static HandleObject
        HideObjectHandle = delegate (GameObject gobject){ gobject.SetActive(false);};
    
    /// <summary>
    /// GameObject.Destroy is deferred until the end of the frame. Destroying children while
    /// enumerating go.transform therefore does not shift the enumeration.
    /// </summary>
    private static HandleObject
        DestoryObjectHandle = delegate (GameObject gobject){ GameObject.Destroy(gobject);};
    
    public static bool RemoveAllChildren(this GameObject go, bool bHide = false)
    {
        if (go != null)
        {
            var func = bHide ? HideObjectHandle : DestoryObjectHandle;
            foreach (Transform children in go.transform)
            {
                if (children != null && children.gameObject != null)
                {
                    func(children.gameObject);
                }
            }
            func = null;
        }
        return false;
    }

    public static bool RemoveAllChildren(this Transform transform, bool bHide = false)
    {
        return transform != null && RemoveAllChildren(transform.gameObject, bHide);
    }

    /// <summary>
    /// ActiveToggles already yields only toggles that are on, so this returns the first of them, or
    /// null when none is on.
    /// </summary>
    public static Toggle GetCurToggle(this ToggleGroup self)
    {
        foreach (var toggle in self.ActiveToggles())
        {
            if (toggle.isOn)
            {
                return toggle;
            }
        }

        return null;
    }

    /// <summary>
    /// width and height only size the initial texture. LoadImage resizes it to the image's own
    /// dimensions. Returns null when the file is missing or decoding fails.
    /// </summary>
    public static Texture2D LoadTexture(string file_path, int width, int height)
    {
        if (File.Exists(file_path))
        {
            Texture2D tex = new Texture2D(width, height);
            byte[] body = File.ReadAllBytes(file_path);
            if (tex.LoadImage(body))
            {
                return tex;
            }
        }

        return null;
    }

    /// <summary>
    /// Parses hex as RGB or RGBA. For "#FF8000", the string becomes "FF8000" with offset 16, giving
    /// r=FF, g=80, b=00; offset then drops to -8, so alpha defaults to FF. An 8-digit "FF000080"
    /// starts at offset 24 and ends at 0, so a=80. Any length other than 8 uses the 6-digit layout.
    /// Unparseable input returns black.
    /// </summary>
    public static Color ColorFromHex(string hex)
    {
        hex = hex.Replace("#", "");

        int val;
        if (int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val))
        {
            int offset = hex.Length == 8 ? 24 : 16;
            byte r = (byte) ((val >> offset) & 0xFF); offset -= 8;
            byte g = (byte) ((val >> offset) & 0xFF); offset -= 8;
            byte b = (byte) ((val >> offset) & 0xFF); offset -= 8;
            byte a = (offset >= 0) ? (byte) (val & 0xFF) : (byte)0xFF;
            return new Color32(r, g, b, a);
        }

        return Color.black;
    }

    /// <summary>
    /// When the count is unchanged, only the visible items are refreshed, keeping the scroll
    /// position. Otherwise the list is rebuilt with the new count, and resetPos decides whether to
    /// scroll back.
    /// </summary>
    public static void SetItemCount(this SuperScrollView.LoopListView2 list, int cot, bool resetPos = true)
    {
        if (cot == list.ItemTotalCount)
        {
            list.RefreshAllShownItem();
        }
        else
        {
            list.SetListItemCount(cot, resetPos);
        }
    }

    public static void SetItemCount(this SuperScrollView.LoopGridView list, int cot, bool resetPos = true)
    {
        if (cot == list.ItemTotalCount)
        {
            list.RefreshAllShownItem();
        }
        else
        {
            list.SetListItemCount(cot, resetPos);
        }
    }

    /// <summary>
    /// Projects all eight corners of the world bounds to screen space and grows a Bounds around
    /// them. Only x and y of the result are used, and z is screen depth. The Rect's position is the
    /// projected box's center, not its corner, and only the size is multiplied by the CanvasAdaptor
    /// rates.
    /// </summary>
    public static Rect GetScreenRect(this Collider collider, Camera camera)
    {
        var center = collider.bounds.center;
        var extents = collider.bounds.extents;
        var boundsCorners = new Bounds(camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y - extents.y, center.z - extents.z)), Vector3.zero);

        boundsCorners.Encapsulate(camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y - extents.y, center.z - extents.z)));
        boundsCorners.Encapsulate(camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y - extents.y, center.z + extents.z)));
        boundsCorners.Encapsulate(camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y - extents.y, center.z + extents.z)));
        boundsCorners.Encapsulate(camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y + extents.y, center.z - extents.z)));
        boundsCorners.Encapsulate(camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y + extents.y, center.z - extents.z)));
        boundsCorners.Encapsulate(camera.WorldToScreenPoint(new Vector3(center.x - extents.x, center.y + extents.y, center.z + extents.z)));
        boundsCorners.Encapsulate(camera.WorldToScreenPoint(new Vector3(center.x + extents.x, center.y + extents.y, center.z + extents.z)));

        var w = boundsCorners.size.x * CanvasAdaptor.WidthRate;
        var h = boundsCorners.size.y * CanvasAdaptor.HeightRate;
        var rect = new Rect(boundsCorners.center, new Vector2(w, h));

        return rect;
    }

    /// <summary>
    /// async void, so the caller cannot await it and only learns the outcome through complete.
    /// WaitForUpdate resumes on a frame update before the callback runs. The using block disposes
    /// the request once complete returns, so the callback must read everything it needs
    /// synchronously.
    /// </summary>
    public static async void Get(string url, Action<UnityWebRequest> complete, int timeout)
    {
        using (UnityWebRequest request = UnityWebRequest.Get(url))
        {
            request.timeout = timeout;
            await request.SendWebRequest();
            await new WaitForUpdate(); 
            try
            {
                // Exceptions thrown by the callback are swallowed, so a failing handler does not
                // escape this async void method.
                complete?.Invoke(request);
            }
            catch
            {
            }
        }
    }

    public static async void Post(string url,string data, Action<UnityWebRequest> complete, int timeout)
    {
        using (UnityWebRequest request = UnityWebRequest.Post(url, data))
        {
            request.timeout = timeout;
            await request.SendWebRequest();
            await new WaitForUpdate();
            try
            {
                complete?.Invoke(request);
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Sends the whole file as a PUT body and returns the request at once, so the caller can watch
    /// progress. Returns null when the file is missing or url is empty.
    /// </summary>
    public static UnityWebRequest UpLoad(string url, string file_path, Action<UnityWebRequest> complete)
    {
        if (File.Exists(file_path) && !string.IsNullOrEmpty(url))
        {
            UnityWebRequest request = UnityWebRequest.Put(url, File.ReadAllBytes(file_path));
            _upload(request, complete);

            return request;
        }

        return null;
    }


    /// <summary>
    /// Builds a multipart form with a "Name" text field and the file bytes under the "post" field.
    /// </summary>
    public static UnityWebRequest UpLoadPost(string url, string file_path,string img_name, Action<UnityWebRequest> complete)
    {
        if (File.Exists(file_path) && !string.IsNullOrEmpty(url))
        {
            WWWForm form = new WWWForm();
            form.AddField("Name", img_name); 
            form.AddBinaryData("post", File.ReadAllBytes(file_path));
            UnityWebRequest request = UnityWebRequest.Post(url, form);
            _upload(request, complete);

            return request;
        }

        return null;
    }

    /// <summary>
    /// Unlike Get and Post, the request is not disposed here and the callback is not wrapped in
    /// try/catch.
    /// </summary>
    public static async void _upload(UnityWebRequest request,Action<UnityWebRequest> complete)
    {
        await request.SendWebRequest();

        await new WaitForUpdate();

        complete?.Invoke(request);
    }

    /// <summary>
    /// Accepts only absolute http, https and ftp URLs. The catch makes any unexpected exception
    /// yield false.
    /// </summary>
    public static bool IsValidUrl(string urlString)
    {
        bool bValid = false;
        try
        {
            if (Uri.TryCreate(urlString, UriKind.Absolute, out Uri tmpUri))
            {
                bValid = tmpUri.Scheme == Uri.UriSchemeHttp 
                         || tmpUri.Scheme == Uri.UriSchemeHttps
                         || tmpUri.Scheme == Uri.UriSchemeFtp;
            }
        }
        catch
        {
        }

        return bValid;
    }

    /// <summary>
    /// The return value only says whether location is enabled by the user and polling has started.
    /// The position arrives later through action.
    /// </summary>
    public static bool GetLocation(Action<LocationServiceStatus, LocationInfo> action, float metter,int times = 10)
    {
        if (Input.location.isEnabledByUser)
        {
            _getLocation(action, metter, times);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Polls once per second while the service is initializing, up to times polls; the default of
    /// 10 gives about ten seconds. The callback then receives whatever status was reached, which
    /// may still be Initializing or Failed, so lastData is only meaningful when the status is
    /// Running.
    /// </summary>
    static async void _getLocation(Action<LocationServiceStatus, LocationInfo> action, float metter, int times)
    {
        Input.location.Start(metter);

        while (times > 0 && Input.location.status == LocationServiceStatus.Initializing)
        {
            await new WaitForSeconds(1);

            --times;
        }
        try
        {
            action?.Invoke(Input.location.status, Input.location.lastData);
        }
        finally
        {
            // Stops the service even if the callback throws, so each request starts and stops
            // location updates once.
            Input.location.Stop();
        }
    }
    /// <summary>
    /// isFunc selects between calling a parameterless static Java method and reading a static field
    /// with that name.
    /// </summary>
    public static AndroidJavaObject GetStatic(AndroidJavaClass javaClass, string objectName, bool isFunc = false)
    {
        if (isFunc)
        {
            return javaClass.CallStatic<AndroidJavaObject>(objectName);
        }
        else
        {
            return javaClass.GetStatic<AndroidJavaObject>(objectName);
        }
    }

    /// <summary>
    /// url is passed as the process's command-line arguments. WaitForExit blocks the calling thread
    /// until the program ends, so calling this from the main thread freezes frames meanwhile.
    /// </summary>
    public static void OpenExe(string url, string path, Action<int> CallBack)
    {
        try
        {
            var process = new System.Diagnostics.Process
            {
                StartInfo =
                {
                    FileName = path,
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    WorkingDirectory = Environment.CurrentDirectory,
                    Arguments = url,
                },
                EnableRaisingEvents = true   
            };

            process.Start();

            process.WaitForExit();

            Debug.Log("exe已经运行关闭了");

            int code = process.ExitCode;
            Debug.Log(code);

            // Reached only after a normal start and exit. If starting the process throws, the
            // exception is logged and CallBack is never invoked.
            CallBack?.Invoke(code);
        }
        catch (Exception e)
        {
            Debug.Log(e);
        }
    }
}
