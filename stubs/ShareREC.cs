/*
 * Stand-in for the ShareREC screen recorder plug-in: a recorder that keeps its clips as files under the
 * data folder (ShareREC/<id>.mp4, a placeholder, nothing is captured) and calls the stopped handler on stop.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace cn.sharerec
{
    public static class ShareREC
    {
        private static long recording;
        public static Action OnRecorderStoppedHandler;

        private static string Folder { get { return Path.Combine(Application.persistentDataPath, "ShareREC"); } }

        public static bool IsAvailable() { return true; }

        public static void StartRecorder()
        {
            recording = DateTime.UtcNow.Ticks;
            Console.WriteLine("[recorder] start");
        }

        public static void PauseRecorder() { Console.WriteLine("[recorder] pause"); }
        public static void ResumeRecorder() { Console.WriteLine("[recorder] resume"); }

        public static void StopRecorder()
        {
            if (recording == 0) return;
            Directory.CreateDirectory(Folder);
            File.WriteAllText(GetLocalVideoPath(recording), "clip");
            recording = 0;
            Console.WriteLine("[recorder] stop");
            if (OnRecorderStoppedHandler != null) OnRecorderStoppedHandler();
        }

        public static long[] ListLocalVideos()
        {
            if (!Directory.Exists(Folder)) return new long[0];
            return Directory.GetFiles(Folder, "*.mp4").Select(f => long.Parse(Path.GetFileNameWithoutExtension(f))).OrderBy(id => id).ToArray();
        }

        public static string GetLocalVideoPath(long videoId) { return Path.Combine(Folder, videoId + ".mp4"); }
    }
}
