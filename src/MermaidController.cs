/*
 * Drives a Spine-animated character. Start lowers it by ToujyouKyori and loops "swim";
 * FirstMoveStart raises it back and then plays a greeting, a whistle animation with a sound, and
 * the looping dance. Update polls CliCon.Miss, and MotionBool lets only one miss reaction run at a
 * time. Every animation goes on track 0, so each SetAnimation replaces whatever an earlier
 * coroutine set.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;

public class MermaidController : MonoBehaviour
{
    Transform tra;

    SkeletonAnimation skelanim;

    public float ToujyouKyori;

    public ClickController CliCon;

    AudioSource audioS;
    public AudioClip Sound1;

    public string danceanime="dance1";

    /// <summary>
    /// Gate for miss reactions: MissMotion and Yobibue set it false and set it true again when they
    /// return to the dance.
    /// </summary>
    public bool MotionBool = true;

    /// <summary>
    /// Alternates between 1 and 2, so consecutive misses play "miss" then "miss2". Any other value
    /// plays neither but still waits and returns to the dance.
    /// </summary>
    public int MissMotionNumber = 1;

    void Start()
    {
        tra = this.GetComponent<Transform>();
        audioS = this.GetComponent<AudioSource>();
        skelanim = this.GetComponent<SkeletonAnimation>();
        skelanim.AnimationState.SetAnimation(0, "swim", true);
        tra.position = new Vector3(tra.position.x, tra.position.y - ToujyouKyori, tra.position.z);
    }

    void Update()
    {
        // While Miss stays true, a new MissMotion starts each time the previous one reopens the
        // gate.
        if(CliCon.Miss&&MotionBool)
        {
            MotionBool = false;
            StartCoroutine(MissMotion());
        }
    }

    public void FirstMoveStart()
    {
        StartCoroutine(FirstMove());
    }

    IEnumerator FirstMove()
    {
        yield return new WaitForSeconds(1);

        float time = 0;
        float x = 0;
        Vector3 ToujyouIti = new Vector3(tra.position.x, tra.position.y + ToujyouKyori, tra.position.z);
        Vector3 NowPosition = tra.position;

        while (time < 2)
        {
            time += Time.deltaTime;
            // The clamp puts the final frame exactly on the target when time overshoots 2. For
            // example, at time 1 x is 0.5, which is halfway.
            x = Mathf.Clamp01(time / 2);
            tra.position = Vector3.Lerp(NowPosition, ToujyouIti, x);
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(0.5f);

        skelanim.AnimationState.SetAnimation(0, "aisatu", false);

        yield return new WaitForSeconds(1.8f);

        skelanim.AnimationState.SetAnimation(0, "yobibue", true);
        StartCoroutine(Sound());

        yield return new WaitForSeconds(1.8f);

        skelanim.AnimationState.SetAnimation(0, danceanime, true);

    }

    IEnumerator MissMotion()
    {
        if(MissMotionNumber==1)
        {
            skelanim.AnimationState.SetAnimation(0, "miss", false);
            MissMotionNumber = 2;
        }
        else if (MissMotionNumber == 2)
        {
            skelanim.AnimationState.SetAnimation(0, "miss2", false);
            MissMotionNumber = 1;
        }
        yield return new WaitForSeconds(1.7f);
        skelanim.AnimationState.SetAnimation(0, danceanime, true);
        MotionBool = true;
    }

    public void YobibueStart()
    {
        StartCoroutine(Yobibue());
        // StartCoroutine runs Yobibue only up to its first wait, so the gate is closed for the
        // whole sequence.
        MotionBool = false;
    }

    IEnumerator Yobibue()
    {
        yield return new WaitForSeconds(2.2f);
        skelanim.AnimationState.SetAnimation(0, "yorokobi", true);
        yield return new WaitForSeconds(1.8f);
        skelanim.AnimationState.SetAnimation(0, "yobibue", true);
        StartCoroutine(Sound());
        yield return new WaitForSeconds(1.8f);
        skelanim.AnimationState.SetAnimation(0, danceanime, true);
        MotionBool = true;
    }

    IEnumerator Sound()
    {
        // Waits 0.7 s, so the clip starts that far into the whistle animation.
        yield return new WaitForSeconds(0.7f);
        audioS.PlayOneShot(Sound1);
    }

    public void PerfectMotionStart()
    {
        StartCoroutine(PerfectMotion());
    }

    /// <summary>
    /// Leaves MotionBool as it is, so a later miss can still replace the "Clear" loop.
    /// </summary>
    IEnumerator PerfectMotion()
    {
        skelanim.AnimationState.SetAnimation(0, "yorokobi", false);
        yield return new WaitForSeconds(1.9f);
        skelanim.AnimationState.SetAnimation(0, "Clear", true);
    }
}
