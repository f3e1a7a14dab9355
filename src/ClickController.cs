/*
 * Moves this object with the mouse, remembers the tag of the butterfly it touches, and turns two
 * clicks into one pair check. The first click stores the tag in ChouType1 and, after 0.5 s, moves
 * selectstate to 2. The second stores ChouType2, and ColliSet2 compares the two 0.5 s later,
 * raising Seikai or Miss for 0.05 s for ChouChouController to read and calling
 * ChouChouGenerator.ScoreUp on a match. ClickKanou blocks clicks while a check runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickController : MonoBehaviour
{
    //タッチロジック削除で成功確認作成

    //クリックの最大値 
    public float UnityWidthX;
    public float UnityWidthY;
    Transform tra;

    public bool ClickKanou=true;
    public int selectstate=1;
    

    //入力座標
    Vector3 clickPoint;

    public GameObject ClickObject;
    Transform ClickObjecttra;

    //触れている蝶々
    public string NowChouType="";

    //正解　不正解　のチャー
    public string ChouType1="";
    public string ChouType2="";

    public bool Seikai;
    public bool Miss;

    public ChouChouGenerator genecon;


    //効果音
    public AudioSource ClickSoundAudio;
    public AudioSource SeikaiSoundAudio;
    public AudioSource  MissSoundAudio;
    

    void Start()
    {
        tra =GetComponent<Transform>();
        ClickObjecttra =ClickObject.GetComponent<Transform>();

        ClickObject.SetActive(false);    
    }

    void Update()
    {
        //座標情報取得
        clickPoint.x=UnityWidthX*(Input.mousePosition.x/Screen.width -0.5f);
        clickPoint.y=UnityWidthY*(Input.mousePosition.y/Screen.height-0.5f);


        
        //移動していたらチーちゅうを記録しないように
        if(tra.position!=clickPoint)
        {
          NowChouType="";
        }  

        //移動
        tra.position=clickPoint;




        //クリック情報取得
        //ゲーム終了してない
        if(genecon.GameEnd!=true && Input.GetMouseButtonDown(0))
        {
            //軌跡１観測

            if(selectstate==1 && NowChouType!="" && ClickKanou==true)
            {
                ClickKanou=false;

                //クリック演出置く
                ClickObjecttra.position=clickPoint;

                //クリック演出
                ClickObject.SetActive(true);

                //これを比較用に
                if(NowChouType!=""){ChouType1=NowChouType;}
                NowChouType="";

                //当たり判定チェンジコルーチンフェンスの役割
                StartCoroutine(ColliSet1());
            }

            else if(selectstate==2 && NowChouType!="" && ClickKanou==true)
            {
                ClickKanou=false;

                //クリック演出置く
                ClickObjecttra.position=clickPoint;

                //クリック演出
                ClickObject.SetActive(true);

                //これを比較用に
                if(NowChouType!=""){ChouType2=NowChouType;}
                NowChouType="";


                //当たり判定チェンジコルーチンフェンスの役割
                StartCoroutine(ColliSet2());
            }
        }
    }


    //クリックと触れるだけの演出が空のため当たり判定マネージャーとして
    //コルーチンで時間をかも　クリックの反応 

    //ナニカ触れている情報記録
    void OnTriggerEnter2D(Collider2D collision)
    {
        //タググリック以外記録する
        if(collision.tag!="Click")
        {
            // Objects tagged Click are ignored, so only butterfly tags are recorded;
            // OnTriggerStay2D keeps setting the tag again after Update clears it on movement.
            NowChouType=collision.tag;
        }

    }

     void OnTriggerStay2D(Collider2D collision)
    {
        //タググリック以外記録する
        if(collision.tag!="Click")
        {
            NowChouType=collision.tag;
        }

    }

        void OnTriggerExit2D(Collider2D collision)
    {
        //タググリック以外記録する
        if(collision.tag!="Click")
        {
            NowChouType="";
        }

    }


    IEnumerator ColliSet1()
    {
        //効果音
        ClickSoundAudio.Play();

       yield return new WaitForSeconds(0.5f);

        //演出枠外す
        ClickObject.SetActive(false);

        ClickKanou=true;

        selectstate=2;
    }

     IEnumerator ColliSet2()
    {
        //効果音
        StartCoroutine(SentakuSound2());

       yield return new WaitForSeconds(0.5f);

        //演出枠外す
        ClickObject.SetActive(false);

        //正解判定 正解ならスコアup
        if(ChouType1==ChouType2)
        {
            //スコアup
            genecon.ScoreUp();

            Seikai=true;

            //効果音
            SeikaiSound();
            
            //連続クリックだから遅延させる
            Invoke("ClickKanouOn",0.1f); 
        }

        //ミス記録、、ミスタイプの計測はしない
        else if(ChouType1!=ChouType2)
        {
           // On a mismatch ClickKanou stays false here; clicking resumes when the butterflies'
           // MissMotion calls ClickKanouOn after its 2 s pause.
           Miss=true;

            //効果音
            MissSound();
        }
        
        //リセット
        ChouType1="";
        ChouType2="";

        selectstate=1; 

        //bool余韻残さない処理
        yield return new WaitForSeconds(0.05f);
        // The flags last about 0.05 s, long enough for the butterflies' Update to see them, and
        // are cleared so the next pair starts clean.
        Miss=false;
        Seikai=false;

    }





    
    //二回目の効果音
    IEnumerator SentakuSound2()
    {
        //効果音
        ClickSoundAudio.Play();
        yield return new WaitForSeconds(0.15f);
        ClickSoundAudio.Play();
    }




    //効果音をスクリプトに集めれば良いよさ
    public void SeikaiSound()
    {
        SeikaiSoundAudio.Play();
    }

    public void MissSound()
    {
        MissSoundAudio.Play();
    }

    //浮いてきた時にチーが変わったままだと困るから一歩動かして対処裏
    public void HanteiChousei()
    {
        // A 0.001 step up makes the next Update see a position that differs from clickPoint, so it
        // clears NowChouType.
        tra.Translate(0,0.001f,0);
    }

    //一番鬱陶しいスタン発動消失ファンブル対策
    public void ClickKanouOn()
    {
        ClickKanou=true;
    }
}
