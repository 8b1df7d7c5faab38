/*
 * A tap on this model (圣诞老人), while enabled, plays the animations of the target it stands on.
 */
public class Christmas_SantaRide : Interactive
{
    protected override void OnHit(DefaultTrackableEventHandler target)
    {
        target.PlayAnimations();
    }
}
