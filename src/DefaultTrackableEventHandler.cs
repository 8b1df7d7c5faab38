/*
 * Reacts to a Vuforia image target on the same GameObject being found or lost. When the target is
 * seen, it records the target name, sets a static flag for the recognised card or banknote and
 * starts its sound. For the two GP cards it also starts animations or particle effects chosen by
 * MainController.Model_Type, then enables every renderer, collider and canvas beneath it. When
 * tracking drops it clears the flag, stops sound and animations, and hides and stops everything
 * again. Start must run first to register this instance for callbacks, and OnDestroy undoes that.
 * The static fields are shared by every instance, so they hold whatever the latest event from any
 * target wrote.
 */
using UnityEngine;
using Vuforia;
using System.Collections.Generic;

/// <summary>
/// One instance sits on each image target, and Start, OnDestroy and the found and lost hooks are
/// virtual so a subclass can extend them.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour,
                                            ITrackableEventHandler
{
    #region PROTECTED_MEMBER_VARIABLES

    /// <summary>
    /// Set in Start from this GameObject; if there is none it stays null, and no tracking callbacks
    /// ever reach this handler.
    /// </summary>
    protected TrackableBehaviour mTrackableBehaviour;

    /// <summary>
    /// Shared by all targets: it becomes true after any found event and false only after a lost
    /// event.
    /// </summary>
    public static bool IsFound;

    /// <summary>
    /// Per-target flags, each set or cleared only by the switch case matching that target name;
    /// being public and static, other scripts can read which card is in view.
    /// </summary>
    public static bool IsFound_black;
    public static bool IsFound_white;
    public static bool IsFound_Singapore;
    public static bool IsFound_Singapore50;
    public static bool IsFound_RedPacket;
    public static bool IsFound_RMB100;
    public static bool IsFound_RMB50;
    public static bool IsFound_RMB10;
    public static bool IsFound_RMB20;
    private GameObject Input_black;
    private GameObject Input_white;

    /// <summary>
    /// Name of the most recently found target; this class resets it only in Start and never on
    /// loss, so it can still name a card that has left the view.
    /// </summary>
    public static string CurrentTrackableName;

    //切换卡片种类信息。


    private static Dictionary<string, int> IsBlack = new Dictionary<string, int>()
    {
        //擦除
        { "GP_White1",1 },
          //电子书-成人
        { "GP_White2",2 },
        //电子书-青少年
        { "GP_White3",3 },
        //词句馆
        { "GP_White4",4 },
        //EFL平台
        { "GP_White5",5 },
        //微课
        { "GP_White6",6 },
        //1音标影子
        { "GP_Black1",100 },
        //2电子书-成人
        { "GP_Black2",200 },
        //3电子书-青少年
        { "GP_Black3",300 },
        //4词句馆
        { "GP_Black4",400 },
        //5EFL平台
        { "GP_Black5",500 },
        //6微课
        { "GP_Black6",600 }
    };
    /// <summary>
    /// Gives three white cards a second code, 22 to 24, separate from the 2 to 4 they have in
    /// IsBlack.
    /// </summary>
    private static Dictionary<string, int> IsWhite = new Dictionary<string, int>()
    {
        //电子书-成人
        { "GP_White2",22 },
        //电子书-青少年
        { "GP_White3",23 },
         //词句馆
        { "GP_White4",24 }
    };


    /// <summary>
    /// Book box names map to consecutive codes starting at 200, so BOX-05 maps to 204.
    /// </summary>
    private static Dictionary<string, int> Allbooks = new Dictionary<string, int>()
    {
        //普通单词书
        { "BOX-01",200 },
        //新概念英语
        { "BOX-02",201 },
        //单词大本营
        { "BOX-03",202 },
        //发音圣经
        { "BOX-04",203 },
        //新课标核心词
        { "BOX-05",204 },
        //雅思核心词
        { "BOX-06",205 },
        //六级核心词
        { "BOX-07",206 },
        //四级核心词
        { "BOX-08",207 }
    };




    /// <summary>
    /// Codes run from 10 to 15 in key order, one per numbered suffix, so GP_Black3-04 maps to 13.
    /// </summary>
    private static Dictionary<string, int> Pronounclist = new Dictionary<string, int>()
    {
        //普音-元音
        { "GP_Black3-01",10 },
        //普音-辅音
        { "GP_Black3-02",11 },
        //普音-单词拼读
        { "GP_Black3-03",12 },
        //普音-元音字母
        { "GP_Black3-04",13 },
        //普音-辅音字母
        { "GP_Black3-05",14 },
        //普音-字母拼读
        { "GP_Black3-06",15 }

    };
    #endregion // PROTECTED_MEMBER_VARIABLES

    #region UNITY_MONOBEHAVIOUR_METHODS


    /// <summary>
    /// Registering is what makes Vuforia call OnTrackableStateChanged; without a TrackableBehaviour
    /// on this GameObject the handler receives no events.
    /// </summary>
    protected virtual void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
        // The field is static, so the name is cleared for every handler each time any instance
        // starts.
        CurrentTrackableName = string.Empty;
    }

    /// <summary>
    /// Unregisters so the TrackableBehaviour no longer calls into a handler that has been
    /// destroyed.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.UnregisterTrackableEventHandler(this);
        }
    }



    #endregion // UNITY_MONOBEHAVIOUR_METHODS
    #region PUBLIC_METHODS

    /// <summary>
    /// 识别卡片触发代码
    /// </summary>
    /// <param name="previousStatus"></param>
    /// <param name="newStatus"></param>
    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        // Any of the three visible statuses counts as found, including EXTENDED_TRACKED, where
        // Vuforia keeps estimating the pose after the target leaves the view.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
            CurrentTrackableName = mTrackableBehaviour.TrackableName;


            // Names not listed here skip straight to OnTrackingFound, so their content is shown
            // with no sound, animation or flag.
            switch (mTrackableBehaviour.TrackableName)
            {
                case "GP_White1":
                    IsFound_white = true;
                    // GetComponentInChildren checks this object and then its active children and
                    // returns the first match, so only one AudioSource plays even if several
                    // exist.
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    // Model_Type is compared as a string; a value outside "0" to "6" starts
                    // nothing mode-specific, though the sound above has already begun.
                    switch (MainController.Model_Type)
                    {
                        //擦除
                        case "0":
                            PlayAnimations();
                            break;
                        //电子书-成人
                        case "1":
                            PlayAnimations();
                            break;
                        //电子书-青少年
                        case "2":
                            PlayChristmas2();
                            break;
                        //词句馆
                        case "3":
                            break;
                        //EFL平台
                        case "4":
                            break;
                        //微课
                        case "5":
                            PlayAnimations();
                            break;
                        //成人教材
                        case "6":
                            break;
                    }
                    break;
                // Uses the same modes as the white card but adds snow effects, and its sound
                // starts after the mode effects rather than before. For example, Model_Type "2"
                // plays the three named animations, starts every particle system named Snow, and
                // then plays the first AudioSource.
                case "GP_Black1":
                    IsFound_black = true;
                    switch (MainController.Model_Type)
                    {
                        //音标影子卡片
                        case "0":
                            PlayAnimations();
                            break;
                        //电子书-成人
                        case "1":
                            PlayAnimations();
                            break;
                        //电子书-青少年
                        case "2":
                            PlayChristmas2();
                            PlayEffect_Christmas1();
                            break;
                        //词句馆
                        case "3":
                            PlayEffect_Christmas2();
                            break;
                        //EFL平台
                        case "4":
                            break;
                        //微课
                        case "5":
                            print("宝箱");
                            PlayAnimations();
                            break;
                        //成人教材
                        case "6":
                            break;
                    }
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    break;
                case "SINGAP":
                    IsFound_Singapore = true;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    // Only Animation components on active objects are found here; Animator
                    // components on this target are not started.
                    Animation[] animations = transform.GetComponentsInChildren<Animation>();
                    foreach (Animation anim in animations)
                    {
                        anim.Play();
                    }
                    break;
                // Banknote targets only set their flag and play one sound; their models become
                // visible through OnTrackingFound below.
                case "RMB100":
                    IsFound_RMB100 = true;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    break;
                case "RMB50":
                    IsFound_RMB50 = true;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    break;
                case "RMB10":
                    IsFound_RMB10 = true;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    break;
                case "Singapore50":
                    IsFound_Singapore50 = true;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    break;
                case "RMB20":
                    IsFound_RMB20 = true;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    break;
                case "RedPacket":
                    IsFound_RedPacket = true;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Play();
                    }
                    break;
            }
            // Runs after sound and animations have started, so the content is enabled in the same
            // callback in which they begin.
            OnTrackingFound();
            IsFound = true;
        }
        else if ((previousStatus == TrackableBehaviour.Status.DETECTED ||
                  previousStatus == TrackableBehaviour.Status.TRACKED ||
                  previousStatus == TrackableBehaviour.Status.EXTENDED_TRACKED) &&
                 newStatus == TrackableBehaviour.Status.NOT_FOUND)
        {
            // Loss is handled here from any of the three visible statuses.
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");


            // Card cases stop every Animation and the sound, banknote cases stop only the sound,
            // and unknown names are only hidden.
            switch (mTrackableBehaviour.TrackableName)
            {
                //音标卡片
                case "GP_White1":
                    IsFound_white = false;
                    Animation[] whiteAnimations = GetComponentsInChildren<Animation>();
                    foreach (Animation anim in whiteAnimations)
                    {
                        anim.Stop();
                    }
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        print("暂停");
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "GP_Black1":
                    IsFound_black = false;
                    Animation[] blackAnimations = GetComponentsInChildren<Animation>();
                    foreach (Animation anim in blackAnimations)
                    {
                        anim.Stop();
                    }
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        print("暂停");
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "SINGAP":
                    IsFound_Singapore = false;
                    Animation[] singaporeAnimations = GetComponentsInChildren<Animation>();
                    foreach (Animation anim in singaporeAnimations)
                    {
                        anim.Stop();
                    }
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "RMB100":
                    IsFound_RMB100 = false;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "RMB50":
                    IsFound_RMB50 = false;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "RMB10":
                    IsFound_RMB10 = false;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "Singapore50":
                    IsFound_Singapore50 = false;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "RMB20":
                    IsFound_RMB20 = false;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;
                case "RedPacket":
                    IsFound_RedPacket = false;
                    if (GetComponentInChildren<AudioSource>() != null)
                    {
                        GetComponentInChildren<AudioSource>().Stop();
                    }
                    break;

            }
            // IsFound goes false even if another target is still visible, because the flag is
            // shared by all handlers.
            OnTrackingLost();
            IsFound = false;
        }
        else
        {
            // Every other transition only hides the content and leaves the per-target flags,
            // IsFound and the audio as they were.
            OnTrackingLost();
        }
    }
    #endregion // PUBLIC_METHODS

    #region PROTECTED_METHODS

    /// <summary>
    /// Passing true includes components on inactive children, but only the components are enabled;
    /// inactive GameObjects stay inactive.
    /// </summary>
    protected virtual void OnTrackingFound()
    {
        var meshRendererComponents = GetComponentsInChildren<MeshRenderer>(true);
        var rendererComponents = GetComponentsInChildren<Renderer>(true);
        var colliderComponents = GetComponentsInChildren<Collider>(true);
        var canvasComponents = GetComponentsInChildren<Canvas>(true);

        // Enable rendering:
        foreach (var component in meshRendererComponents)
        {
            component.enabled = true;
        }
        foreach (var component in rendererComponents)
        {
            component.enabled = true;
        }

        // Enable colliders:
        foreach (var component in colliderComponents)
        {
            component.enabled = true;
        }

        // Enable canvas':
        foreach (var component in canvasComponents)
        {
            component.enabled = true;
        }

    }


    /// <summary>
    /// Mirrors OnTrackingFound and also stops every particle system; OnTrackingFound does not
    /// restart them, so effects come back only through the PlayEffect methods.
    /// </summary>
    protected virtual void OnTrackingLost()
    {
        var meshRendererComponents = GetComponentsInChildren<MeshRenderer>(true);
        var rendererComponents = GetComponentsInChildren<Renderer>(true);
        var colliderComponents = GetComponentsInChildren<Collider>(true);
        var canvasComponents = GetComponentsInChildren<Canvas>(true);
        var particleSystems = GetComponentsInChildren<ParticleSystem>(true);
        // Disable rendering:
        foreach (var component in meshRendererComponents)
        {
            component.enabled = false;
        }
        foreach (var component in rendererComponents)
        {
            component.enabled = false;
        }

        // Disable colliders:
        foreach (var component in colliderComponents)
        {
            component.enabled = false;
        }

        // Disable canvas':
        foreach (var component in canvasComponents)
        {
            component.enabled = false;
        }
        foreach (var component in particleSystems)
        {
            component.Stop();
        }
    }
    #endregion // PROTECTED_METHODS

    #region Notable情景演示方式
    /// <summary>
    /// 播放动画代码
    /// </summary>
    public void PlayAnimations()
    {
        // Animation.Play with no argument plays each component's default clip.
        Animation[] animation = transform.GetComponentsInChildren<Animation>();
        foreach (Animation anim in animation)
        {
            anim.Play();
        }

        // Every Animator on this object or its active children is told to play the state named
        // kaishi.
        Animator[] animator = transform.GetComponentsInChildren<Animator>();
        foreach (Animator anim in animator)
        {
            anim.Play("kaishi");
        }
    }
    /// <summary>
    /// 播放圣诞效果
    /// </summary>
    public void PlayChristmas2()
    {
        Animation[] animation = transform.GetComponentsInChildren<Animation>();
        foreach (Animation anim in animation)
        {
            // GameObject names are matched exactly and case-sensitively, and other Animations are
            // left as they are.
            if (anim.name.Equals("Small_SnowMan") || anim.name.Equals("Windmill") || anim.name.Equals("Big_SnowMan"))
            {
                anim.Play();
            }
        }
    }
    /// <summary>
    /// 侧击效果
    /// </summary>
    public void PlayEffect()
    {
        // Includes inactive objects and works in hierarchy order: any system named exactly
        // Hit_Effect is stopped and every other one is played.
        ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            if (particleSystem.name.Equals("Hit_Effect"))
            {
                particleSystem.Stop();
            }
            else
            {
                particleSystem.Play();
            }
        }
    }
    /// <summary>
    /// 圣诞效果
    /// </summary>
    public void PlayEffect_Christmas1()
    {
        // Starts only systems named exactly Snow, including ones on inactive children; all others
        // keep their current state.
        ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            if (particleSystem.name.Equals("Snow"))
            {
                particleSystem.Play();
            }
        }
    }
    /// <summary>
    /// 圣诞效果
    /// </summary>
    public void PlayEffect_Christmas2()
    {
        // Called for GP_Black1 in Model_Type "3"; it starts every system named exactly Snow and
        // leaves the rest alone.
        ParticleSystem[] particleSystems = transform.GetComponentsInChildren<ParticleSystem>(true);
        foreach (ParticleSystem particleSystem in particleSystems)
        {
            if (particleSystem.name.Equals("Snow"))
            {
                particleSystem.Play();
            }
        }
    }
    #endregion
}
