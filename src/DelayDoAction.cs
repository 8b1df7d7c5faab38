/*
 * Keeps a button or a collider from taking clicks for a while.
 */
using System.Collections;
using FairyGUI;
using UnityEngine;

public class DelayDoAction
{
    public static IEnumerator PreventDuplicateClicks_Btn(float seconds, GObject btn)
    {
        btn.touchable = false;
        yield return new WaitForSeconds(seconds);
        btn.touchable = true;
    }

    public static IEnumerator PreventDuplicateClicks(float seconds, GameObject obj)
    {
        Collider collider = obj.GetComponent<Collider>();
        collider.enabled = false;
        yield return new WaitForSeconds(seconds);
        collider.enabled = true;
    }
}
