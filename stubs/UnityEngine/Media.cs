// Stand-in for the Unity engine: animators, sounds, cameras and videos, reported as a player would
// see and hear them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        readonly List<Clip> playing = new List<Clip>();

        sealed class Clip
        {
            public float length, start;
            public (float time, string method)[] events;
            public int next;
        }

        /// <summary>For the start: when the bool parameter turns true, the clip runs for its length and calls
        /// its events' methods on the scripts of this object at their times.</summary>
        public void BindClip(string boolParameter, float length, params (float time, string method)[] events) =>
            clips[boolParameter] = new Clip { length = length, events = events };

        /// <summary>
        /// Any name is accepted and stored here; Unity warns about parameters the controller
        /// doesn't define.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            if (value && !GetBool(name) && clips.TryGetValue(name, out var clip))
            {
                (clip.start, clip.next) = (Engine.time, 0);
                playing.Add(clip);
            }
            Set(name, value);
        }

        public void SetFloat(string name, float value) => Set(name, value);
        /// <summary>
        /// The trigger stays true until ResetTrigger, whereas in Unity a transition that uses it
        /// clears it.
        /// </summary>
        public void SetTrigger(string name) => Set(name, true);
        public void ResetTrigger(string name) => Set(name, false);
        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var value) ? (float)value : 0;

        void Set(string name, object value)
        {
            Report.Set(this, this.name + " " + name + " = ", parameters.GetValueOrDefault(name, value is bool ? false : 0f), value);
            parameters[name] = value;
        }

        internal void Tick()
        {
            foreach (var clip in playing.ToArray())
            {
                for (; clip.next < clip.events.Length && Engine.time - clip.start >= clip.events[clip.next].time - 0.001f; clip.next++)
                {
                    foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToArray()) Engine.Call(script, clip.events[clip.next].method);
                }
                if (Engine.time - clip.start >= clip.length - 0.001f) playing.Remove(clip);
            }
        }
    }

    public class AudioSource : Component
    {
        bool playing;

        public void Play()
        {
            Report.Event(name + " plays");
            playing = true;
        }

        public void Stop()
        {
            if (playing) Report.Event(name + " stops");
            playing = false;
        }
    }

    /// <summary>
    /// This stub Camera has none of Unity's Camera members.
    /// </summary>
    public class Camera : Component { }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component
    {
        /// <summary>Set by the start: a clip that does not loop stops by itself after length seconds.</summary>
        public bool isLooping;
        /// <summary>
        /// Writable float here; Unity's VideoPlayer.length is a read-only double.
        /// </summary>
        public float length;
        float started;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            started = Engine.time;
            Playing(true);
        }

        public void Stop() => Playing(false);

        void Playing(bool value)
        {
            Report.Set(this, name + " ", isPlaying ? "plays" : "stops", value ? "plays" : "stops");
            isPlaying = value;
        }

        internal void Tick()
        {
            if (isPlaying && !isLooping && Engine.time - started >= length - 0.001f) Stop();
        }
    }
}
