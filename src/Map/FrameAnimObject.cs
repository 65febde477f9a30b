/*
 * Wraps one animated sprite element on a named MapLayer. It remembers the sprite name, current
 * animation, direction and position. Whenever the animation or direction changes, it rebuilds the
 * element from the layer resource named "name/anim[arrow]". Position is stored even when no
 * element exists, so the next element is created in place. The Async variants defer their work to
 * the end of the frame, and Destroy removes the element until ChangeState creates a new one.
 */
using UnityEngine;
using DRAVIREX;

namespace Map
{
    public class FrameAnimObject
    {
        /// <summary>
        /// The element currently on the layer. It is null before the first ChangeState and after
        /// Destroy.
        /// </summary>
        MapLayerElement entity;
        private string name;
        private string layer;
        private string anim;
        /// <summary>
        /// Stored as a byte while callers pass an int, so directions wrap above 255; for example,
        /// 256 becomes 0.
        /// </summary>
        private byte arrow;
        private Vector2 position;

        public FrameAnimObject(string layer, string name, Vector2 position)
        {
            this.layer = layer;
            this.name = name;
            this.position = position;
        }
        public FrameAnimObject(string layer)
        {
            this.layer = layer;
        }
        public FrameAnimObject(string layer, string name)
        {
            this.layer = layer;
            this.name = name;
        }
        public void SetPosition(Vector2 pos)
        {
            this.position = pos;
            entity?.SetPosition(pos);
        }
        public void SetPositionDirect(Vector2 pos)
        {
            this.position = pos;
            entity?.SetPositionDirect(pos);
        }
        /// <summary>
        /// async void, so callers cannot await it. The stored position and the element only change
        /// at the end of the frame.
        /// </summary>
        public async void SetPositionAsync(Vector2 pos)
        {
            await Awaiters.EndOfFrame;
            this.position = pos;
            entity?.SetPosition(pos);
        }
        public async void ChangeStateAsync(string anim, int arrow)
        {
            // Compares before waiting for the frame end. Unlike ChangeState, it skips on matching
            // state even when no element exists.
            if (this.anim == anim && this.arrow == arrow) return;
            await Awaiters.EndOfFrame;
            this.anim = anim;
            this.arrow = (byte)arrow;
            MapLayer ml = MapLayerManager.Instance.GetLayer(layer);
            if (ml == null) return;
            // The old element is hidden and removed before the new one is created, so only one
            // element per object is on the layer.
            if (this.entity != null)
            {
                ml.Renderer.HideElement(this.entity);
                ml.Renderer.RemoveElement(this.entity);
            }
            // For example, name "soldier", anim "walk" and arrow 3 give the resource key
            // "soldier/walk[3]".
            var res = ml.GetRes($"{name}/{anim}[{arrow}]");
            entity = ml.Renderer.NewElement(res, this.position);
            if (entity != null)
            {
                ml.Renderer.ShowElement(entity);
            }
        }
        public void ChangeState(string anim, int arrow, int mainsort = 0)
        {
            // Also rebuilds when there is no element, so calling with the same state after Destroy
            // recreates it.
            if (entity == null || this.anim != anim || this.arrow != arrow)
            {
                this.anim = anim;
                this.arrow = (byte)arrow;
                MapLayer ml = MapLayerManager.Instance.GetLayer(layer);
                if (ml != null)
                {
                    if (this.entity != null)
                    {
                        ml.Renderer.HideElement(this.entity);
                        ml.Renderer.RemoveElement(this.entity);
                    }
                    var res = ml.GetRes($"{name}/{anim}[{arrow}]");
                    entity = ml.Renderer.NewElement(res, this.position);
                    if (entity != null)
                    {
                        ml.Renderer.ShowElement(entity);
                    }
                }
            }
        }

        public void Destroy()
        {
            MapLayer ml = MapLayerManager.Instance.GetLayer(layer);
            // The element reference is only cleared when the layer still exists.
            if (ml != null)
            {
                if (this.entity != null)
                {
                    ml.Renderer.HideElement(this.entity);
                    ml.Renderer.RemoveElement(this.entity);
                }
                entity = null;
            }
        }
        public string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        
        public MapLayerElement GraphicsEntity()
        {
            return entity;
        }
        public Vector2 GetRenderingPos()
        {
            return position;
        }
        public void SetVisible(bool vis)
        {
            entity?.SetVisible(vis);
        }
        public void SetPropVisible(bool visible)
        {
            entity?.SetPropVisible(visible);
        }
        /// <summary>
        /// False whenever there is no element, such as before the first ChangeState.
        /// </summary>
        public bool Visible { 
            get => entity != null && entity.Visible; 
        }
        public bool PropVisible { 
            get => entity != null && entity.PropVisible; 
        }
    }
}
