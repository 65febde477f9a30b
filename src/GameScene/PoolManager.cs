/*
 * Central static store for map decorations: two frame-animation pools feed keyed target and avoid
 * flags, sign markers are created straight on the TopEffect layer, and four HUD recycle pools,
 * split by own player versus others and building versus team, are supplied from outside. Each key
 * maps to at most one shown object, reused by repeated Show calls and released by the matching
 * Hide. Initialize must run before the HUD setters and before pooled flags are used, since it
 * rebuilds the flag pools and nulls every HUD pool; ClearAllTemps and Reset then recycle or tear
 * down the lot.
 */
using System;
using System.Collections.Generic;
using DRAVIREX;
using UnityEngine;


namespace GameScene
{
    static class PoolManager
    {
        /// <summary>
        /// Shown objects by caller key; each dictionary is filled only by its Show method and
        /// emptied by its Hide method.
        /// </summary>
        static private Dictionary<int, Map.FrameAnimObject> MianZhanFlags = new Dictionary<int, Map.FrameAnimObject>();
        static private Dictionary<int, Map.FrameAnimObject> TargetFlags = new Dictionary<int, Map.FrameAnimObject>();
        static private Dictionary<int, MapLayerElement> SignFlags = new Dictionary<int, MapLayerElement>();
        static private Dictionary<int, MapLayerElement> MSignFlags = new Dictionary<int, MapLayerElement>();

        public static RecyclePool OtherBuildHud { get; private set; }
        public static RecyclePool SelfBuildHud { get; private set; }
        public static RecyclePool OtherTeamHud { get; private set; }
        public static RecyclePool SelfTeamHud { get; private set; }

        static Pool<Map.FrameAnimObject> FlagAnimePool;
        static Pool<Map.FrameAnimObject> MZFlagAnimePool;

        public static void Initialize()
        {
            // Each pool gets a factory, a return callback that only hides the object, and a
            // callback that destroys it.
            FlagAnimePool = new Pool<Map.FrameAnimObject>(100, CreateFlagAnime, PutFrameAnimeIntoPoolNotDestroy, DestroyFrameAnimeObject);
            MZFlagAnimePool = new Pool<Map.FrameAnimObject>(100, CreateMZFlagAnime, PutFrameAnimeIntoPoolNotDestroy, DestroyFrameAnimeObject);
            // Clearing the HUD pools here means the Set*Hud calls must come after Initialize, or
            // their pools are lost.
            OtherBuildHud = null;
            SelfBuildHud = null;
            OtherTeamHud = null;
            SelfTeamHud = null;
        }

        public static void SetOtherBuildHud(RecyclePool pool)
        {
            OtherBuildHud = pool;
        }

        public static void SetSelfBuildHud(RecyclePool pool)
        {
            SelfBuildHud = pool;
        }

        public static void SetOtherTeamHud(RecyclePool pool)
        {
            OtherTeamHud = pool;
        }

        public static void SetSelfTeamHud(RecyclePool pool)
        {
            SelfTeamHud = pool;
        }

        static Map.FrameAnimObject CreateArmyAnime()
        {
            return new Map.FrameAnimObject("Army");
        }
        static Map.FrameAnimObject CreateFlagAnime()
        {
            return new Map.FrameAnimObject("TopEffect", "Group_lingqi");
        }
        static Map.FrameAnimObject CreateMoveEffectAnime()
        {
            return new Map.FrameAnimObject("BaseEffect", "effect_XingJunYan");
        }
        static Map.FrameAnimObject CreateMZFlagAnime()
        {
            return new Map.FrameAnimObject("BaseEffect", "Group_mianzhanqi");
        }
        static void PutFrameAnimeIntoPoolNotDestroy(Map.FrameAnimObject obj)
        {
            obj.SetVisible(false);
        }
        static void DestroyFrameAnimeObject(Map.FrameAnimObject obj)
        {
            obj.Destroy();
        }
        /// <summary>
        /// For the main player the child is tagged by color: 1 gives SELF, 2 gives SAME, anything
        /// else FREE. If SelfTeamHud is unset even the main player falls through to OtherTeamHud;
        /// null comes back when that pool is unset too or the child is not a FlowGameUnit.
        /// </summary>
        public static FlowGameUnit GetTeamHud(byte color, UInt64 owner)
        {
            if (owner == UnitManager.mainplayerid&&SelfTeamHud!=null)
            {
                String t = "FREE";
                if (color == 1)
                {
                    t = "SELF";
                }
                else if(color==2)
                {
                    t = "SAME";
                }
                return SelfTeamHud.NewChild(t) as FlowGameUnit; 
            }
            else
            {
                if (OtherTeamHud!=null)
                {
                    return OtherTeamHud.NewChild() as FlowGameUnit;
                }
                else
                {
                    return null;
                }
            }
        }

        public static FlowGameUnitBuilding GetBuildHud(UInt64 owner)
        {
            // Unlike GetTeamHud there is no fallback: an unset pool for the chosen side yields
            // null.
            RecyclePool pool = (owner == UnitManager.mainplayerid) ? SelfBuildHud : OtherBuildHud;
            var child = pool?.NewChild();
            return child as FlowGameUnitBuilding;
        }

        /// <summary>
        /// A key already shown keeps its animation object, so a repeat call just restarts the stand
        /// state and moves it; only a new key takes one from the pool.
        /// </summary>
        public static void ShowAvoidFlagAt(int key, UnityEngine.Vector2 position)
        {
            Map.FrameAnimObject anime;
            if (!MianZhanFlags.TryGetValue(key, out anime))
            {
                anime = MZFlagAnimePool.Get();
                MianZhanFlags[key] = anime;
            }
            anime.ChangeState("stand", 1);
            anime.SetPosition(position);
            anime.SetVisible(true);
        }

        public static void HideAvoidFlagAt(int key)
        {
            Map.FrameAnimObject anime;
            if (MianZhanFlags.TryGetValue(key, out anime))
            {
                // The object goes back through PutTemp and the key is dropped, so a later Show for
                // it takes another object from the pool.
                MZFlagAnimePool.PutTemp(anime);
                MianZhanFlags.Remove(key);
            }
        }

        /// <summary>
        /// Same reuse-by-key rule as ShowAvoidFlagAt, but fed from the target flag pool.
        /// </summary>
        public static void ShowTargetFlagAt(int key, UnityEngine.Vector2 position)
        {
            Map.FrameAnimObject anime;
            if (!TargetFlags.TryGetValue(key, out anime))
            {
                anime = FlagAnimePool.Get();
                TargetFlags[key] = anime;
            }
            anime.ChangeState("stand", 1);
            anime.SetPosition(position);
            anime.SetVisible(true);
        }

        public static void HideTargetFlagAt(int key)
        {
            Map.FrameAnimObject anime;
            if (TargetFlags.TryGetValue(key, out anime))
            {
                FlagAnimePool.PutTemp(anime);
                TargetFlags.Remove(key);
            }
        }

        /// <summary>
        /// Sign markers bypass the pools: a new key creates an element from the biaoji[1] resource
        /// group on the TopEffect layer and shows it; a repeat call for an existing key changes
        /// nothing, position included.
        /// </summary>
        public static void ShowSignFlagAt(int key, UnityEngine.Vector2 position)
        {
            MapLayerElement anime;
            if (!SignFlags.TryGetValue(key, out anime))
            {
                var layer = MapLayerManager.Instance.GetLayer("TopEffect");
                var res = layer.GetRes("biaoji[1]") as MapLayerResourcesGroup;
                anime = layer.Renderer.NewElement(res, position);
                SignFlags[key] = anime;
                layer.Renderer.ShowElement(anime);
            }
        }

        public static void HideSignFlagAt(int key)
        {
            MapLayerElement anime;
            if (SignFlags.TryGetValue(key, out anime))
            {
                // Hides and then removes through the element's own renderer before forgetting the
                // key.
                anime.Render.HideElement(anime);
                anime.Render.RemoveElement(anime);
                SignFlags.Remove(key);
            }
        }

        /// <summary>
        /// Same as ShowSignFlagAt with the tongmengbiaoji[1] resource and a separate dictionary, so
        /// both kinds can share a key.
        /// </summary>
        public static void ShowMSignFlagAt(int key, UnityEngine.Vector2 position)
        {
            MapLayerElement anime;
            if (!MSignFlags.TryGetValue(key, out anime))
            {
                var layer = MapLayerManager.Instance.GetLayer("TopEffect");
                var res = layer.GetRes("tongmengbiaoji[1]") as MapLayerResourcesGroup;
                anime = layer.Renderer.NewElement(res, position);
                MSignFlags[key] = anime;
                layer.Renderer.ShowElement(anime);
            }
        }

        public static void HideMSignFlagAt(int key)
        {
            MapLayerElement anime;
            if (MSignFlags.TryGetValue(key, out anime))
            {
                anime.Render.HideElement(anime);
                anime.Render.RemoveElement(anime);
                MSignFlags.Remove(key);
            }
        }


        /// <summary>
        /// Calls RecycleTemps on both flag pools without a null check, so Initialize must have run;
        /// HUD pools are skipped while unset.
        /// </summary>
        public static void ClearAllTemps()
        {
            FlagAnimePool.RecycleTemps();
            MZFlagAnimePool.RecycleTemps();
            if (OtherBuildHud != null)
            {
                OtherBuildHud.ClearAllTemps();
            }
            if (SelfBuildHud != null)
            {
                SelfBuildHud.ClearAllTemps();
            }
            if (OtherTeamHud != null)
            {
                OtherTeamHud.ClearAllTemps();
            }
            if (SelfTeamHud != null)
            {
                SelfTeamHud.ClearAllTemps();
            }
        }

        /// <summary>
        /// Unlike ClearAllTemps this tolerates being called before Initialize.
        /// </summary>
        public static void Reset()
        {
            FlagAnimePool?.Reset();
            MZFlagAnimePool?.Reset();
            if(OtherBuildHud!=null)
            {
                OtherBuildHud.ResetAll();
            }
            if (SelfBuildHud != null)
            {
                SelfBuildHud.ResetAll();
            }
            if (OtherTeamHud != null)
            {
                OtherTeamHud.ResetAll();
            }
            if (SelfTeamHud != null)
            {
                SelfTeamHud.ResetAll();
            }
            // Iterates a copy of the keys because each Hide call removes its key, and changing a
            // Dictionary during enumeration throws.
            foreach (var key in new List<int>(MSignFlags.Keys))
            {
                HideMSignFlagAt(key);
            }
            foreach (var key in new List<int>(SignFlags.Keys))
            {
                HideSignFlagAt(key);
            }
        }
    }
}
