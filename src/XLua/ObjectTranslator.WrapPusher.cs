using System;
using UnityEngine;
using XLua.LuaDLL;
using RealStatePtr = System.IntPtr;

namespace XLua
{
    /// <summary>
    /// The head of the generated WrapPusher partial (ObjectTranslator.Gen.cs holds the rest): the
    /// type id and enum cache fields, the pushers the wraps call for the maths value types, and the
    /// Init that registers the table readers of the [GCOptimize] classes.
    /// </summary>
    public partial class ObjectTranslator
    {
        int UnityEngineUIImageType_TypeID = -1;
        int UnityEngineUIScrollRectMovementType_TypeID = -1;
        int UnityEngineUIScrollRectMovementType_EnumRef = -1;
        int UnityEngineTextAlignment_TypeID = -1;
        int UnityEngineTextAlignment_EnumRef = -1;
        int UnityEngineHorizontalWrapMode_TypeID = -1;
        int UnityEngineHorizontalWrapMode_EnumRef = -1;
        int UnityEngineVerticalWrapMode_TypeID = -1;
        int UnityEngineVerticalWrapMode_EnumRef = -1;
        int UnityEngineLocationServiceStatus_TypeID = -1;
        int UnityEngineLocationServiceStatus_EnumRef = -1;

        /// <summary>
        /// The maths value types go to Lua as boxed copies: a script that edits the vector it got
        /// does not change the C# value, and reading one back accepts the userdata or a table
        /// {x=..., y=...}.
        /// </summary>
        public void PushUnityEngineVector2(RealStatePtr L, Vector2 val) { PushAny(L, val); }
        public void UpdateUnityEngineVector2(RealStatePtr L, int index, Vector2 val) { UpdateBoxed(L, index, val); }
        public void PushUnityEngineVector2Int(RealStatePtr L, Vector2Int val) { PushAny(L, val); }
        public void UpdateUnityEngineVector2Int(RealStatePtr L, int index, Vector2Int val) { UpdateBoxed(L, index, val); }
        public void PushUnityEngineVector3(RealStatePtr L, Vector3 val) { PushAny(L, val); }
        public void UpdateUnityEngineVector3(RealStatePtr L, int index, Vector3 val) { UpdateBoxed(L, index, val); }
        public void PushUnityEngineVector3Int(RealStatePtr L, Vector3Int val) { PushAny(L, val); }
        public void UpdateUnityEngineVector3Int(RealStatePtr L, int index, Vector3Int val) { UpdateBoxed(L, index, val); }

        private partial class IniterAdderUnityEngineVector2
        {
            /// <summary>
            /// Lua tables become these [GCOptimize] classes through their readers in
            /// ObjectTranslator.cs and ObjectTranslator.Gen.cs, and the enums of ObjectTranslator.Gen.cs
            /// are pushed, read and updated by its methods.
            /// </summary>
            static void Init(LuaEnv luaenv, ObjectTranslator translator)
            {
                translator.RegisterCaster<GameScene.Army>(translator.Get);
                translator.RegisterCaster<GameScene.BuildInfo>(translator.Get);
                translator.RegisterCaster<GameScene.OwnerInfo>(translator.Get);
                translator.RegisterCaster<GameScene.GridInfo>(translator.Get);
                translator.RegisterCaster<GameScene.ResAddrInfo>(translator.Get);
                translator.RegisterCaster<GameScene.ArmyMarchInfo>(translator.Get);
                translator.RegisterCaster<GameScene.ArmyGeneralInfo>(translator.Get);
                translator.RegisterCaster<GameScene.ArmyPlayerInfo>(translator.Get);
                translator.RegisterCaster<GameScene.ArmyGroupInfo>(translator.Get);
                translator.RegisterPushAndGetAndUpdate<UnityEngine.UI.ScrollRect.MovementType>(translator.PushUnityEngineUIScrollRectMovementType, translator.Get, translator.UpdateUnityEngineUIScrollRectMovementType);
                translator.RegisterPushAndGetAndUpdate<UnityEngine.TextAlignment>(translator.PushUnityEngineTextAlignment, translator.Get, translator.UpdateUnityEngineTextAlignment);
                translator.RegisterPushAndGetAndUpdate<UnityEngine.HorizontalWrapMode>(translator.PushUnityEngineHorizontalWrapMode, translator.Get, translator.UpdateUnityEngineHorizontalWrapMode);
                translator.RegisterPushAndGetAndUpdate<UnityEngine.VerticalWrapMode>(translator.PushUnityEngineVerticalWrapMode, translator.Get, translator.UpdateUnityEngineVerticalWrapMode);
                translator.RegisterPushAndGetAndUpdate<UnityEngine.LocationServiceStatus>(translator.PushUnityEngineLocationServiceStatus, translator.Get, translator.UpdateUnityEngineLocationServiceStatus);
            }
        }
    }
}
