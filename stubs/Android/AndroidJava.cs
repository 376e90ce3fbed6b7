// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject) -
// not the real engine code. There is no phone: nothing reaches Java. Written from how src/ uses
// it:
//   AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
//   AndroidJavaObject ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
//   ajc.Call("Method", args...);
// Each GetStatic and Call is recorded in AndroidJavaObject.Calls (kind, class name, member,
// arguments) so a test can see what the game asked of the device. Nothing is ever answered:
// GetStatic<AndroidJavaObject> gives a stand-in object (so calls on it are recorded too) and any
// other GetStatic<T> gives default(T); Call returns nothing. So no Java-side callback (e.g. a
// reward after a video ad) ever happens.
//
// The object given by GetStatic<AndroidJavaObject>(field) has class name "<class>.<field>", e.g.
// "com.unity3d.player.UnityPlayer.currentActivity".
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>One recorded use of the Java bridge.</summary>
    public sealed class AndroidJavaCall
    {
        /// <summary>"GetStatic" or "Call".</summary>
        public readonly string Kind;

        /// <summary>Class name of the Java object or class used.</summary>
        public readonly string ClassName;

        /// <summary>Field name (GetStatic) or method name (Call).</summary>
        public readonly string Member;

        /// <summary>Arguments as passed (empty for GetStatic). A string[] passed alone is the array itself.</summary>
        public readonly object[] Args;

        public AndroidJavaCall(string kind, string className, string member, object[] args)
        {
            Kind = kind;
            ClassName = className;
            Member = member;
            Args = args ?? new object[0];
        }

        public override string ToString()
        {
            return Kind + " " + ClassName + "." + Member + "(" + string.Join(", ", Args) + ")";
        }
    }

    /// <summary>A Java object reached through the bridge. Records every use in Calls.</summary>
    public class AndroidJavaObject
    {
        /// <summary>Every GetStatic and Call made so far, oldest first. Tests may Clear() it.</summary>
        public static readonly List<AndroidJavaCall> Calls = new List<AndroidJavaCall>();

        private readonly string _className;

        internal AndroidJavaObject(string className, bool unused)
        {
            _className = className;
        }

        /// <summary>Java class name this object stands for.</summary>
        public string ClassName
        {
            get { return _className; }
        }

        /// <summary>Records a call of a Java method returning nothing. Nothing runs.</summary>
        public void Call(string methodName, params object[] args)
        {
            Calls.Add(new AndroidJavaCall("Call", _className, methodName, args));
        }

        /// <summary>
        /// Records the read of a static field. For T = AndroidJavaObject gives a stand-in object of
        /// class "&lt;class&gt;.&lt;field&gt;"; for any other T gives default(T).
        /// </summary>
        public T GetStatic<T>(string fieldName)
        {
            Calls.Add(new AndroidJavaCall("GetStatic", _className, fieldName, null));
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(_className + "." + fieldName, false);
            return default(T);
        }
    }

    /// <summary>A Java class reached through the bridge (for its static members).</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false)
        {
        }
    }
}
