/*
 * Converts Lua stack values into GameScene objects and hooks generated initializers into LuaEnv
 * start-up. Each Get overload first checks the Lua type at the given index. Userdata is unwrapped
 * to the C# object it already wraps. A table is copied field by field into a newly constructed
 * instance. Nil or an empty slot yields null, and any other type throws. Each table field is
 * pushed just above the stack top recorded on entry, converted by whichever Get overload fits its
 * C# type, then popped, so nested objects are built recursively by the same pattern.
 */
namespace XLua {
    public partial class ObjectTranslator {
        /// <summary>
        /// Army conversion; a table only needs the keys it actually has, because any key that is
        /// not loaded leaves that field at the value the parameterless constructor gave it.
        /// </summary>
        public void Get(System.IntPtr L, int index, out GameScene.Army val) {
            // The type is read once and drives the whole branch chain; every outcome either
            // assigns val or throws, as an out parameter requires.
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                // FastGetCSObj returns the C# object already bound to the userdata, so no copy is
                // made; if it holds some other type, the cast throws InvalidCastException.
                val = (GameScene.Army)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                // A fresh instance is filled from the table, so changes made to the table in Lua
                // afterwards do not reach this object.
                val = new GameScene.Army();
                // oldTop is recorded before any field is loaded, so oldTop + 1 always names the
                // slot where the current field's value sits. Example: with 3 values on the stack,
                // each field is read from slot 4 and popped, bringing the top back to 3.
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                // LoadField looks up the named key in the table at index; when it returns false,
                // the Get call is skipped and the field keeps its constructor value.
                if (Utils.LoadField(L, index, "city_uid")) {
                    this.Get(L, oldTop + 1, out val.city_uid);
                }
                // The pop is outside the if, so whatever LoadField left on top is removed whether
                // or not the field was found. Without it, every following field would land one
                // slot higher than oldTop + 1.
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "army_uid")) {
                    this.Get(L, oldTop + 1, out val.army_uid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "role_uid")) {
                    this.Get(L, oldTop + 1, out val.role_uid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // The field's C# type picks the Get overload, so a nested table or userdata here
                // is converted by that type's own Get, recursively.
                if (Utils.LoadField(L, index, "current_pos")) {
                    this.Get(L, oldTop + 1, out val.current_pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "state")) {
                    this.Get(L, oldTop + 1, out val.state);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "strength")) {
                    this.Get(L, oldTop + 1, out val.strength);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "general_cid")) {
                    this.Get(L, oldTop + 1, out val.general_cid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "army_type")) {
                    this.Get(L, oldTop + 1, out val.army_type);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "start_time")) {
                    this.Get(L, oldTop + 1, out val.start_time);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "arrive_time")) {
                    this.Get(L, oldTop + 1, out val.arrive_time);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "draw_flag")) {
                    this.Get(L, oldTop + 1, out val.draw_flag);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "command")) {
                    this.Get(L, oldTop + 1, out val.command);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "map_color")) {
                    this.Get(L, oldTop + 1, out val.map_color);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // If a field's own conversion throws, the exception leaves this method before the
                // pop below runs. val is then left partly filled and the loaded value is still on
                // the Lua stack.
                if (Utils.LoadField(L, index, "role_name")) {
                    this.Get(L, oldTop + 1, out val.role_name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "func_id")) {
                    this.Get(L, oldTop + 1, out val.func_id);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "soldier_num")) {
                    this.Get(L, oldTop + 1, out val.soldier_num);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "target_uid")) {
                    this.Get(L, oldTop + 1, out val.target_uid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "battle_uid")) {
                    this.Get(L, oldTop + 1, out val.battle_uid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "role_head_id")) {
                    this.Get(L, oldTop + 1, out val.role_head_id);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "battle_user_uid")) {
                    this.Get(L, oldTop + 1, out val.battle_user_uid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "guide_gid")) {
                    this.Get(L, oldTop + 1, out val.guide_gid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // Collection-typed fields go through the same overload resolution as scalars; no
                // element-by-element handling happens in this method.
                if (Utils.LoadField(L, index, "use_plots")) {
                    this.Get(L, oldTop + 1, out val.use_plots);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "is_new_player_product")) {
                    this.Get(L, oldTop + 1, out val.is_new_player_product);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "gen_quality")) {
                    this.Get(L, oldTop + 1, out val.gen_quality);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "gen_type")) {
                    this.Get(L, oldTop + 1, out val.gen_type);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "gen_name")) {
                    this.Get(L, oldTop + 1, out val.gen_name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // march is the last key read, and its pop below returns the stack top to oldTop
                // before the method returns.
                if (Utils.LoadField(L, index, "march")) {
                    this.Get(L, oldTop + 1, out val.march);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else if (type == LuaTypes.LUA_TNIL || type == LuaTypes.LUA_TNONE) {
                val = null;
            } else {
                // The message calls lua_type a second time to name the Lua type actually found;
                // booleans, numbers, strings and functions all end up here.
                throw new System.Exception("can not cast " + LuaDLL.Lua.lua_type(L, index) + " to " + typeof(GameScene.Army));
            }
        }

        /// <summary>
        /// BuildInfo conversion follows the same userdata/table/nil/error pattern. Its table keys
        /// use camelCase names that must match the Lua side exactly, including the capitalised
        /// UpGrade.
        /// </summary>
        public void Get(System.IntPtr L, int index, out GameScene.BuildInfo val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (GameScene.BuildInfo)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new GameScene.BuildInfo();
                // Fields are read in a fixed order, but each one is loaded and popped
                // independently, so the order of keys in the Lua table does not matter.
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "buildingID")) {
                    this.Get(L, oldTop + 1, out val.buildingID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "buildingState")) {
                    this.Get(L, oldTop + 1, out val.buildingState);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "level")) {
                    this.Get(L, oldTop + 1, out val.level);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "curDurable")) {
                    this.Get(L, oldTop + 1, out val.curDurable);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "maxDurable")) {
                    this.Get(L, oldTop + 1, out val.maxDurable);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "avoidEndTime")) {
                    this.Get(L, oldTop + 1, out val.avoidEndTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "recoveryEndTime")) {
                    this.Get(L, oldTop + 1, out val.recoveryEndTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "buildStateEndTime")) {
                    this.Get(L, oldTop + 1, out val.buildStateEndTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "name")) {
                    this.Get(L, oldTop + 1, out val.name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // refGrids and garrisonGrids are converted by whatever overload matches their
                // declared type. A nil value there goes to that overload, not to this method's nil
                // branch.
                if (Utils.LoadField(L, index, "refGrids")) {
                    this.Get(L, oldTop + 1, out val.refGrids);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "garrisonGrids")) {
                    this.Get(L, oldTop + 1, out val.garrisonGrids);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "closeCityState")) {
                    this.Get(L, oldTop + 1, out val.closeCityState);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "titleType")) {
                    this.Get(L, oldTop + 1, out val.titleType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // LoadField matches keys by exact string, so a Lua table that spells this key
                // upgrade or Upgrade leaves the field untouched.
                if (Utils.LoadField(L, index, "UpGrade")) {
                    this.Get(L, oldTop + 1, out val.UpGrade);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else if (type == LuaTypes.LUA_TNIL || type == LuaTypes.LUA_TNONE) {
                val = null;
            } else {
                throw new System.Exception("can not cast " + LuaDLL.Lua.lua_type(L, index) + " to " + typeof(GameScene.BuildInfo));
            }
        }

        /// <summary>
        /// OwnerInfo conversion, also reached from the GridInfo overload below when a grid table
        /// carries an ownerInfo entry.
        /// </summary>
        public void Get(System.IntPtr L, int index, out GameScene.OwnerInfo val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (GameScene.OwnerInfo)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new GameScene.OwnerInfo();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                // Each key is handled independently, so a table holding only ownerName still
                // yields an OwnerInfo whose other fields keep their defaults.
                if (Utils.LoadField(L, index, "owner")) {
                    this.Get(L, oldTop + 1, out val.owner);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "ownerName")) {
                    this.Get(L, oldTop + 1, out val.ownerName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "allianceName")) {
                    this.Get(L, oldTop + 1, out val.allianceName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "captiveGuildName")) {
                    this.Get(L, oldTop + 1, out val.captiveGuildName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "country")) {
                    this.Get(L, oldTop + 1, out val.country);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "title")) {
                    this.Get(L, oldTop + 1, out val.title);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "headid")) {
                    this.Get(L, oldTop + 1, out val.headid);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "power")) {
                    this.Get(L, oldTop + 1, out val.power);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else if (type == LuaTypes.LUA_TNIL || type == LuaTypes.LUA_TNONE) {
                val = null;
            } else {
                throw new System.Exception("can not cast " + LuaDLL.Lua.lua_type(L, index) + " to " + typeof(GameScene.OwnerInfo));
            }
        }

        /// <summary>
        /// GridInfo conversion is the deepest in this file: ownerInfo and buildInfo are filled
        /// through the OwnerInfo and BuildInfo overloads above, so a grid table can carry nested
        /// tables for them.
        /// </summary>
        public void Get(System.IntPtr L, int index, out GameScene.GridInfo val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (GameScene.GridInfo)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new GameScene.GridInfo();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "pos")) {
                    this.Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mapColor")) {
                    this.Get(L, oldTop + 1, out val.mapColor);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "resType")) {
                    this.Get(L, oldTop + 1, out val.resType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "resID")) {
                    this.Get(L, oldTop + 1, out val.resID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "avoidEndTime")) {
                    this.Get(L, oldTop + 1, out val.avoidEndTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "recoveryEndTime")) {
                    this.Get(L, oldTop + 1, out val.recoveryEndTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "removeEndTime")) {
                    this.Get(L, oldTop + 1, out val.removeEndTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "moveEndTime")) {
                    this.Get(L, oldTop + 1, out val.moveEndTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // stayArmies and occArmies are converted through the overloads matching their
                // declared types. Because the stack is rebalanced after every field, any
                // conversion of nested armies starts from a clean oldTop + 1 slot.
                if (Utils.LoadField(L, index, "stayArmies")) {
                    this.Get(L, oldTop + 1, out val.stayArmies);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "occArmies")) {
                    this.Get(L, oldTop + 1, out val.occArmies);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "inWar")) {
                    this.Get(L, oldTop + 1, out val.inWar);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // The nested conversion records its own stack top, which is already one higher
                // because this field's value is on the stack. Its pushes and pops stay above that
                // value, so the pop below still removes exactly this field.
                if (Utils.LoadField(L, index, "ownerInfo")) {
                    this.Get(L, oldTop + 1, out val.ownerInfo);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "buildInfo")) {
                    this.Get(L, oldTop + 1, out val.buildInfo);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "resInfo")) {
                    this.Get(L, oldTop + 1, out val.resInfo);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "type")) {
                    this.Get(L, oldTop + 1, out val.type);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "CityType")) {
                    this.Get(L, oldTop + 1, out val.CityType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                // This field alone is read through the generic Get with an explicit type argument
                // instead of a type-specific overload.
                if (Utils.LoadField(L, index, "NpcCityType")) {
                    this.Get<GameScene.NpcCityType>(L, oldTop + 1, out val.NpcCityType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "centerKey")) {
                    this.Get(L, oldTop + 1, out val.centerKey);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else if (type == LuaTypes.LUA_TNIL || type == LuaTypes.LUA_TNONE) {
                val = null;
            } else {
                throw new System.Exception("can not cast " + LuaDLL.Lua.lua_type(L, index) + " to " + typeof(GameScene.GridInfo));
            }
        }

        /// <summary>
        /// For ResAddrInfo, userdata, nil and invalid types behave as in the overloads above.
        /// </summary>
        public void Get(System.IntPtr L, int index, out GameScene.ResAddrInfo val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (GameScene.ResAddrInfo)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                // A table produces a new ResAddrInfo in its constructor state; no keys are read
                // from the table, so its contents have no effect on the result.
                val = new GameScene.ResAddrInfo();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
            } else if (type == LuaTypes.LUA_TNIL || type == LuaTypes.LUA_TNONE) {
                val = null;
            } else {
                throw new System.Exception("can not cast " + LuaDLL.Lua.lua_type(L, index) + " to " + typeof(GameScene.ResAddrInfo));
            }
        }

        private partial class IniterAdderUnityEngineVector2 {
            /// <summary>
            /// The static constructor runs once, before the first instance of this nested class is
            /// created. It passes Init to LuaEnv.AddIniter, so Init is registered to run when a
            /// LuaEnv initializes.
            /// </summary>
            static IniterAdderUnityEngineVector2() {
                XLua.LuaEnv.AddIniter(Init);
            }
        }

        /// <summary>
        /// Creating this instance during ObjectTranslator's static initialization forces the static
        /// constructor above to run, which performs the AddIniter registration.
        /// </summary>
        static IniterAdderUnityEngineVector2 s_IniterAdderUnityEngineVector2_dumb_obj = new IniterAdderUnityEngineVector2();

        /// <summary>
        /// Constructing this object while ObjectTranslator's static fields are initialized runs any
        /// static initialization of XLua_Gen_Initer_Register__ at that point, before code needs a
        /// translator.
        /// </summary>
        static XLua.CSObjectWrap.XLua_Gen_Initer_Register__ s_gen_reg_dumb_obj = new XLua.CSObjectWrap.XLua_Gen_Initer_Register__();
        /// <summary>
        /// Read-only access to the same instance; getting it never creates a new object.
        /// </summary>
        static XLua.CSObjectWrap.XLua_Gen_Initer_Register__ gen_reg_dumb_obj {
            get {
                return s_gen_reg_dumb_obj;
            }
        }
    }
}
