/*
 * Delegate type passing a VideoPlayer, its VideoProperty and four related GameObjects.
 */
using UnityEngine;
using UnityEngine.Video;

public delegate void MyEventHandler(VideoPlayer videoplayer, VideoProperty video, GameObject tips, GameObject ProgressBar, GameObject changeTV, GameObject save);
