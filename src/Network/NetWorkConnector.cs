/*
 * Enums for connection state, each carrying Description text, and for the transport read phase,
 * which starts at readHead = 1, then readBody, then closed.
 */
using System.ComponentModel;
using UnityEngine;
namespace Network
{
    public enum NetWorkState
    {
        [Description("initial state")] CLOSED,
        [Description("connecting server")] CONNECTING,
        [Description("server connected")] CONNECTED,
        [Description("disconnected with server")] DISCONNECTED,
        [Description("connect timeout")] TIMEOUT,
        [Description("netwrok error")] ERROR
    }

    public enum TransportState
    {
        readHead = 1,
        readBody,
        closed,
    }
}
