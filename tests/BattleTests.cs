using System;
using System.Text;
using UnityEngine;
using Xunit;

public class RC4Tests
{
    static string Hex(byte[] b) => Convert.ToHexString(b);

    [Theory]
    [InlineData("Key", "Plaintext", "BBF316E8D940AF0AD3")]
    [InlineData("Secret", "Attack at dawn", "45A01F645FC35B383552544B9BF5")]
    public void EncryptsThePublishedTestVectorsAndDecryptsThemBack(string key, string plain, string cipher)
    {
        var rc4 = new ED.RC4(key);
        byte[] encrypted = rc4.Encrypt(Encoding.ASCII.GetBytes(plain));
        Assert.Equal(cipher, Hex(encrypted));
        Assert.Equal(plain, Encoding.ASCII.GetString(rc4.Decrypt(encrypted)));
    }

    [Fact]
    public void ReturnByteRunsTheKeystreamAndResetRestartsIt()
    {
        var rc4 = new ED.RC4("Key");
        byte first = rc4.ReturnByte((byte)'P');
        Assert.Equal(0xF3, rc4.ReturnByte((byte)'l'));
        rc4.Reset();
        Assert.Equal(first, rc4.ReturnByte((byte)'P'));
        Assert.Equal(0xBB, first);
    }
}

[Collection("Engine")]
public class PlatformTests
{
    [Fact]
    public void TakePhotoHandsTheNativeResultToTheCallback()
    {
        Play.Start();
        string result = null;
        PlatformPlugin.Instance.TakePhoto("photo.jpg", data => result = data);
        // The native plug-in answers with UnitySendMessage("PlatformPlugin", "OnTakePhotoFinish", data).
        GameObject.Find("PlatformPlugin").SendMessage("OnTakePhotoFinish", "/tmp/photo.jpg");
        Assert.Equal("/tmp/photo.jpg", result);
        Assert.Same(PlatformPlugin.Instance, GameObject.Find("PlatformPlugin").GetComponent<PlatformPlugin>());
    }
}
