/*
 * The Singapore cup's TV: MainController hands it the player and the videos (MyEvent). It downloads the
 * current video into the cache and plays it; a tap on ChangeTV goes to the next video, a tap on Save
 * hands the current video's file to MainController.callback (0 when it is there, 1 when it is missing).
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Video;

public class Touchs : MonoBehaviour
{
    private VideoPlayer player;
    private VideoProperty video;
    private GameObject tips;
    private GameObject progressBar;
    private GameObject changeTV;
    private GameObject save;
    private int current;

    private void Awake()
    {
        MainController.MyEvent += Init;
    }

    private void OnDestroy()
    {
        MainController.MyEvent -= Init;
    }

    private void Init(VideoPlayer player, VideoProperty video, GameObject tips, GameObject progressBar, GameObject changeTV, GameObject save)
    {
        this.player = player;
        this.video = video;
        this.tips = tips;
        this.progressBar = progressBar;
        this.changeTV = changeTV;
        this.save = save;
        current = 0;
        StartCoroutine(PlayCurrent());
    }

    private string CurrentFile
    {
        get { return ConstantValue.SingaporeFileLocalPath + Path.GetFileName(video.videoAList[current]); }
    }

    private IEnumerator PlayCurrent()
    {
        string file = CurrentFile;
        tips.SetActive(true);
        progressBar.SetActive(true);
        yield return DownLoadBundleHelper.Inst.DownLoadFile(video.videoAList[current], file, percent =>
        {
            progressBar.GetComponent<TextMesh>().text = (int)percent + "%";
        });
        tips.SetActive(false);
        progressBar.SetActive(false);

        if (File.Exists(file))
        {
            player.url = file;
            player.Play();
        }
    }

    private void Update()
    {
        if (video == null || !Input.GetMouseButtonDown(0))
        {
            return;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit))
        {
            return;
        }

        if (hit.collider.gameObject == changeTV)
        {
            current = (current + 1) % video.videoAList.Length;
            StartCoroutine(PlayCurrent());
        }
        else if (hit.collider.gameObject == save)
        {
            MainController.callback(File.Exists(CurrentFile) ? 0 : 1, CurrentFile);
        }
    }
}
