/*
 * Exercises the network layer. Start initialises the GameConnection singleton with the inspector
 * ip and port and wires the button. Each click runs a coroutine that connects if needed, sends a
 * serialized CheckingTokenReq as request 1001 and logs the reply's RetCode, or logs LastError if
 * still disconnected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google.Protobuf;
using Login;
using Network;

public class TestNetwork : MonoBehaviour {

	[SerializeField]
	Button btn_Network;

	[SerializeField]
	string ip;

	[SerializeField]
	short port;

	// Start is called before the first frame update
	void Start() {
		btn_Network?.onClick.AddListener(onConnectClicked);

		GameConnection.Instance().Initialize(ip, port, 1);
	}

	private void onConnectClicked() {
		StartCoroutine(startConnect());
	}

	private IEnumerator startConnect(){
		GameConnection network = GameConnection.Instance();
		Debug.Log("[Game connect] began connect!");

		if (!network.isConnected()) {
			// The coroutine waits on the returned object before checking the connection state
			// again.
			yield return network.ConnectAsync();
		}
		Debug.LogFormat("[TestNetwork] state changed: {0}", network.State());
		if (network.isConnected()) {
			CheckingTokenReq tokenReq = new CheckingTokenReq();
			tokenReq.Account = "1111";
			tokenReq.Token = "123";
			tokenReq.PlatformId = PlatformIdType.Email;

			network.Request(1001, tokenReq.ToByteArray(), (pack) => {
				CheckingTokenRes res = CheckingTokenRes.Parser.ParseFrom(pack.Packet);
				Debug.Log("[TestNetwork] recive pack:"+1001 + " ret:"+ pack.RetCode);
			}, null, 5000);
			
			Debug.Log("[TestNetwork] connected:");
		} else {
			Debug.LogError("[TestNetwork] failed:" + network.LastError+ " frame:"+Time.frameCount);
		}
	}
}
