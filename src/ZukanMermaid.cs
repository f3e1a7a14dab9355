/*
 * Each AnimChange call plays the SE on "MermaidSE", advances animnumber through 1 to 13 with 13
 * wrapping to 1, and loops the animation mapped to the new value. Unlike ZukanChou, no step
 * depends on stage clear counts.
 */
using UnityEngine;
using Spine.Unity;

public class ZukanMermaid : MonoBehaviour
{
    SkeletonAnimation skelanim;

    /// <summary>
    /// Start sets no animation, and the increment comes before the switch, so the first press shows
    /// step 2, "aisatu".
    /// </summary>
    public int animnumber = 1;

    AudioSource audioS;

    void Start()
    {
        skelanim = this.GetComponent<SkeletonAnimation>();
        // Looked up by object name once at Start, so an object named "MermaidSE" must exist then.
        audioS = GameObject.Find("MermaidSE").GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    public void AnimChange()
    {
        // Play restarts the clip on each call, so rapid presses cut it off instead of layering it.
        audioS.Play();

        if (animnumber < 13)
        {
            animnumber++;
        }
        else if (animnumber == 13)
        {
            animnumber = 1;
        }


        switch (animnumber)
        {
            case 1:
                skelanim.AnimationState.SetAnimation(0, "dance1", true);
                break;

            case 2:
                skelanim.AnimationState.SetAnimation(0, "aisatu", true);
                break;

            case 3:
                skelanim.AnimationState.SetAnimation(0, "yobibue", true);
                break;

            case 4:
                skelanim.AnimationState.SetAnimation(0, "dance2", true);
                break;

            case 5:
                skelanim.AnimationState.SetAnimation(0, "dance3", true);
                break;

            case 6:
                skelanim.AnimationState.SetAnimation(0, "miss", true);
                break;

            case 7:
                skelanim.AnimationState.SetAnimation(0, "miss2", true);
                break;

            case 8:
                skelanim.AnimationState.SetAnimation(0, "yorokobi", true);
                break;

            case 9:
                skelanim.AnimationState.SetAnimation(0, "Clear", true);
                break;

            case 10:
                skelanim.AnimationState.SetAnimation(0, "kuturogi", true);
                break;

            case 11:
                skelanim.AnimationState.SetAnimation(0, "syoukai", true);
                break;

            case 12:
                skelanim.AnimationState.SetAnimation(0, "syoukai2", true);
                break;

            case 13:
                skelanim.AnimationState.SetAnimation(0, "swim", true);
                break;
        }
    }
}
