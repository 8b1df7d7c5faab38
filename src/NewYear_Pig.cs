/*
 * The New Year pig: MainController hands it the red packet (MEvent_s), and a tap on the pig shows it.
 */
using UnityEngine;

public class NewYear_Pig : Interactive
{
    private GameObject redPacket;

    private void Awake()
    {
        MainController.MEvent_s += SetRedPacket;
    }

    private void OnDestroy()
    {
        MainController.MEvent_s -= SetRedPacket;
    }

    private void SetRedPacket(GameObject obj)
    {
        redPacket = obj;
    }

    protected override void OnHit(DefaultTrackableEventHandler target)
    {
        if (redPacket != null)
        {
            redPacket.SetActive(true);
        }
    }
}
