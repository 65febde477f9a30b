/*
 * Keeps the single game connection, sends periodic pings to estimate network delay and the offset
 * between local and server clock, and converts times with that offset. Ping, battle state and
 * battle broadcast packets are taken on the socket's receive thread through handleMessageInThread
 * and do not reach the normal Pack path. The remaining handlers parse protobuf replies and apply
 * army and grid changes to UnitManager, removing armies whose state is not positive. Disconnect
 * also stops the ping schedule.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using Army;
using Google.Protobuf;
using GameScene;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Network
{
    public class GameConnection : Connection
    {
        private static GameConnection _instance;
        private TimeScheduleNode schduler;

        private ArrayPool<GridInfo> PlayerCityCache = new ArrayPool<GridInfo>(30);
        private ArrayPool<GridInfo> modifyGrids = new ArrayPool<GridInfo>(200);

        /// <summary>
        /// Lazy singleton; ResetInstance disconnects and clears the existing object rather than
        /// discarding it.
        /// </summary>
        public static new GameConnection Instance()
        {
            if (_instance == null)
            {
                _instance = new GameConnection();
            }

            return _instance;
        }

        public static new void ResetInstance()
        {
            if (_instance != null)
            {
                _instance.Disconnect();
                _instance.ClearAll();
            }
        }

        public void Unschdule()
        {
            TimeScheduler.RemoveSchedule(schduler);
            schduler = null;
        }

        /// <summary>
        /// Installs handleMessageInThread on each new socket so selected commands are handled on
        /// the receive thread.
        /// </summary>
        public override CSocket createSocket()
        {
            var csocket = base.createSocket();
            csocket.HandleMessageInThread = handleMessageInThread;
            return csocket;
        }

        public override void Disconnect()
        {
            base.Disconnect();
            Unschdule();
        }

        /// <summary>
        /// Cancels the old schedule, then pings every interval seconds and once immediately so a
        /// time offset is available without waiting a full interval.
        /// </summary>
        public void StartSyncTime(float interval = 5f)
        {
            Unschdule();
            schduler = TimeScheduler.Schedule(syncTime, interval, 0);
            syncTime(schduler, 0);
        }

        /// <summary>
        /// Half the last measured round trip in milliseconds; stays 0 until the first ping reply.
        /// </summary>
        public int NetDelay { get; protected set; }

        /// <summary>
        /// Local Unix milliseconds minus estimated server milliseconds; subtracting it from local
        /// time gives server time.
        /// </summary>
        public long ServerTimeDelta { get; protected set; }

        void syncTime(TimeScheduleNode node, float interval)
        {
            if (isConnected())
            {
                var request = new Heartbeat.ping_req()
                {
                    ClientTimestamp =
                        DateTimeOffset.Now.ToUnixTimeMilliseconds(),
                };
                Post((ushort)GameCmd.CMDCODE.CMD_CODE_PING,
                    request.ToByteArray());
            }
        }

        /// <summary>
        /// Returns true when the packet was handled here, which tells the transporter not to build
        /// a Pack and forward it.
        /// </summary>
        private bool handleMessageInThread(ushort cmdCode, byte[] buffer, int offset,
            int len)
        {
            bool result = false;
            switch ((GameCmd.CMDCODE)cmdCode)
            {
                case GameCmd.CMDCODE.CMD_CODE_PING:
                    handleHeartBet(buffer, offset, len);
                    result = true;
                    break;
                case GameCmd.CMDCODE.CMD_CODE_BATTLE_STATE_NTY:
                    handleShadowNotify(buffer, offset, len);
                    result = true;
                    break;
                case GameCmd.CMDCODE.CMD_CODE_BATTLE_BROADCAST:
                    handleBattleBroadcast(buffer, offset, len);
                    result = true;
                    break;
                default:
                    break;
            }

            return result;
        }

        public long GetServerMillSeconds()
        {
            return DateTimeOffset.Now.ToUnixTimeMilliseconds() - ServerTimeDelta;
        }

        /// <summary>
        /// Returns server time in seconds with a fractional part, not milliseconds.
        /// </summary>
        public double GetServerMillSeconds2()
        {
            return (DateTimeOffset.Now.ToUnixTimeMilliseconds() -
                    ServerTimeDelta) * 0.001;
        }

        /// <summary>
        /// Server time in whole seconds, truncated toward zero.
        /// </summary>
        public int GetServerSeconds()
        {
            return (int)((DateTimeOffset.Now.ToUnixTimeMilliseconds() -
                          ServerTimeDelta) * 0.001);
        }

        /// <summary>
        /// Turns a server time in milliseconds into local milliseconds by adding the offset.
        /// </summary>
        public long ConvertToLocal(long input)
        {
            return input + ServerTimeDelta;
        }

        /// <summary>
        /// Expects seconds: the offset is scaled by 0.001 before being subtracted.
        /// </summary>
        public double ToServer(double input)
        {
            return input - ServerTimeDelta * 0.001;
        }

        /// <summary>
        /// Runs on the receive thread. One-way delay is half the round trip; example: sent at 1000,
        /// received at 1200, server time 5000 gives delta 100 and ServerTimeDelta 1200 - 5000 - 100
        /// = -3900.
        /// </summary>
        void handleHeartBet(byte[] buffer, int offset, int len)
        {
            var notify = Heartbeat.ping_res.Parser.ParseFrom(buffer, offset, len);
            var now = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            var delta = Mathf.FloorToInt((now - notify.ClientTimestamp) * 0.5f);
            // The offset is taken only from the first sample or from a sample faster than the
            // previous one, since a shorter round trip gives a tighter estimate; NetDelay is still
            // updated every time.
            if (NetDelay <= 0 || delta < NetDelay)
            {
                ServerTimeDelta = now - notify.ServerMsec - (long)delta;
            }

            NetDelay = delta;
        }

        void handleAllArmies(byte[] buffer, int offset, int len)
        {
            var ret = get_armies_res.Parser.ParseFrom(buffer, offset, len);
            if (ret != null && ret.Armies != null)
            {
                for (int i = 0; i < ret.Armies.Count; i++)
                {
                    // State above zero means the army exists and is added or updated; zero or
                    // below removes it by uid.
                    if (ret.Armies[i].State > 0)
                    {
                        UnitManager.ModifyArmy(ArmyMethods.ConvertTo(ret.Armies[i]),
                            true);
                    }
                    else
                    {
                        UnitManager.RemoveArmy(ret.Armies[i].ArmyUid);
                    }
                }
            }
        }

        void handleArmyNotify(byte[] buffer, int offset, int len)
        {
            var ret = army_info_res.Parser.ParseFrom(buffer, offset, len);
            if (ret != null)
            {
                if (ret.ArmyInfo.State > 0)
                {
                    UnitManager.ModifyArmy(ArmyMethods.ConvertTo(ret.ArmyInfo), true);
                }
                else
                {
                    UnitManager.RemoveArmy(ret.ArmyInfo.ArmyUid);
                }
            }
        }

        void handleViewArmies(byte[] buffer, int offset, int len)
        {
            var ret = get_view_armies_res.Parser.ParseFrom(buffer, offset, len);
            if (ret != null)
            {
                foreach (var data in ret.Armys)
                {
                    if (data.State > 0)
                    {
                        UnitManager.ModifyArmy(ArmyMethods.ConvertTo(data), true);
                    }
                    else
                    {
                        UnitManager.RemoveArmy(data.ArmyUid);
                    }
                }
            }
        }

        /// <summary>
        /// Every army listed in the reply is removed from UnitManager.
        /// </summary>
        void handleViewHide(byte[] buffer, int offset, int len)
        {
            var ret = army_hide_res.Parser.ParseFrom(buffer, offset, len);
            if (ret != null)
            {
                foreach (var data in ret.ArmyInfo)
                {
                    UnitManager.RemoveArmy(data.ArmyUid);
                }
            }
        }

        void handleShadowNotify(byte[] buffer, int offset, int len)
        {
        }

        /// <summary>
        /// Works in two passes: first collect positions of player centres and of farm or gold
        /// counties that have a grade or grade time, then apply only those grids not matched by
        /// UnitManager.IsRefGrids against any collected position.
        /// </summary>
        void handleMapInfo(byte[] buffer, int offset, int len)
        {
            var ret = get_map_info_res.Parser.ParseFrom(buffer, offset, len);
            if (ret != null)
            {
                List<Vector2Int> playerCity = new List<Vector2Int>();
                foreach (var g in ret.Info)
                {
                    if (g.GridType == ((uint)GridType.GridTypeCenter))
                    {
                        playerCity.Add(g.Pos.UintToVector());
                    }
                    else if ((g.GridType == (uint)GridType.GridTypeFarmCounty
                              || g.GridType == (uint)GridType.GridTypeGoldCounty)
                             && (g.CityGrade > 0 || g.CityGradeTime > 0))
                    {
                        playerCity.Add(g.Pos.UintToVector());
                    }
                }

                foreach (var g in ret.Info)
                {
                    var cur = g.Pos.UintToVector();
                    bool ignore = false;
                    // The first collected position that matches is enough to skip the grid.
                    for (int i = 0; i < playerCity.Count; i++)
                    {
                        if (UnitManager.IsRefGrids(playerCity[i], cur))
                        {
                            ignore = true;
                            break;
                        }
                    }
                    if (!ignore)
                    {
                        UnitManager.ModifyGridInfo(GridInfoMethods.ConvertFrom(g));
                    }
                    
                }
            }
        }

        void handleNotifyFieldChangeRes(byte[] buffer, int offset, int len)
        {
            var ret = notify_field_change_res.Parser.ParseFrom(buffer, offset, len);
            if (ret != null)
            {
                var pos = ret.Info.Pos.UintToVector();
                // The map colour is written before the grid info from the same notification.
                UnitManager.SetGridMapColor(pos.x, pos.y, (byte)ret.Info.MapColor);
                UnitManager.ModifyGridInfo(GridInfoMethods.ConvertFrom(ret.Info));
            }
        }

        void handleBattleBroadcast(byte[] buffer, int offset, int len)
        {
            var ret = broadcast_fight_ret.Parser.ParseFrom(buffer, offset, len);
            
        }
    }
}
