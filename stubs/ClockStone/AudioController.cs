// Stands in for ClockStone Audio Toolkit (AudioController): nothing sounds, each play/stop is logged with its category volume.
using System.Collections.Generic;
using UnityEngine;

namespace ClockStone
{
    public class AudioCategory { public float Volume = 1; }

    public class AudioObject { public float volume = 1; }

    public static class AudioController
    {
        static readonly Dictionary<string, AudioCategory> categories = new Dictionary<string, AudioCategory>();

        public static AudioCategory GetCategory(string name)
        {
            if (!categories.TryGetValue(name, out var c)) categories[name] = c = new AudioCategory();
            return c;
        }

        public static AudioObject Play(string audioID)
        {
            // Only logs the ID and the category volume; the real AudioController plays the audio
            // item with this ID.
            Debug.Log("AudioController.Play " + audioID + " sound=" + GetCategory("sound").Volume);
            return new AudioObject();
        }

        public static AudioObject PlayMusic(string audioID, float volume)
        {
            Debug.Log("AudioController.PlayMusic " + audioID + " volume=" + volume + " music=" + GetCategory("music").Volume);
            return new AudioObject { volume = volume };
        }

        public static void Stop(string audioID) => Debug.Log("AudioController.Stop " + audioID + " sound=" + GetCategory("sound").Volume);
    }
}
