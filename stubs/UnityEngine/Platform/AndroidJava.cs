// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity's JNI bridge; Unity is not on this
// machine, README, "Stand-ins"). There is no Java VM here: an object keeps its class name, and reading a
// field or calling a method gives the type's default value (null for objects).
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        public string className { get; }

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Get<T>(string fieldName) => default;
        public T GetStatic<T>(string fieldName) => default;
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public void Dispose() { }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
