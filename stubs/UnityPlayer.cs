// Stand-in for Unity's Android player: the current activity, UnitySendMessage, and the frame loop
// that Unity runs on a device.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject(typeof(UnityPlayerActivity), new UnityPlayerActivity());

        private static readonly Queue<string[]> messages = new Queue<string[]>();

        // Queues the message; the next frame delivers it to the named GameObject
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            messages.Enqueue(new string[] { objectName, methodName, message });
        }

        // Runs one frame: the clock moves on by the seconds given, the touches begin, the queued messages
        // are delivered, then Update and the coroutines whose wait is over run
        public static void Frame(float seconds, params Vector2[] touches)
        {
            Time.realtimeSinceStartup += seconds;
            Input.touches = touches;
            for (int n = messages.Count; n > 0; n--)
            {
                string[] message = messages.Dequeue();
                // Reaches every object of that name, inactive ones too; Unity delivers to one
                // active object found by name.
                foreach (GameObject go in GameObject.live.Where(g => g.name == message[0]).ToArray())
                {
                    foreach (Component component in go.GetComponents<MonoBehaviour>())
                    {
                        component.Send(message[1], message[2]);
                    }
                }
            }
            MonoBehaviour[] behaviours = GameObject.live.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Send("Update");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.ResumeCoroutines();
            }
        }
    }

    public class UnityPlayerActivity
    {
        public AndroidJavaObject getWindow()
        {
            return new AndroidJavaObject(typeof(object), new object());
        }
    }
}
