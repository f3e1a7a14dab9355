/*
 * Each Animchange call plays the SE on "ChouSE" and steps animnumber through 1 to 10, wrapping 10
 * back to 1, then loops the animation for the new value. Steps 4 to 7 depend on stage clear counts
 * in DataController.MyData. When a count is zero, that step is replaced by step 8.
 */
using UnityEngine;
using Spine.Unity;

public class ZukanChou : MonoBehaviour
{
    SkeletonAnimation skelanim;

    AudioSource audioS;

    public int animnumber = 1;

    void Start()
    {
        skelanim = this.GetComponent<SkeletonAnimation>();
        // Looked up by object name once at Start, so an object with that name must exist then.
        audioS = GameObject.Find("ChouSE").GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    public void Animchange()
    {
        // Play restarts the clip on each call, so rapid presses cut it off instead of layering it.
        audioS.Play();

        // The increment comes before the switch, so with the default 1 the first press shows step
        // 2.
        if (animnumber < 10)
        {
            animnumber++;
        }
        else if (animnumber == 10)
        {
            animnumber = 1;
        }


        switch (animnumber)
        {
            case 1:
                skelanim.AnimationState.SetAnimation(0, "dance1", true);
                break;

            case 2:
                skelanim.AnimationState.SetAnimation(0, "swimfast2", true);
                break;

            case 3:
                skelanim.AnimationState.SetAnimation(0, "pitipiti", true);
                break;

            case 4:
                if(DataController.MyData.ClearCountStage3>0)
                {
                    skelanim.AnimationState.SetAnimation(0, "dance2", true);
                }
                else
                {
                    // Jumping to 8 skips the remaining locked steps. From 3 with Stage3 uncleared,
                    // a press shows "kaiten" as step 8, and the next press shows step 9, "hannou".
                    animnumber = 8;
                    skelanim.AnimationState.SetAnimation(0, "kaiten", true);
                }
                break;

            case 5:
                if (DataController.MyData.ClearCountStage4 > 0)
                {
                    skelanim.AnimationState.SetAnimation(0, "dance4", true);
                }
                else
                {
                    animnumber = 8;
                    skelanim.AnimationState.SetAnimation(0, "kaiten", true);
                }
                break;

            case 6:
                // Reads the same Stage4 count as step 5, so steps 5 and 6 unlock together.
                if (DataController.MyData.ClearCountStage4 > 0)
                {
                    skelanim.AnimationState.SetAnimation(0, "dance4.5", true);
                }
                else
                {
                    animnumber = 8;
                    skelanim.AnimationState.SetAnimation(0, "kaiten", true);
                }
                break;

            case 7:
                if (DataController.MyData.ClearCountStage5 > 0)
                {
                    skelanim.AnimationState.SetAnimation(0, "dance3", true);
                }
                else
                {
                    animnumber = 8;
                    skelanim.AnimationState.SetAnimation(0, "kaiten", true);
                }
                break;

            case 8:
                skelanim.AnimationState.SetAnimation(0, "kaiten", true);
                break;

            case 9:
                skelanim.AnimationState.SetAnimation(0, "hannou", true);
                break;

            case 10:
                skelanim.AnimationState.SetAnimation(0, "miss", true);
                break;
        }
    }
}
