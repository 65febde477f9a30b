/*
 * Drives UI components in a headless engine session. Each test first calls Start, which builds a
 * fresh data folder: it copies the shipped Resources, writes any given files and runs
 * BundleBuilder over the result. Objects come either from JSON prefab descriptions loaded through
 * Resources or from code. Input is simulated by sending pointer events through ExecuteEvents and
 * advancing time with Engine.Step, and the tests then check the resulting hierarchy, texts,
 * colours and callbacks. The shared "Engine" collection keeps these tests in sequence with the
 * network tests that use the same session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Threading;
using DG.Tweening;
using UnityEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class UiTests
{
    /// <summary>A fresh session whose data folder holds the given files (packed as the build packs Assets/)
    /// and the shipped Resources (GreyScale, MessageBox, language).</summary>
    static string Repo()
    {
        // The search climbs from the test binaries' folder until a folder holds Program.csproj. If
        // no such folder exists, GetDirectoryName eventually returns null and Path.Combine throws.
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "Program.csproj"))) repo = Path.GetDirectoryName(repo);
        return repo;
    }

    static string Start(Dictionary<string, string> files = null)
    {
        string dir = Play.Start();
        string repo = Repo();
        Directory.CreateDirectory(Path.Combine(dir, "Resources"));
        // Every file in Assets/Resources is copied except those ending in .bytes. The given files,
        // whose keys are paths relative to the data folder, are written next, and BundleBuilder
        // runs last so the bundles include them.
        foreach (string f in Directory.GetFiles(Path.Combine(repo, "Assets", "Resources")))
            if (!f.EndsWith(".bytes")) File.Copy(f, Path.Combine(dir, "Resources", Path.GetFileName(f)));
        foreach (var f in files ?? new Dictionary<string, string>())
        {
            string path = Path.Combine(dir, f.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, f.Value);
        }
        BundleBuilder.Build(dir);
        return dir;
    }

    /// <summary>A scene copy of a prefab description (Resources/name.prefab).</summary>
    static GameObject Spawn(string name, string json)
    {
        // Spawn writes into Engine.DataPath/Resources, which only exists once Start has created
        // it. A second prefab with the same name overwrites the first.
        File.WriteAllText(Path.Combine(Engine.DataPath, "Resources", name + ".prefab"), json);
        return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name));
    }

    /// <summary>Runs frames until done, for at most ten seconds.</summary>
    static void StepUntil(Func<bool> done)
    {
        // The 2 ms sleep gives background work such as async loads or the HTTP listener time
        // between frames. The final assert turns a 10-second timeout into a "timed out" failure.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 10)
        {
            Engine.Step();
            Thread.Sleep(2);
        }
        Assert.True(done(), "timed out");
    }

    /// <summary>
    /// The press position equals the position, so a drag that sets a new position gets its delta
    /// measured from this starting point.
    /// </summary>
    static PointerEventData Pointer(Vector2 position = default) =>
        new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, position = position, pressPosition = position };

    /// <summary>
    /// Click sends only pointerClick, without down or up, straight to the given object rather than
    /// to whatever a raycast would hit.
    /// </summary>
    static void Click(GameObject go) => ExecuteEvents.Execute(go, Pointer(), ExecuteEvents.pointerClickHandler);

    const string ViewPrefab = "{\"name\":\"Bag\",\"components\":[{\"type\":\"RectTransform\"},{\"type\":\"ViewController\"}]}";

    static RootViewController StartViews()
    {
        Start(new Dictionary<string, string>
        {
            ["UI/Views/Bag.prefab"] = ViewPrefab,
            // no controller: the manager adds one
            ["UI/Views/Shop.prefab"] = "{\"name\":\"Shop\",\"components\":[{\"type\":\"RectTransform\"}]}",
        });
        // Reset clears registrations left by earlier tests. The names are then mapped to asset
        // paths under Assets/, which Present and Replace resolve.
        ViewManager.Reset();
        ViewManager.Regist("bag", "Assets/UI/Views/Bag.prefab");
        ViewManager.Regist("shop", "Assets/UI/Views/Shop.prefab");
        return new GameObject("UIRoot", typeof(RectTransform)).AddComponent<RootViewController>();
    }

    [Fact]
    public void ViewsArePresentedReplacedAndDismissedThroughTheManager()
    {
        var root = StartViews();
        var changes = new List<string>();
        // Each added or removed child is recorded as its CtrlName followed by "+" or "-", so the
        // final list checks the order of every change.
        root.ViewActions = (parent, child, added) => changes.Add(child.CtrlName + (added ? "+" : "-"));

        ViewController bag = root.Present("bag", 7);
        Assert.Same(root.transform, bag.transform.parent);
        Assert.True(bag.gameObject.activeInHierarchy);
        Assert.Equal(7, bag.tmpData);
        Assert.Same(bag, ViewManager.FindView("bag"));

        // Because of the true argument, the replaced view is destroyed. After one frame, Unity's
        // overloaded == reports it as null, and shop takes its place under root as the only child.
        ViewController shop = bag.Replace("shop", null, true);
        Engine.Step();
        Assert.True(bag == null);
        Assert.Same(root, shop.Parent);
        Assert.Equal(1, root.ChildCot);

        // Dismiss(false) only deactivates the view, so presenting "shop" again returns the same
        // instance and logs "shop+" a second time.
        shop.Dismiss(false);
        Assert.False(shop.gameObject.activeSelf);
        Assert.Same(shop, root.Present("shop", null));
        Assert.Equal(new[] { "bag+", "shop+", "bag-", "shop-", "shop+" }, changes);
        // A name that was never registered yields null.
        Assert.Null(root.Present("missing", null));
    }

    [Fact]
    public void AnAsyncReplaceLoadsOnALaterFrameAndLeavesTheReplacedViewReusable()
    {
        var root = StartViews();
        ViewController bag = root.Present("bag", null);
        ViewController shop = null;
        // The first ReplaceAsync reports that it started. A second call on the same view while the
        // load is still pending returns false.
        Assert.True(bag.ReplaceAsync("shop", 1, false, v => shop = v));
        Assert.False(bag.ReplaceAsync("shop", 1, false));
        StepUntil(() => shop != null);
        Assert.Equal(1, shop.tmpData);
        // With false passed, the replaced bag is hidden rather than destroyed, which is why
        // Present can take it up again below.
        Assert.False(bag.gameObject.activeSelf);

        // The hidden bag is taken up again and can load views of its own.
        Assert.Same(bag, root.Present("bag", null));
        ViewController sub = null;
        bag.PresentAsync("shop", null, v => sub = v);
        StepUntil(() => sub != null);
        Assert.Same(bag, sub.Parent);
    }

    /// <summary>
    /// The new canvas gets a CanvasRootController; MessageBox.Show returned null before any such
    /// canvas existed.
    /// </summary>
    static GameObject NewCanvas() =>
        new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasRootController));

    [Fact]
    public void AMessageBoxShowsItsSelectionsAndReportsTheClickedOne()
    {
        Start();
        // The language resource loaded here turns the keys "tips" and "confirm" into the expected
        // texts. "Quit?" and "later" have no entry and are shown exactly as passed.
        LanguageFit.Initialize();
        Assert.Null(MessageBox.Show("t", "c", "ok"));
        NewCanvas();
        int clicked = -1;
        MessageBox box = MessageBox.ShowWith("tips", "Quit?", new[] { "confirm", "no", "later" }, i => clicked = i);
        Assert.Equal("提示", box.Title.text);
        Assert.Equal("确定", box.getSelectionText(0).text);
        Assert.Equal("Quit?", box.Content.text);
        Assert.Equal("later", box.getSelectionText(2).text);
        // Only three selections were given, so index 3 has no button.
        Assert.Null(box.getSelectionBtn(3));
        var fade = box.GetComponent<CanvasGroup>();
        // The box starts partly transparent and reaches full alpha within four frames.
        Assert.True(fade.alpha < 1f);
        for (int i = 0; i < 4; i++) Engine.Step();
        Assert.Equal(1f, fade.alpha);

        // Clicking the second button reports index 1, and the box is destroyed by the next frame.
        Click(box.getSelectionBtn(1).gameObject);
        Assert.Equal(1, clicked);
        Engine.Step();
        Assert.True(box == null);

        // The close button closes like the chosen selection; Dismiss closes every box silently.
        box = MessageBox.Show("t", "c", "ok", i => clicked = i);
        // CloseLikeSelection makes the Close button report selection 0, as if the first button had
        // been clicked.
        box.CloseLikeSelection = 0;
        clicked = -1;
        Click(box.transform.Find("Close").gameObject);
        Assert.Equal(0, clicked);
        box = MessageBox.Show("t", "c", "ok", i => clicked = i);
        clicked = -1;
        // Dismiss removes the open box without calling its callback, so clicked stays -1.
        MessageBox.Dismiss();
        Engine.Step();
        Assert.True(box == null);
        Assert.Equal(-1, clicked);
    }

    static RectTransform Rect(string name, Transform parent, Vector2 center, Vector2 size)
    {
        // worldPositionStays is false, so localPosition and sizeDelta are applied relative to the
        // parent.
        var rt = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rt.SetParent(parent, false);
        rt.localPosition = center;
        rt.sizeDelta = size;
        return rt;
    }

    /// <summary>A click as the event system delivers it: to the topmost raycast target under the point.</summary>
    static void ClickAt(Vector2 position)
    {
        var hits = new List<RaycastResult>();
        var e = Pointer(position);
        // RaycastAll puts the topmost target first, and ExecuteHierarchy climbs from it to the
        // first object with a click handler. If nothing is hit, hits[0] throws.
        EventSystem.current.RaycastAll(e, hits);
        e.pointerCurrentRaycast = hits[0];
        ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, e, ExecuteEvents.pointerClickHandler);
    }

    [Fact]
    public void ReverseTouchLetsAClickThroughOnlyInItsHole()
    {
        Start();
        Transform canvas = NewCanvas().transform;
        // The button spans x 450–550 and y 275–325. The overlay covers the whole 1920×1080 area
        // above it, so only a point inside the hole left by SetUI can reach the button.
        RectTransform ok = Rect("Ok", canvas, new Vector2(500, 300), new Vector2(100, 50));
        ok.gameObject.AddComponent<Image>();
        int presses = 0;
        ok.gameObject.AddComponent<Button>().onClick.AddListener(() => presses++);
        RectTransform overlay = Rect("Guide", canvas, new Vector2(960, 540), new Vector2(1920, 1080));
        overlay.gameObject.AddComponent<Touchable>();
        var guide = overlay.gameObject.AddComponent<ReverseTouch>();
        var results = new List<bool>();
        guide.onClicked.AddListener(results.Add);

        Assert.True(guide.SetUI(ok));
        // The point (520, 310) lies inside the button and counts as a click through the hole. The
        // point (700, 310) lies outside, so it is reported as false and does not press the button.
        ClickAt(new Vector2(520, 310));
        ClickAt(new Vector2(700, 310));
        Assert.Equal(1, presses);
        Assert.Equal(new[] { true, false }, results);

        // After ResetTouch there is no hole any more, and the same point inside the button no
        // longer presses it.
        guide.ResetTouch();
        ClickAt(new Vector2(520, 310));
        Assert.Equal(1, presses);
    }

    [Fact]
    public void ADragFromLuaReportsWhetherTheItemWasDroppedOnTheArea()
    {
        Start();
        Transform canvas = NewCanvas().transform;
        RectTransform groupRect = Rect("Group", canvas, Vector2.zero, Vector2.zero);
        var group = groupRect.gameObject.AddComponent<DragGroup>();
        // The drop area spans x 1400–1600 and y 400–600, while the item starts at (300, 500).
        group.dropDownArea = Rect("Drop", canvas, new Vector2(1500, 500), new Vector2(200, 200));
        RectTransform item = Rect("Item", groupRect, new Vector2(300, 500), new Vector2(100, 100));
        item.gameObject.AddComponent<Image>();
        using var env = new XLua.LuaEnv();
        env.Global.Set("group", group);
        env.Global.Set("item", item.gameObject.AddComponent<DragItem>());
        // The Lua script registers the item with the group and appends a line to the global table
        // log on each begin and end. The end line includes whether the item was dropped.
        env.DoString(@"log = {}
            group:DoAddGragItem(item)
            group.onBeginDrag:AddListener(function(i) log[#log + 1] = 'begin ' .. i.name end)
            group.onEndDrag:AddListener(function(i, dropped) log[#log + 1] = 'end ' .. i.name .. ' ' .. tostring(dropped) end)");

        void Drag(Vector2 to)
        {
            var hits = new List<RaycastResult>();
            var e = Pointer(new Vector2(300, 500));
            EventSystem.current.RaycastAll(e, hits);
            // The press and current raycast both point at the item under the start point. Begin,
            // drag and end are then sent in that order to the same target.
            e.pointerPressRaycast = e.pointerCurrentRaycast = hits[0];
            e.position = to;
            e.delta = to - e.pressPosition;
            ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, e, ExecuteEvents.beginDragHandler);
            ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, e, ExecuteEvents.dragHandler);
            // During the drag, the object returned by Substitute sits exactly at the pointer
            // position. After the drop it is gone, as the check after the first drag shows.
            Assert.Equal((Vector3)to, group.Substitute().transform.position);
            ExecuteEvents.ExecuteHierarchy(hits[0].gameObject, e, ExecuteEvents.endDragHandler);
        }

        // The point (1520, 480) is inside the drop area, so the first drag ends with true. The
        // point (900, 480) is outside, so the second ends with false.
        Drag(new Vector2(1520, 480));
        Assert.True(group.Substitute() == null);
        Engine.Step();
        // One frame after the drop, the group still holds exactly one DragItem.
        Assert.Single(groupRect.GetComponentsInChildren<DragItem>());
        Drag(new Vector2(900, 480));
        Assert.Equal(new[] { "begin Item", "end Item true", "begin Item", "end Item false" }, env.Global.Get<string[]>("log"));
    }

    /// <summary>
    /// The badge's uiRoot is the initially inactive Dot, its count text is Dot/Num, and its count
    /// is capped at 99.
    /// </summary>
    const string BadgePrefab = @"{""name"":""Badge"",""components"":[{""type"":""RedPointBehaviour"",""fields"":{
        ""uiRoot"":{""ref"":""Dot""},""_text"":{""ref"":""Dot/Num"",""type"":""Text""},""_maxNum"":99}}],
      ""children"":[{""name"":""Dot"",""active"":false,""children"":[{""name"":""Num"",""components"":[{""type"":""Text""}]}]}]}";

    [Fact]
    public void RedPointsAddUpTheTreeAndShowCappedCounts()
    {
        Start();
        // ResetAll clears counts and watchers left by earlier tests before the system is switched
        // on.
        RedPointTree.ResetAll();
        RedPointTree.SetSystemEnable(true);
        GameObject mail = Spawn("Badge", BadgePrefab), news = UnityEngine.Object.Instantiate(mail);
        RedPointTree.GoWatch(mail, "mail");
        RedPointTree.GoWatchAndSet(news, "mail.new", 3);
        RedPointTree.SetRedNum("mail.system", 2);

        Transform dot = mail.transform.Find("Dot");
        Assert.True(dot.gameObject.activeSelf);
        // The "mail" badge shows the sum of its children: 3 from "mail.new" plus 2 from
        // "mail.system" gives 5.
        Assert.Equal("5", dot.Find("Num").GetComponent<Text>().text);
        Assert.Equal(5, mail.GetComponent<RedPointBehaviour>().RedPointCount);

        RedPointTree.Increment("mail.new", 147);
        // Incrementing "mail.new" by 147 brings it to 150, and with "mail.system" the total is
        // 152. The text stops at the cap of 99.
        Assert.Equal("99", dot.Find("Num").GetComponent<Text>().text);
        RedPointTree.SetRedNum("mail.new", 0);
        RedPointTree.SetRedNum("mail.system", 0);
        // Only when both children are back at zero does the dot hide.
        Assert.False(dot.gameObject.activeSelf);

        RedPointTree.SetRedNum("mail.new", 1);
        // While the system is disabled the dot stays hidden even though a count of 1 remains.
        // Enabling the system shows it again.
        RedPointTree.SetSystemEnable(false);
        Assert.False(dot.gameObject.activeSelf);
        RedPointTree.SetSystemEnable(true);
        Assert.True(dot.gameObject.activeSelf);

        // Watching the same path again keeps one subscription: a hidden badge no longer follows the count.
        RedPointTree.GoWatch(mail, "mail");
        mail.SetActive(false);
        RedPointTree.SetRedNum("mail.new", 7);
        // The text still shows the "1" from before the badge was hidden.
        Assert.Equal("1", dot.Find("Num").GetComponent<Text>().text);
    }

    /// <summary>
    /// The pool has one prefab entry named "row", which refers to its child Row.
    /// </summary>
    const string ListPrefab = @"{""name"":""List"",""components"":[{""type"":""RecyclePool"",""fields"":{
        ""prefabs"":[{""name"":""row"",""prefab"":{""ref"":""Row""}}]}}],
      ""children"":[{""name"":""Row""}]}";

    [Fact]
    public void ARecyclePoolHandsOutRecyclesAndReusesItems()
    {
        Start();
        var pool = Spawn("List", ListPrefab).GetComponent<RecyclePool>();
        Transform template = pool.transform.Find("Row");
        // The template inside the prefab is deactivated when the pool is spawned.
        Assert.False(template.gameObject.activeSelf);

        RecyclePoolItem a = pool.NewChild("row");
        a.SetActive(true);
        // The first item handed out for "row" is the template object itself. Later items are new
        // objects parented under pool.Parent.
        Assert.Same(template.gameObject, a.gameObject);
        // Called without a name, NewChild still gives an item whose itemName is "row", the pool's
        // only entry.
        RecyclePoolItem b = pool.NewChild();
        b.SetActive(true);
        Assert.NotSame(a, b);
        Assert.Equal("row", b.itemName);
        Assert.Same(pool.Parent, b.transform.parent);

        b.Recycle();
        Assert.False(b.gameObject.activeSelf);
        // A recycled item is hidden and is the next one handed out for its name.
        Assert.Same(b, pool.NewChild("row"));

        b.SetActive(true);
        // RecycleTemp leaves b visible, yet NewChildWith(0), which selects the first prefab entry
        // by index, hands b out again.
        b.RecycleTemp();
        Assert.True(b.gameObject.activeSelf);
        Assert.Same(b, pool.NewChildWith(0));
        // RecycleItemCount reads 4 at this point, after four successful hand-outs: a once and b
        // three times.
        Assert.Equal(4, pool.RecycleItemCount);
        Assert.Null(pool.NewChild("none"));

        // ResetAll hides every item it handed out, including the template item a.
        pool.ResetAll();
        Assert.False(a.gameObject.activeSelf);
        Assert.False(b.gameObject.activeSelf);
    }

    /// <summary>
    /// The group allows two toggles on and all off. A's ToggleVisible shows its Page, B's
    /// ToggleColor turns B's own Image red, and C has no effect. A "ref" of "" points at the prefab
    /// root.
    /// </summary>
    const string TabsPrefab = @"{""name"":""Tabs"",""components"":[{""type"":""IToggleGroup"",""fields"":{""_MaxSelCot"":2,""allowAllOff"":true}}],
      ""children"":[
        {""name"":""A"",""components"":[{""type"":""IToggle"",""fields"":{""group"":{""ref"":"""",""type"":""IToggleGroup""},""checkMark"":{""ref"":""A/Mark""}}},
          {""type"":""ToggleVisible"",""fields"":{""_type"":1,""objects"":[{""ref"":""A/Page""}]}}],
         ""children"":[{""name"":""Mark""},{""name"":""Page""}]},
        {""name"":""B"",""components"":[{""type"":""IToggle"",""fields"":{""group"":{""ref"":"""",""type"":""IToggleGroup""},""checkMark"":{""ref"":""B/Mark""}}},
          {""type"":""Image""},{""type"":""ToggleColor"",""fields"":{""_type"":1,""colorSelected"":{""r"":1,""g"":0,""b"":0,""a"":1},""graphics"":[{""ref"":""B"",""type"":""Image""}]}}],
         ""children"":[{""name"":""Mark""}]},
        {""name"":""C"",""components"":[{""type"":""IToggle"",""fields"":{""group"":{""ref"":"""",""type"":""IToggleGroup""}}}]}]}";

    // TestToggle: a list whose items are toggles of the list's group, made from a template inside the prefab.
    const string ToggleListPrefab = @"{""name"":""ToggleList"",""components"":[{""type"":""RectTransform"",""fields"":{""sizeDelta"":{""x"":100,""y"":100}}},
      {""type"":""IToggleGroup""},{""type"":""SuperScrollView.LoopListView2"",""fields"":{""mItemPrefabDataList"":[{""mItemPrefab"":{""ref"":""item""}}]}},{""type"":""LongPressButton""},
      {""type"":""TestToggle"",""fields"":{""group"":{""ref"":"""",""type"":""IToggleGroup""},""loopList"":{""ref"":"""",""type"":""SuperScrollView.LoopListView2""},""button"":{""ref"":"""",""type"":""LongPressButton""}}}],
      ""children"":[{""name"":""item"",""active"":false,""components"":[{""type"":""RectTransform"",""fields"":{""sizeDelta"":{""x"":100,""y"":30}}},
        {""type"":""IToggle"",""fields"":{""group"":{""ref"":"""",""type"":""IToggleGroup""}}}]}]}";

    [Fact]
    public void ClickedTogglesKeepTheirGroupsLimitAndDriveTheirEffects()
    {
        Start();
        GameObject tabs = Spawn("Tabs", TabsPrefab);
        var group = tabs.GetComponent<IToggleGroup>();
        GameObject a = tabs.transform.Find("A").gameObject, b = tabs.transform.Find("B").gameObject, c = tabs.transform.Find("C").gameObject;
        int maxHit = 0, changes = 0;
        group.triggerMax.AddListener(() => maxHit++);
        group.onValueChanged.AddListener(t => changes++);
        Assert.False(a.transform.Find("Page").gameObject.activeSelf);

        Click(a);
        Click(b);
        Click(c);
        // With a limit of two, clicking C after A and B leaves it off. triggerMax fires once, and
        // onValueChanged counts only the two successful switches.
        Assert.Equal(new[] { true, true, false }, new[] { a, b, c }.Select(g => g.GetComponent<IToggle>().isOn));
        Assert.Equal(1, maxHit);
        Assert.Equal(2, changes);
        Assert.True(a.transform.Find("Mark").gameObject.activeSelf);
        Assert.True(a.transform.Find("Page").gameObject.activeSelf);
        Assert.Equal(Color.red, b.GetComponent<Image>().color);

        Click(a);
        // Turning A off hides its page again and leaves B as the single selection.
        Assert.False(a.transform.Find("Page").gameObject.activeSelf);
        Assert.Equal(1, group.SelectCot);

        // With a limit of one, turning another on switches the old one off; the last one stays on.
        group.allowAllOff = false;
        group.MaxSelCot = 1;
        Click(c);
        Assert.Same(c.GetComponent<IToggle>(), group.GetOnToggle());
        // B turns off and its Image returns to white.
        Assert.Equal(Color.white, b.GetComponent<Image>().color);
        Click(c);
        // With allowAllOff false, clicking the only toggle that is on does not turn it off.
        Assert.True(c.GetComponent<IToggle>().isOn);

        // A toggle that is on already joins a group of one where nothing else is on, and stays on.
        GameObject solo = Spawn("Solo", @"{""name"":""Solo"",""components"":[{""type"":""IToggleGroup""}],
          ""children"":[{""name"":""On"",""components"":[{""type"":""IToggle"",""fields"":{""group"":{""ref"":"""",""type"":""IToggleGroup""},""_isOn"":true}}]}]}");
        Assert.True(solo.GetComponentInChildren<IToggle>().isOn);

        GameObject list = Spawn("ToggleList", ToggleListPrefab);
        // One frame lets the loop list build its items from the inactive template.
        Engine.Step();
        var items = list.GetComponentsInChildren<IToggle>().Where(t => t.gameObject.activeInHierarchy).ToArray();
        Assert.Equal(5, items.Length);
        Assert.All(items, t => Assert.Same(list.GetComponent<IToggleGroup>(), t.GetGroup()));
        // The item whose UserInt is 0 is the one the list's group reports as on.
        Assert.Same(items.Single(t => t.UserInt == 0), list.GetComponent<IToggleGroup>().GetOnToggle());
    }

    [Fact]
    public void ALongPressRepeatsClicksAndATapClicksOnce()
    {
        Start();
        var go = new GameObject("press");
        var button = go.AddComponent<LongPressButton>();
        var clicks = new List<int>();
        button.onClick = n => clicks.Add(n);

        // Each step advances 1/32 s, so 2 frames is a 1/16 s tap, 32 frames a one-second hold and
        // 12 frames 0.375 s. A click event follows the up in every case.
        void Press(int frames)
        {
            var e = Pointer();
            ExecuteEvents.Execute(go, e, ExecuteEvents.pointerDownHandler);
            for (int i = 0; i < frames; i++) Engine.Step(1f / 32f);
            ExecuteEvents.Execute(go, e, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute(go, e, ExecuteEvents.pointerClickHandler);
        }

        Press(2);
        Assert.Equal(new[] { 1 }, clicks);
        clicks.Clear();
        Press(32);
        // The one-second hold reports repeats with counts 2, 3 and 4 and no single click of 1, so
        // the click after the up adds nothing.
        Assert.Equal(new[] { 2, 3, 4 }, clicks);
        clicks.Clear();
        // A tap forwarded without down or up (as ReverseTouch does) after the long press.
        Engine.Step(1f / 32f);
        // A bare click arriving without any down or up, one frame after the long press, counts as
        // a normal single click.
        ExecuteEvents.Execute(go, Pointer(), ExecuteEvents.pointerClickHandler);
        Assert.Equal(new[] { 1 }, clicks);
        clicks.Clear();
        Press(12); // past clickDelay, before the first repeat
        Assert.Equal(new[] { 1 }, clicks);
    }

    [Fact]
    public void SliceProgressAndTheFanImageFill()
    {
        Start();
        var bar = new GameObject("bar", typeof(RectTransform));
        ((RectTransform)bar.transform).sizeDelta = new Vector2(200, 20);
        var fill = new GameObject("fill", typeof(RectTransform)).AddComponent<Image>();
        fill.transform.SetParent(bar.transform, false);
        var slice = bar.AddComponent<SliceProgress>();
        slice.FillImage = fill;
        // FillOrigin -1 fills from the left. The pivot x becomes 0 and the fill's anchored x
        // becomes -100, half of the bar's 200 width, with a width of 0.25 × 200 = 50.
        slice.FillOrigin = -1;
        slice.Percentage = 0.25f;
        Assert.Equal(50f, fill.rectTransform.sizeDelta.x);
        Assert.Equal(0f, fill.rectTransform.pivot.x);
        Assert.Equal(-100f, fill.rectTransform.anchoredPosition.x);
        // A percentage of 2 is clamped, so the fill width stops at the full 200.
        slice.Percentage = 2f;
        Assert.Equal(200f, fill.rectTransform.sizeDelta.x);

        var fan = new GameObject("fan", typeof(RectTransform));
        fan.AddComponent<Image>();
        var chart = fan.AddComponent<UIFanImage>();
        chart.value = new[] { 0.5f, 0f };
        chart.shader = Shader.Find("UI/Fan");
        Engine.Step();
        Material m = fan.GetComponent<Image>().material;
        Assert.Equal(0.5f, m.GetFloat("_v0"));
        // A value of 0 reaches the material as 0.01 rather than 0.
        Assert.Equal(0.01f, m.GetFloat("_v1"));
        // The array is changed in place, and the next frame passes the new 0.75 on to _v1.
        chart.value[1] = 0.75f;
        Engine.Step();
        Assert.Equal(0.75f, m.GetFloat("_v1"));
    }

    [Fact]
    public void GreyScaleGreysWhileEnabledAndRestoresAfter()
    {
        Start();
        var icon = new GameObject("icon", typeof(RectTransform)).AddComponent<Image>();
        var own = new Material(Shader.Find("UI/Default"));
        icon.material = own;
        var grey = icon.gameObject.AddComponent<GreyScale>();
        // While enabled, GreyScale puts a material named "GreyScale" on the Image, and disabling
        // it restores the material the Image had before.
        Assert.Equal("GreyScale", icon.material.name);
        grey.enabled = false;
        Assert.Same(own, icon.material);

        var label = new GameObject("label", typeof(RectTransform)).AddComponent<TMPro.TextMeshProUGUI>();
        label.color = new Color(1f, 0f, 0f);
        var greyText = label.gameObject.AddComponent<GreyScale>();
        // On text it changes the colour instead: pure red becomes a grey with every channel at 0.3
        // (checked to three decimals), and disabling restores red.
        Assert.Equal(0.3f, label.color.r, 3);
        Assert.Equal(label.color.r, label.color.g);
        greyText.enabled = false;
        Assert.Equal(Color.red, label.color);
    }

    [Fact]
    public void UnityExtensionReadsHexColoursAndGetsOverHttp()
    {
        // A six-digit code gets alpha 255, an eight-digit code carries alpha in its last two
        // digits, and text that is not hex yields black.
        Assert.Equal(new Color32(255, 128, 0, 255), (Color32)UnityExtension.ColorFromHex("#FF8000"));
        Assert.Equal(new Color32(0x11, 0x22, 0x33, 0x44), (Color32)UnityExtension.ColorFromHex("11223344"));
        Assert.Equal(Color.black, UnityExtension.ColorFromHex("not hex"));

        Start();
        // The port is derived from the process id, giving 20000–39999; for example, a pid of 12345
        // gives 32345.
        int port = 20000 + Environment.ProcessId % 20000;
        using var server = new HttpListener();
        server.Prefixes.Add($"http://127.0.0.1:{port}/");
        server.Start();
        // The listener serves exactly one request and answers with "pong " followed by the
        // requested path.
        server.BeginGetContext(r =>
        {
            var ctx = server.EndGetContext(r);
            byte[] body = System.Text.Encoding.UTF8.GetBytes("pong " + ctx.Request.Url.AbsolutePath);
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }, null);
        string got = null;
        // The Get completes only while frames run, so StepUntil drives it until the callback has
        // stored the body.
        UnityExtension.Get($"http://127.0.0.1:{port}/ping", req => got = req.downloadHandler.text, 5);
        StepUntil(() => got != null);
        Assert.Equal("pong /ping", got);
    }
}
