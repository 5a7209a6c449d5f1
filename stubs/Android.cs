// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and, behind it, the
// game's Android activity with its store: each call is printed and nothing is ever sold. Only a
// test's own call of ReceiveCallBack stands for the store's "yes".
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("activity: " + methodName + " (the store sells nothing here)");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string m_ClassName;

        public AndroidJavaClass(string className)
        {
            m_ClassName = className;
        }

        /// <summary>
        /// UnityPlayer.currentActivity is the activity; nothing else is there.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : class
        {
            if (m_ClassName == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return new AndroidJavaObject() as T;
            return null;
        }
    }
}
