/*
 * A tap on this model, while enabled, plays the hit effect of the target it stands on.
 */
using UnityEngine;

public class Interactive : MonoBehaviour
{
    protected void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit) && hit.collider.transform.IsChildOf(transform))
            {
                OnHit(GetComponentInParent<DefaultTrackableEventHandler>());
            }
        }
    }

    protected virtual void OnHit(DefaultTrackableEventHandler target)
    {
        target.PlayEffect();
    }
}
