/*
 * A tap on this model (财神), while enabled, plays the animations of the target it stands on.
 */
public class NewYears_Caishen : Interactive
{
    protected override void OnHit(DefaultTrackableEventHandler target)
    {
        target.PlayAnimations();
    }
}
