/*
 * A tap on this model (雪人), while enabled, plays the animations of the target it stands on.
 */
public class Christmas_SnowMan : Interactive
{
    protected override void OnHit(DefaultTrackableEventHandler target)
    {
        target.PlayAnimations();
    }
}
