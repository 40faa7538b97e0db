// Stand-in for the Unity engine's player loop: what the host (the example, the tests) calls to run
// frames, pause the app and start a new scene. Not part of Unity's scripting API.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1 / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static bool inFrame;

        public static int frameCount { get; private set; }

        /// <summary>
        /// One frame: Start where due, Update on enabled behaviours of active objects, then the
        /// coroutines that are due, then what was destroyed during the frame.
        /// </summary>
        public static void RunFrame()
        {
            frameCount++;
            inFrame = true;
            foreach (MonoBehaviour behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                behaviour.Send("Update");
            }
            foreach (MonoBehaviour behaviour in Running())
            {
                foreach (Coroutine coroutine in behaviour.coroutines.ToList().Where(c => c.Due))
                {
                    coroutine.Step();
                    if (coroutine.done)
                    {
                        behaviour.coroutines.Remove(coroutine);
                    }
                }
            }
            inFrame = false;
            foreach (Object obj in toDestroy.ToList())
            {
                DestroyNow(obj);
            }
            toDestroy.Clear();
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        /// <summary>
        /// The app is paused or resumed: OnApplicationPause(bool) on every running behaviour.
        /// </summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in Running())
            {
                behaviour.Send("OnApplicationPause", paused);
            }
        }

        /// <summary>
        /// Destroys every object and starts again at frame 0, with the services' stand-ins as new.
        /// </summary>
        public static void NewScene()
        {
            foreach (GameObject obj in objects.Where(o => o.transform.parent == null).ToList())
            {
                DestroyNow(obj);
            }
            frameCount = 0;
            toDestroy.Clear();
            Application.platform = RuntimePlatform.IPhonePlayer;
            Social.localUser = new SocialPlatforms.LocalUser();
            Social.scores.Clear();
            StandIns.Reset();
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.enabled && !b.destroyed).ToList();

        internal static void Destroy(Object obj)
        {
            if (inFrame)
            {
                toDestroy.Add(obj);
            }
            else
            {
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in gameObject.components.ToList())
                {
                    DestroyNow(component);
                }
                gameObject.transform.parent = null;
                objects.Remove(gameObject);
            }
            else if (obj is MonoBehaviour behaviour && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.Deactivate();
                behaviour.Send("OnDestroy");
            }
            obj.destroyed = true;
        }
    }
}
