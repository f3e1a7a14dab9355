/*
 * Slides the character in from 18 units right of its placed position over ToujyouJikan seconds
 * while "swimfast2" loops. It then switches to "dance1" and shows Button, which stays hidden
 * during the entrance.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;

public class ZukanIchiranChou : MonoBehaviour
{
    Transform tra;

    SkeletonAnimation skelanim;

    public float ToujyouJikan = 2.5f;

    public GameObject Button;

    void Start()
    {
        tra = this.GetComponent<Transform>();
        skelanim = this.GetComponent<SkeletonAnimation>();

        Button.SetActive(false);

        skelanim.AnimationState.SetAnimation(0, "swimfast2", true);
        // This offset is undone in Toujyou, so the slide ends at the position set in the scene.
        tra.position = new Vector3(tra.position.x + 18, tra.position.y, tra.position.z);

        StartCoroutine(Toujyou());
    }

    void Update()
    {

    }

    IEnumerator Toujyou()
    {
        float time = 0;
        float x = 0;

        Vector3 ToujyouIti = new Vector3(tra.position.x - 18, tra.position.y, tra.position.z);
        Vector3 NowPosition = tra.position;

        while (time < ToujyouJikan)
        {
            time += Time.deltaTime;
            // With the default 2.5, at 1.25 s x is 0.5 and the character is 9 units from its end
            // point.
            x = Mathf.Clamp01(time / ToujyouJikan);
            tra.position = Vector3.Lerp(NowPosition, ToujyouIti, x);
            yield return new WaitForEndOfFrame();
        }

        skelanim.AnimationState.SetAnimation(0, "dance1", true);

        Button.SetActive(true);
    }
}
