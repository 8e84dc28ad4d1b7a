// Stand-in for MasterAudio (DarkTonic.MasterAudio), the sound plug-in, without an audio device: it keeps
// the mute state of the sounds and of the playlist, and prints each sound that it would play.
using System;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        /// <summary>Mutes the sound effects (the mixer), not the playlist.</summary>
        public static bool MixerMuted { get; set; }
        public static bool PlaylistMuted { get; private set; }
        public static string CurrentPlaylist { get; private set; }

        public static void PlaySoundAndForget(string soundName)
        {
            if (!MixerMuted) Console.WriteLine("[sound] " + soundName);
        }

        public static void StartPlaylist(string playlistName)
        {
            CurrentPlaylist = playlistName;
            Console.WriteLine("[playlist] " + playlistName + (PlaylistMuted ? " (muted)" : " playing"));
        }

        public static void MutePlaylist()
        {
            PlaylistMuted = true;
            Console.WriteLine("[playlist] muted");
        }

        public static void UnmutePlaylist()
        {
            PlaylistMuted = false;
            if (CurrentPlaylist != null) Console.WriteLine("[playlist] " + CurrentPlaylist + " playing");
        }
    }
}
