/*
 * Builds a fixed-depth quadtree over a rectangle and tracks which leaf cells overlap a changing
 * view rectangle, so that objects registered in those cells learn when they come into or go out of
 * view. QuadtreeMap is a shared singleton, and CreateTree must run before any selection because
 * SelectNode and SelectNodes go through root. RenderableObject registers itself in the overlapping
 * leaves of that singleton, as a static entry from its Rect constructor or as a dynamic entry when
 * it is moved. It also keeps its own list of the leaves currently in view. QuadtreeMap.Update
 * diffs the overlapping leaves against the previous call and calls OnNodeIn and OnNodeOut, which
 * pass the change to each object through SetNodeVis.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRAVIREX
{
	public class QuadtreeMap : Singleton<QuadtreeMap>
	{
		private QuadtreeNode root = null;
		private Rect lastArea;
		private List<QuadtreeNode> bottomNodes = new List<QuadtreeNode>();
		private List<QuadtreeNode> currentNodes = new List<QuadtreeNode>();
		public QuadtreeNode[] BottomNodes { get { return bottomNodes.ToArray(); } }
		public QuadtreeNode[] CurrentNodes { get { return currentNodes.ToArray(); } }
		/// <summary>
		/// Each level splits every cell into four, so the default of 7 levels gives 4^7 = 16384
		/// equal leaves. bottomNodes then receives the leaves that overlap the full area.
		/// </summary>
		public void CreateTree(Rect area, int splitLevels = 7)
		{
			root = new QuadtreeNode(null, area);
			BuildChildren(root, splitLevels);
			SelectNodes(area, bottomNodes);
		}
		public void BuildChildren(QuadtreeNode node, int splitLevels)
		{
			if (splitLevels == 0)
			{
				return;
			}
			Rect area = node.RectArea;
			// Child i takes column i % 2 and row i / 2, giving (0,0), (1,0), (0,1), (1,1). For
			// example, area (0,0,8,8) with i = 3 gives (4,4,4,4). The child links itself into its
			// parent inside its constructor, so no assignment is needed here.
			for (int i = 0; i < 4; ++i)
			{
				int xid = i % 2;
				int yid = i / 2;
				var subArea = new Rect(area.min.x + xid * area.width / 2, area.min.y + yid * area.height / 2, area.width / 2, area.height / 2);
				QuadtreeNode subNode = new QuadtreeNode(node, subArea);
				BuildChildren(subNode, splitLevels - 1);
			}
		}
		/// <summary>
		/// After this root is null, so SelectNode, SelectNodes and Update with a new area all need
		/// CreateTree to run again.
		/// </summary>
		public void Destroy()
		{
			root = null;
			bottomNodes.Clear();
			currentNodes.Clear();
		}
		/// <summary>
		/// Returns the deepest node whose rect contains pos, or null when pos lies outside the
		/// root.
		/// </summary>
		public QuadtreeNode SelectNode(Vector2 pos)
		{
			return root.SelectNode(pos);
		}
		public void SelectNodes(Rect area, List<QuadtreeNode> nodes)
		{
			root.SelectNodes(area, nodes);
		}
		public List<QuadtreeNode> Update(Rect area)
		{
			// Returns the cached list when the area is unchanged. lastArea starts as the default
			// zero Rect, so a first call with that rect selects nothing.
			if(lastArea == area)
			{
				return currentNodes;
			}
			lastArea = area;
			List<QuadtreeNode> newNodes = new List<QuadtreeNode>();
			SelectNodes(area, newNodes);
			// Entering leaves are notified before leaving ones. The List.Contains checks make each
			// diff cost the product of both list sizes.
			foreach (var node in newNodes)
			{
				if (!currentNodes.Contains(node))
				{
					node.OnNodeIn();
				}
			}
			foreach (var node in currentNodes)
			{
				if (!newNodes.Contains(node))
				{
					node.OnNodeOut();
				}
			}
			// Callers receive the same list instance that later calls return for an unchanged
			// area.
			currentNodes = newNodes;
			return newNodes;
		}
	}
	/// <summary>
	/// One cell of the tree. A cell with no child set counts as a leaf, and only leaves are
	/// reported by SelectNodes.
	/// </summary>
	public class QuadtreeNode
	{
		public QuadtreeNode Parent { get { return parent; } }
		private QuadtreeNode parent;
		/// <summary>
		/// Filled by the children's own constructors, in construction order. The slots stay null in
		/// leaves.
		/// </summary>
		private QuadtreeNode[] children = new QuadtreeNode[4];
		private Rect rect;
		public bool RectCollide(Rect testRect)
		{
			return testRect.Overlaps(rect);
		}
		public Rect RectArea { get { return rect; } }
		private bool nodeVis = false;
		public bool NodeVis { get { return nodeVis; } }
		private List<RenderableObject> staticObjects = new List<RenderableObject>();
		private List<RenderableObject> dynamicObjects = new List<RenderableObject>();
		public RenderableObject[] StaticObjects { get { return staticObjects.ToArray(); } }
		public RenderableObject[] DynamicObjects { get { return dynamicObjects.ToArray(); } }
		/// <summary>
		/// Takes the first empty child slot of the parent. A fifth child of the same parent would
		/// find no slot and stay unlinked, while still pointing to its parent.
		/// </summary>
		internal QuadtreeNode(QuadtreeNode p, Rect area)
		{
			parent = p;
			if (p != null)
			{
				for (int i = 0; i < 4; ++i)
				{
					if (p.children[i] == null)
					{
						p.children[i] = this;
						break;
					}
				}
			}
			rect = area;
		}
		public QuadtreeNode SelectNode(Vector2 pos)
		{
			// Rect.Contains includes the min edges and excludes the max edges. A point on a shared
			// border therefore goes to the child with the larger coordinate.
			if (rect.Contains(pos))
			{
				foreach(var child in children)
				{
					if(child != null)
					{
						QuadtreeNode node = child.SelectNode(pos);
						if (node != null)
						{
							return node;
						}
					}
				}
				// Reached when no child contains pos, which in a built tree means this node is a
				// leaf.
				return this;
			}
			else
				return null;
		}
		public void SelectNodes(Rect area, List<QuadtreeNode> nodes)
		{
			// Rect.Overlaps compares strictly, so a rect that only touches a cell's edge does not
			// select that cell.
			if (RectCollide(area))
			{
				bool add = true;
				foreach (var child in children)
				{
					if (child != null)
					{
						child.SelectNodes(area, nodes);
						add = false;
					}
				}
				// Only childless cells are added, so the list holds leaves only, each at most once
				// per call.
				if (add)
				{
					nodes.Add(this);
				}
			}
		}
		/// <summary>
		/// Duplicates are ignored, so adding the same object again changes nothing.
		/// </summary>
		public void AddStaticObject(RenderableObject obj)
		{
			if (!staticObjects.Contains(obj))
			{
				staticObjects.Add(obj);
			}
		}
		public void AddDynamicObject(RenderableObject obj)
		{
			if (!dynamicObjects.Contains(obj))
			{
				dynamicObjects.Add(obj);
			}
		}
		public void OnNodeIn()
		{
			nodeVis = true;
			foreach(var obj in staticObjects)
			{
				obj.SetNodeVis(this, true);
			}
			// Iterates over a copy because SetNodeVis on a destroyed object calls
			// RemoveDynamicObject on all its recorded nodes. That includes this node, which was
			// just added, so dynamicObjects would change during the loop.
			foreach(var obj in new List<RenderableObject>(dynamicObjects))
			{
				obj.SetNodeVis(this, true);
			}
		}
		public void OnNodeOut()
		{
			nodeVis = false;
			foreach (var obj in staticObjects)
			{
				obj.SetNodeVis(this, false);
			}
			// SetNodeVis drops this node from the object's list first. A destroyed object
			// therefore strips itself only from its other nodes, and this list stays unchanged
			// during the loop.
			foreach (var obj in dynamicObjects)
			{
				obj.SetNodeVis(this, false);
			}
		}
		public void RemoveDynamicObject(RenderableObject obj)
		{
			dynamicObjects.Remove(obj);
		}
	}
	/// <summary>
	/// An item placed in the quadtree whose visibility combines three byte flags: node, property
	/// and screen. Subclasses react to changes through OnVisibleChanged.
	/// </summary>
	public class RenderableObject
	{
		protected byte isNodeVisible = 0;
		protected byte isVisible = 1;
		protected byte isScreenVisible = 1;
		public float ZBias { get; set; } // z值偏移
		internal Rect area;
		/// <summary>
		/// Holds the leaves reported visible through SetNodeVis or found visible by the
		/// constructor. isNodeVisible is recomputed from this list's count.
		/// </summary>
		protected List<QuadtreeNode> nodes = new List<QuadtreeNode>();
		protected Vector2 scale = Vector2.one;
		protected float rotate = 0f;
		protected Color color = new Color(1, 1, 1, 1);
		public virtual Vector4 Color
		{
			set
			{
				color = new Color(value.x, value.y, value.z, value.w);
			}
			get { return new Vector4(color.r, color.g, color.b, color.a); }
		}
		protected bool changeProp = true;
		protected bool destroied = false;
		public bool IsDestroied { get { return destroied; } }
		/// <summary>
		/// Adds itself as a static entry to every leaf overlapping staticPos, but records in nodes
		/// only the leaves already visible. isNodeVisible starts at 1 only if one of them is in
		/// view. The QuadtreeMap tree must already exist.
		/// </summary>
		public RenderableObject(Rect staticPos)
		{
			area = staticPos;
			List<QuadtreeNode> staticNodes = new List<QuadtreeNode>();
			QuadtreeMap.Instance.SelectNodes(staticPos, staticNodes);
			foreach (var node in staticNodes)
			{
				node.AddStaticObject(this);
				if (node.NodeVis && !nodes.Contains(node))
				{
					nodes.Add(node);
				}
			}
			isNodeVisible = (byte)(nodes.Count == 0 ? 0 : 1);
		}

		public RenderableObject()
		{

		}
		public bool PropVisible { get { return isVisible == 1; } }
		public bool Visible { get { return isVisible == 1 && isNodeVisible == 1 && isScreenVisible == 1; } }
		public Vector2 Scale { get { return scale; } set { scale = value; changeProp = true; } }
		public float Rotate { get { return rotate; } set { rotate = value; changeProp = true; } }
		/// <summary>
		/// Adds or removes the node, then derives isNodeVisible from the count. A destroyed object
		/// instead removes itself from the dynamic lists of every leaf still recorded and raises no
		/// event. The event value ignores isScreenVisible.
		/// </summary>
		public void SetNodeVis(QuadtreeNode node, bool vis)
		{
			if (vis)
			{
				if (!nodes.Contains(node))
					nodes.Add(node);
			}
			else
				nodes.Remove(node);
			isNodeVisible = (byte)(nodes.Count == 0 ? 0 : 1);
			if (destroied)
			{
				if (nodes.Count != 0)
				{
					foreach (var n in nodes)
					{
						n.RemoveDynamicObject(this);
					}
				}
				return;
			}

			OnVisibleChanged(isNodeVisible == 1 && isVisible == 1);
		}
		/// <summary>
		/// Raises OnVisibleChanged on every call, even when neither flag changed.
		/// </summary>
		public virtual void SetVisible(bool vis)
		{
			isNodeVisible = (byte)(nodes.Count == 0 ? 0 : 1);
			isVisible = (byte)(vis ? 1 : 0);
			OnVisibleChanged(isNodeVisible == 1 && isVisible == 1);
		}
		/// <summary>
		/// Fires the event only on a real change, before the flag is stored. It passes the new flag
		/// alone, without the node state.
		/// </summary>
		public void SetPropVisible(bool visible)
		{
			byte bvis = visible ? (byte)1 : (byte)0;
			if (bvis != isVisible)
			{
				OnVisibleChanged(bvis == 1);
				isVisible = bvis;
			}
		}
		/// <summary>
		/// Affects only Visible and raises no event.
		/// </summary>
		public void SetScreenVisible(bool vis)
		{
			isScreenVisible = (byte)(vis ? 1 : 0);
		}
		/// <summary>
		/// Scales the size about the min corner, so the position stays put. For example, area
		/// (2,2,4,4) with scale (0.5,2) gives (2,2,2,8).
		/// </summary>
		public virtual Rect GetBoundingRect()
		{
			Rect rect = new Rect(area.position, area.size);
			rect.size *= scale;
			return rect;
		}
		public virtual Vector2 GetRenderingPos()
		{
			return area.center;
		}
		public virtual Vector2 GetPosition()
		{
			return area.center;
		}
		/// <summary>
		/// Leaves the dynamic lists of the recorded nodes and sets the destroyed flag. Static
		/// entries stay in place, and isNodeVisible keeps its last value.
		/// </summary>
		public virtual void Destroy()
		{
			foreach (var node in nodes)
			{
				node.RemoveDynamicObject(this);
			}
			nodes.Clear();
			destroied = true;
		}
		/// <summary>
		/// Same as Destroy, but without the destroyed flag, so a later SetPosition registers the
		/// object again.
		/// </summary>
		public virtual void Freeze()
		{
			foreach (var node in nodes)
			{
				node.RemoveDynamicObject(this);
			}
			nodes.Clear();
		}
		public virtual void SetPositionDirect(Vector2 pos, Vector2 size = default(Vector2))
		{
			// Size must be set before the center because Rect's size setter keeps the min corner
			// fixed. In the other order the rect would end off-center. A size below 1e-05 in
			// length, including the default zero, keeps the current size.
			if (size.magnitude > 1e-05f)
			{
				area.size = size;
			}

			area.center = pos;
			changeProp = true;
		}
		/// <param name="pos">中心位置</param>
		public virtual void SetPosition(Vector2 pos, Vector2 size = default(Vector2))
		{
			if (destroied)
			{
				return;
			}
			SetPositionDirect(pos, size);
			List<QuadtreeNode> newNodes = new List<QuadtreeNode>();
			QuadtreeMap.Instance.SelectNodes(area, newNodes);
			// When the new area overlaps no leaf, for example outside the tree, the old membership
			// stays unchanged even though area has moved.
			if (newNodes.Count > 0)
			{
				foreach (var node in nodes)
				{
					node.RemoveDynamicObject(this);
				}
				nodes.Clear();
				foreach (var node in newNodes)
				{
					node.AddDynamicObject(this);
					// Passing the node's current state keeps nodes limited to visible leaves and
					// raises OnVisibleChanged once per leaf.
					SetNodeVis(node, node.NodeVis);
				}
			}
		}
		public virtual void SetRect(Rect rect)
		{
			// The object is removed from the old nodes' dynamic lists before the node list is
			// cleared.
			foreach (var node in nodes)
			{
				node.RemoveDynamicObject(this);
			}
			nodes.Clear();
			// Unlike SetPosition, this runs even when no leaf overlaps the new rect, and in that
			// case nodes is left empty.
			area = rect;
			List<QuadtreeNode> newNodes = new List<QuadtreeNode>();
			QuadtreeMap.Instance.SelectNodes(area, newNodes);
			foreach (var node in newNodes)
			{
				node.AddDynamicObject(this);
				SetNodeVis(node, node.NodeVis);
			}
		}
		public virtual void OnVisibleChanged(bool v) { }
	}
}
