/*
 * Delegate type passing a VideoPlayer, its VideoProperty and four related GameObjects.
 */
using UnityEngine;
using UnityEngine.Video;

public delegate void MyEventHandler(VideoPlayer videoplayer, VideoProperty v, GameObject tips, GameObject ProgressBar, GameObject btna, GameObject btnb);
