// Stand-in for Unity's Android bridge (AndroidJavaClass) and for the publisher's Java ad plug-in
// behind it: no Java runs here and nothing leaves the machine. Each call is one line of the
// trace ("android"). An ad shows and closes at once; a rewarded video ("playVideo") is watched to
// its end, which the plug-in reports as it does on the phone, by UnitySendMessage to the game's
// SDK object ("CytarenSdk", method "onVideoComplete"). A Java method that returns something
// returns Java's nothing: null, 0 or false.
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly string class_name;

        public AndroidJavaClass(string className)
        {
            class_name = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Engine.Trace("android", Describe(methodName, args));
            if (methodName == "playVideo") UnitySendMessage("CytarenSdk", "onVideoComplete", "");
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Engine.Trace("android", Describe(methodName, args));
            return default(ReturnType);
        }

        string Describe(string methodName, object[] args)
        {
            return class_name + "." + methodName + "(" + string.Join(", ", args) + ")";
        }

        /// <summary>
        /// Calls the method with one string on every script of the active object of that name, as
        /// Unity delivers a message from Java.
        /// </summary>
        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.Trace("android", "UnitySendMessage(" + objectName + ", " + methodName + ")");
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.Log("SendMessage: object " + objectName + " not found!");
                return;
            }
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(string) }, null);
                if (m == null) continue;
                try
                {
                    m.Invoke(c, new object[] { message });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
        }
    }
}
