// Stand-in for the Unity engine's audio: clips, sources that play them for their length, one-shot
// clips at a point, and clips loaded from the game's Resources folder (WAV files).
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }

        // The length of a WAV file: its data bytes over its bytes per second.
        internal static AudioClip FromWav(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            int byteRate = 0;
            for (int pos = 12; pos + 8 <= b.Length; pos += 8 + BitConverter.ToInt32(b, pos + 4))
            {
                string id = Encoding.ASCII.GetString(b, pos, 4);
                if (id == "fmt ") byteRate = BitConverter.ToInt32(b, pos + 16);
                if (id == "data") return new AudioClip { name = Path.GetFileNameWithoutExtension(path), length = (float)BitConverter.ToInt32(b, pos + 4) / byteRate };
            }
            throw new InvalidDataException("No audio data in " + path);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool mute;
        bool playing;
        double startedAt;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Engine.now - startedAt < clip.length); }
        }

        public void Play()
        {
            playing = true;
            startedAt = Engine.now;
        }

        public void Stop() { playing = false; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(go, clip.length);
        }
    }

    public static class Resources
    {
        // Audio clips only: the WAV files of Resources/<path> beside the program, by name.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.wav").OrderBy(f => f, StringComparer.Ordinal).Select(f => (T)(Object)AudioClip.FromWav(f)).ToArray();
        }
    }
}
