/*
 * A tap on this model (宝箱), while enabled, plays the animations of the target it stands on.
 */
public class NewYears_Baoxiang : Interactive
{
    protected override void OnHit(DefaultTrackableEventHandler target)
    {
        target.PlayAnimations();
    }
}
