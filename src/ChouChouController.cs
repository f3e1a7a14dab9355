/*
 * Drives one butterfly: it slides in from one side, waits to be picked, reacts to the pair results
 * that ClickController publishes, and on a matching pair flies off and destroys itself. Start
 * moves it ToujyouKyori to one side and runs an entry coroutine, and only when that finishes does
 * the collider turn on and MissMotionBool become true. A touch from an object tagged Click marks
 * it Selected. Update then polls CliCon.Miss and CliCon.Seikai each frame and starts MissMotion or
 * SeikaiMotion, and the bool flags keep each reaction from restarting while the trigger is still
 * raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class ChouChouController : MonoBehaviour
{
    Transform tra;
    SkeletonAnimation skelanim;
    BoxCollider2D colli;

    /// <summary>
    /// Set by OnTriggerEnter2D when a Click-tagged object touches this butterfly; the success
    /// reaction plays only for butterflies with this set, and MissMotion can clear it again.
    /// </summary>
    public bool Selected;

    //クリックから情報を受け取りたい
    public ClickController CliCon;

    //初期の大きさ
    public float Scale;

    //蝶々の種類
    public string danceanime="dance1";
    
    //ミスモーションが動く可能性あるか
    public bool MissMotionBool=true;

    //成功モーションをする可能性あるか
    public bool SeikaiMotionBool=true;

    //登場向きが右?
    public bool Toujyoumuki=true;
    
    //登場距離
    public float ToujyouKyori=18;

    //登場時間
    public float ToujyouJikan=2.5f;

    //帰る座標左右設定 
    public Vector3 KaeriPointHidari=new Vector3(-2.2f,0,0);
    public Vector3 KaeriPointMigi=new Vector3(2.3f,0,0);


    //帰るときに反転を先にするか?
    public bool FuriMukiMigi=true;

    public bool KaeriIti=true;
    public float KaeriPointUe=8;




    /// <summary>
    /// Both direction branches test the same bool, so exactly one runs. Example with ToujyouKyori
    /// 18 and the butterfly placed at x 1: with Toujyoumuki true it starts at x 19 with positive x
    /// scale, and ToujyouMigi slides it back to x 1.
    /// </summary>
    void Start()
    {
        //初期化
        tra =this.GetComponent<Transform>();
        skelanim =GetComponent<SkeletonAnimation>();
        colli =GetComponent<BoxCollider2D>();

        //初期の大きさを取得
        Scale =Mathf.Abs(tra.localScale.x);

        //アニメーション最初は泳ぎ
        skelanim.AnimationState.SetAnimation(0,"swimfast2",true);

        //最初はボックスコライダー2Dオフ
        colli.enabled =false;

        //初期はミスモーションが動かないように
        MissMotionBool=false;

        //移動向きによる処理
        //右から左
        if(Toujyoumuki==true)
        {
            //初期位置設定
            tra.position=new Vector3(tra.position.x+ToujyouKyori,tra.position.y,tra.position.z);

            //反転させる
            tra.localScale =new Vector3(Scale,Scale,1);

            //当所動作
            StartCoroutine(ToujyouMigi());
        }
        //左から右
        if(Toujyoumuki==false)
        {
            //初期位置設定
            tra.position =new Vector3(tra.position.x-ToujyouKyori,tra.position.y,tra.position.z);

            //反転させる
            tra.localScale =new Vector3(-Scale,Scale,1);
            
            //当所動作
            StartCoroutine(ToujyouHidari());
        }

        
    }



    //効果音はすでにクリックの方ですぐに鳴らすようにした、よって、かんがえるひつようないしょりはない

    void Update()
    {
        //ミスモーション
        if(CliCon.Miss==true && MissMotionBool==true)
        {
            //ミスモーションを一回しかしない
            MissMotionBool=false;
            // The miss check has no Selected test, so every butterfly that has finished entering
            // and not yet succeeded plays the miss reaction on the same frame; clearing
            // MissMotionBool first keeps it from restarting while CliCon.Miss stays true for its
            // short 0.05 s.
            StartCoroutine(MissMotion());
        }

        //成功モーション
        if(CliCon.Seikai==true && SeikaiMotionBool==true && Selected==true)
        {
            //上の二行、二個ずつだがシンクロしてるわけではない

            //ミスモーションを出すことはなくなった成功したので
            MissMotionBool=false;

            //成功モーションを一回しかしない
            SeikaiMotionBool=false;

            //成功モーション起動
            StartCoroutine(SeikaiMotion());

        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Ignores further touches once selected; turning the collider off also stops more trigger
        // events until MissMotion turns it back on.
        if(collision.tag=="Click" && Selected==false)
        {
            skelanim.AnimationState.SetAnimation(0,"kaiten",true);

            colli.enabled=false; 

            Selected=true;

            //クリックコントローラーの現在触れている蝶々タイプをリセット、これがないと1体当たる直前に2体目に触れてしまう不具合が生じる
            CliCon.NowChouType="";

        }
    }    




    //右から左登場時
    IEnumerator ToujyouMigi()
    { 
    // The target is fixed once, ToujyouKyori to the left of the shifted start, which is where the
    // butterfly stood before Start moved it. Time is clamped to 0..1 so the last frame lands
    // exactly on the target; with ToujyouJikan 2.5, 1.25 s elapsed gives x 0.5, halfway.
    float time =0;
    float x =0;

    //最後の位置
    Vector3 ToujyouIti=new Vector3(tra.position.x-ToujyouKyori,tra.position.y,tra.position.z);

    //コルーチンの最初の位置を記録
    Vector3 NowPosition =tra.position; 
    while(time<ToujyouJikan)
    {
    time +=Time.deltaTime;
    x =Mathf.Clamp01(time/ToujyouJikan);

    tra.position=Vector3.Lerp(NowPosition,ToujyouIti,x);
    yield return new WaitForEndOfFrame();
    }    


    //ボックスコライダー用意
    colli.enabled=true; 

    // Only after the slide has finished does the butterfly accept touches and react to misses.
    MissMotionBool=true;
    skelanim.AnimationState.SetAnimation(0,danceanime,true);
    }

    //左から右登場時
    IEnumerator ToujyouHidari()
    { 
    // Mirror of ToujyouMigi, with the target ToujyouKyori to the right.
    float time =0;
    float x =0;

    //最後の位置
    Vector3 ToujyouIti=new Vector3(tra.position.x+ToujyouKyori,tra.position.y,tra.position.z);

    //コルーチンの最初の位置を記録
    Vector3 NowPosition =tra.position; 
    while(time<ToujyouJikan)
    {
    time +=Time.deltaTime;
    x =Mathf.Clamp01(time/ToujyouJikan);

    tra.position=Vector3.Lerp(NowPosition,ToujyouIti,x);
    yield return new WaitForEndOfFrame();
    }    


    //ボックスコライダー用意
    colli.enabled=true; 

    MissMotionBool=true;
    skelanim.AnimationState.SetAnimation(0,danceanime,true);
    }



    ///ミスモーション
    IEnumerator MissMotion()
    {
    // The 2 s wait covers the one-shot miss animation; ClickController keeps ClickKanou false
    // during it, because a miss there does not schedule clicking again.
    skelanim.AnimationState.SetAnimation(0,"miss",false);
    yield return new WaitForSeconds(2);

    


    //蝶々５のダンスアニメーション名修正アニメーションが見るに堪えないので2.5だったものを2に設定する
    //変数系の値をいじると、決められたアニメーションより変数を優先してしまうので個別分けが必要
    if(danceanime=="dance2.5")
    {
    skelanim.AnimationState.SetAnimation(0,"dance2",true);
    }
    else
    {
    skelanim.AnimationState.SetAnimation(0,danceanime,true);
    }



    MissMotionBool=true;

    //成功モーションが終わった後に動いて欲しいのでこの,bool
    if(SeikaiMotionBool==true)
    {
    // SeikaiMotionBool is still true only for butterflies that have not started their success
    // exit, so only those are released for picking again, with the collider back on.
    Selected=false;

    colli.enabled=true; 
    }

    // Every reacting butterfly makes these calls: the tiny nudge of the pointer makes its next
    // Update clear NowChouType, and clicking is enabled again after the miss pause.
    CliCon.HanteiChousei();
    CliCon.ClickKanouOn();
    }




    ////成功モーション用意
    IEnumerator SeikaiMotion()
    {
        // Exit timeline in seconds: 0.2 wait, 1 swim, 0.3 flip, 1 move, 0.3 flip, 1.3 confused
        // animation, 0.5 tilt, 2.5 rise, about 7.1 s in all before Destroy. Every Selected
        // butterfly starts it on the same frame.
        yield return new WaitForSeconds(0.2f);

        //swimにし、
        skelanim.AnimationState.SetAnimation(0,"swimfast2",true);
        yield return new WaitForSeconds(1f);

        //反転右向きの場合    
    if(FuriMukiMigi==true)
    {
        //今から強烈に反転させる演出
       float time =0;
       float x =0;
    
       //コルーチンの最初の大きさ見本の記録
       Vector3 NowScale =tra.localScale;

       // Each flip lerps from the current scale toward a sign chosen by the flag; positive x scale
       // is the one Start gives butterflies entering from the right.
       while(time<0.3f)
       {
       time +=Time.deltaTime;
       x =Mathf.Clamp01(time/0.3f);

       tra.localScale=Vector3.Lerp(NowScale,new Vector3(-Scale,Scale,1),x);
       yield return new WaitForEndOfFrame();
        }
    }
    //反転左向きの場合
    if(FuriMukiMigi==false)
    {
        //今から強烈に反転させる演出
       float time =0;
       float x =0;
    
       //コルーチンの最初の大きさ見本の記録
       Vector3 NowScale =tra.localScale;

       while(time<0.3f)
       {
       time +=Time.deltaTime;
       x =Mathf.Clamp01(time/0.3f);

       tra.localScale=Vector3.Lerp(NowScale,new Vector3(Scale,Scale,1),x);
       yield return new WaitForEndOfFrame();
        }
    }

         //開始位置が左かどうかの判定
         if(KaeriIti==true)
       {
        //移動
       float time =0;
       float x =0;
    
       //コルーチンの最初の位置記録
       Vector3 NowPosition =tra.position;

       // KaeriPointHidari and KaeriPointMigi are world positions, not offsets, so all butterflies
       // with the same setting head to the same point wherever they were picked.
       while(time<1f)
       {
       time +=Time.deltaTime;
       x =Mathf.Clamp01(time/1f);

       tra.position=Vector3.Lerp(NowPosition, 
                                KaeriPointHidari     //目的点変える、これで良い感じになった
                           ,x
                           );
       yield return new WaitForEndOfFrame();
        }

       }


         //開始位置が右かどうかの判定
         if(KaeriIti==false)
       {
        //移動
       float time =0;
       float x =0;
    
       //コルーチンの最初の位置記録
       Vector3 NowPosition =tra.position;

       while(time<1f)
       {
       time +=Time.deltaTime;
       x =Mathf.Clamp01(time/1f);

       tra.position=Vector3.Lerp(NowPosition, 
                                KaeriPointMigi      //目的点変える、これで良い感じになった
                           ,x
                           );
       yield return new WaitForEndOfFrame();
        }

       }


        
         //開始位置左風のきどりの左向きの場合    
        if(KaeriIti==true)
        {
        //今から強烈に反転させる演出
       float time =0;
       float x =0;
    
       //コルーチンの最初の大きさ見本の記録
       Vector3 NowScale =tra.localScale;

       while(time<0.3f)
       {
       time +=Time.deltaTime;
       x =Mathf.Clamp01(time/0.3f);

       tra.localScale=Vector3.Lerp(NowScale,new Vector3(-Scale,Scale,1),x);
       yield return new WaitForEndOfFrame();
        }
        }

        //開始位置右風のきどりの右向きの場合    
        if(KaeriIti==false)
        {
        //今から強烈に反転させる演出
       float time =0;
       float x =0;
    
       //コルーチンの最初の大きさ見本の記録
       Vector3 NowScale =tra.localScale;

       while(time<0.3f)
       {
       time +=Time.deltaTime;
       x =Mathf.Clamp01(time/0.3f);

       tra.localScale=Vector3.Lerp(NowScale,new Vector3(Scale,Scale,1),x);
       yield return new WaitForEndOfFrame();
        }
        }





    
    

        //待機挟む
        //アニメーション遷移、混乱アニメーション
        skelanim.AnimationState.SetAnimation(0,"hannou",false);

        //混乱時間を減らしてみる
        skelanim.timeScale=1.2f;
        // timeScale 1.2 speeds up the Spine playback during this 1.3 s wait and is set back to 1
        // afterwards, so the following animations run at normal speed.
        yield return new WaitForSeconds(1.3f);
    

        //左から来たやつは右向き、右から来たやつは左向き
        skelanim.AnimationState.SetAnimation(0,"pitipiti",true);

        //混乱時間を減らすのを戻す
        skelanim.timeScale=1;



        //反転
        //右から来たやつは左向き
        if(KaeriIti==true)
         {
       float time =0;
       float x =0;
    
            //コルーチンの最初の大きさ見本の記録
       Vector3 NowAngles =tra.eulerAngles;

       // Vector3.Lerp on eulerAngles moves each axis separately from the current angles toward a z
       // tilt of 80 degrees, or -80 in the other branch.
       while(time<0.5f)
       {
       time +=Time.deltaTime;
       x =Mathf.Clamp01(time/0.5f);

       tra.eulerAngles=Vector3.Lerp(NowAngles, 
                          new Vector3(0,0,80)
                           ,x
                           );
       yield return new WaitForEndOfFrame();
        }
         }

        //左から来たやつは右向き
        if(KaeriIti==false)
         {
           float time =0;
           float x =0;
    
            //コルーチンの最初の大きさ見本の記録
           Vector3 NowAngles =tra.eulerAngles;

           while(time<0.5f)
           {
           time +=Time.deltaTime;
           x =Mathf.Clamp01(time/0.5f);

           tra.eulerAngles=Vector3.Lerp(NowAngles, 
                          new Vector3(0,0,-80)
                           ,x
                           );
           yield return new WaitForEndOfFrame();
            }
         }





        //高速で上に行く演出

       float time2 =0;
       float x2 =0;
    
       //コルーチンの最初の位置記録
       Vector3 NowPosition2 =tra.position;
        
        //最後の位置ベクトル
        Vector3 KaeriPoint =new Vector3(tra.position.x
                                   ,KaeriPointUe
                                   ,0
                                   );

       // The rise keeps the current x, goes to y KaeriPointUe and sets z to 0, over 2.5 s.
       while(time2<2.5f)
       {
       time2 +=Time.deltaTime;
       x2 =Mathf.Clamp01(time2/2.5f);

       tra.position=Vector3.Lerp(NowPosition2,
                                KaeriPoint
                                 ,x2
                           );
       yield return new WaitForEndOfFrame();
        }  
        


        
        
        Destroy(this.gameObject);
    }














}
