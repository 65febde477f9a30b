/*
 * Enum of twelve states, from None through Complete, NewPackage and ReLoadAssets.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.Networking;

namespace libx
{
    public enum VERIFYSTATE
    {
        None,
        ExpandRes,
        Verify,
        GetRemoteVersion,
        ReadyToUpdate,
        UpdateProcess,
        UpdateSuccess,
        UpdateFailed,  
        Error,
        Complete,
        NewPackage,
        ReLoadAssets
    }
}
