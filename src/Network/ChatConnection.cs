/*
 * Keeps a single chat connection that sends a ping at a fixed interval while connected and drops
 * ping replies, so they never reach the base message handling.
 */
using System;
using System.Net.Sockets;
using GameScene;
using Google.Protobuf;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Network
{
    public class ChatConnection : Connection
    {
        private static ChatConnection _instance;
        private TimeScheduleNode schduler;

        /// <summary>
        /// Creates the instance lazily; ResetInstance disconnects and clears it but keeps the same
        /// object.
        /// </summary>
        public static new ChatConnection Instance()
        {
            if (_instance == null)
            {
                _instance = new ChatConnection();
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
        /// Cancels any previous schedule before starting a new one; unlike the game connection, the
        /// first ping goes out only after one interval.
        /// </summary>
        public void StartSyncTime(float interval = 5f)
        {
            Unschdule();
            schduler = TimeScheduler.Schedule(syncTime, interval, 0);

        }

        private void syncTime(TimeScheduleNode node, float interval)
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
        /// Ping replies are swallowed here; every other command is passed to the base handler.
        /// </summary>
        protected override void _onMessage(Pack pack)
        {
            if (pack.CmdCode != (ushort)GameCmd.CMDCODE.CMD_CODE_PING)
            {
                base._onMessage(pack);
            }
        }
    }
}
