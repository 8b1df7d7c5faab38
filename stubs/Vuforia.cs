/*
 * Stand-in for the Vuforia plug-in: an image target's TrackableBehaviour telling its handlers each new
 * status (the host sets it through SetStatus), and the camera device printing what it is told.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public string TrackableName;
        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }
        public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler) { return handlers.Remove(handler); }

        // Stand-in only: what the camera now sees of this target.
        public void SetStatus(Status status)
        {
            Status previous = CurrentStatus;
            CurrentStatus = status;
            foreach (ITrackableEventHandler handler in handlers.ToArray()) handler.OnTrackableStateChanged(previous, status);
        }
    }

    public class CameraDevice
    {
        public enum FocusMode { FOCUS_MODE_CONTINUOUSAUTO }

        public static CameraDevice Instance { get; } = new CameraDevice();

        public bool SetFlashTorchMode(bool on)
        {
            Console.WriteLine("[camera] torch " + (on ? "on" : "off"));
            return true;
        }

        public bool SetFocusMode(FocusMode mode)
        {
            Console.WriteLine("[camera] focus " + mode);
            return true;
        }
    }
}
