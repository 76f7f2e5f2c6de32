// Stand-in for the device bridges: ScreenCapture and AndroidJavaObject/AndroidJavaClass. There is
// no renderer and no Android: each prints what the device would do.
using System;
using System.Linq;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string fileName) =>
            Console.WriteLine("[Device] screenshot " + Application.persistentDataPath + "/" + fileName);
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        /// <summary>Prints [Device] class.method("arg", "arg").</summary>
        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine("[Device] " + m_ClassName + "." + methodName + "("
                + string.Join(", ", (args ?? new object[0]).Select(a => "\"" + a + "\"")) + ")");

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
