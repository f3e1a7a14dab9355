/*
 * Runs one stage: it starts the mermaid intro, shows the first butterfly group after 7.5 s and
 * starts the clock at 10 s. After that, each frame counts down GameTime, refreshes the texts and
 * releases further butterfly groups as Score reaches thresholds. GameEnd lets the game end only
 * once, either when Score equals PerfectScore or when time runs out. Both endings add to the saved
 * per-stage counts through DataController and then let a click return to the stage select scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChouChouGenerator : MonoBehaviour
{
    //このスクリプトはゲーム内容だけではなくステージセレクト画面の情報を払い出して、クリア数の計測までも行う
    public int Score;
    /// <summary>
    /// Paired by index with GenerateNumber and ChouGroup: group x is released once, when Score
    /// equals GenerateNumber[x] while GenerateBool[x] is still true.
    /// </summary>
    public bool[] GenerateBool;
    public int[] GenerateNumber;
    
    //何ステージ目か情報として付加
    public int StageNumber=1;

    public MermaidController mercon;
    public GameObject FirstGroup;
    public GameObject[] ChouGroup;

    public float GameTime;

    public float lastTextWaitTime=3;

    public bool GameStart;
    public bool GameEnd;

    public Text Timetext;
    public Text ScoreText;
    public int PerfectScore;

    public Text FinalScoreText;
    public Text TimeUpText;
    public Text PerfectText;
    public Text lastText;

    public Text ModoruText;
    public bool Modoru;

    //BGMスタート用音 効果音エリアに移動
    AudioSource audioS;

    void Start()
    {
        //人魚スタート用
       mercon.FirstMoveStart();

        //効果音
        audioS =GetComponent<AudioSource>();
    

       Invoke("FirstGenerate",7.5f);
       Invoke("GameStartOn",10);
    }
    void Update()
    {
        if(GameStart==true)
        {

            //時間がまだ進んでいるとき
          if(GameTime>0)
          {
              // Checked only while time remains; a perfect stops the clock by clearing GameStart,
              // and GameEnd keeps the time-up branch from also firing.
              GameTime -=Time.deltaTime;
              
              //ゲーム終了条件パーフェクト
              if(Score==PerfectScore && GameEnd!=true)
              {
              GameEnd=true;
              StartCoroutine(Perfect());
              GameStart=false;
              }
          }

          //time up!!
          if(GameTime<0)
          {
              // Clamping to 0 keeps the shown time from going negative; GameEnd makes TimeUp start
              // only once.
              GameTime=0;
           if(GameEnd==false)
           {
            GameEnd=true;
            StartCoroutine(TimeUp());
           } 
          }

        }
        //シーンに戻る
        if(Modoru==true && Input.GetMouseButtonDown(0))
        {
         SceneManager.LoadScene("StageSelect");
        }
        // Space returns to stage select at any moment, unlike the click, which works only after an
        // ending has set Modoru.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene("StageSelect");
        }

        //テキスト系
        Timetext.text="TimeLimit   "+GameTime.ToString("F2");
        ScoreText.text="Score   "+Score;

        FinalScoreText.text="Score   "+Score+" / "+PerfectScore;


        //生成
        for(int x=0;x<GenerateBool.Length;x++)
        {
            // Example: with GenerateNumber {3, 6}, the third match releases group 0 and the sixth
            // releases group 1; GenerateBool[x] is cleared first so the group does not start again
            // on the next frame at the same score.
            if(Score==GenerateNumber[x] && GenerateBool[x]==true)
            {
                GenerateBool[x]=false;
                StartCoroutine(Generate(x));
            }
        }
    }

    //宣言の仕方で変わるので球根生成で変更
    public void ScoreUp()
    {
        Score++;
    }

    void FirstGenerate()
    {
        //repoppy出現
        FirstGroup.SetActive(true);
    }

    void GameStartOn()
    {
        //ゲームスタート
        GameStart=true;
    }  

    //ランダムに蝶々たちが出現し始めるメソッド
    IEnumerator Generate(int genegroupnumber)
    {
       // A group appears 7.2 s after its threshold: 1.7 s before the mermaid's call and 5.5 s for
       // the magic circle.
       yield return new WaitForSeconds(1.7f);
        //人魚が登場することを、魔法陣で伝える
       mercon.YobibueStart();

        //魔法陣が出現するのを待つ
       yield return new WaitForSeconds(5.5f);


        //参照の、ステージ見本蝶々を出現
        ChouGroup[genegroupnumber].SetActive(true);




        //ラスト前かどうか
        if(genegroupnumber==GenerateBool.Length-1)
        {
         //最後の蝶々以外が動いてる状態が長い時間設けられているので、短くなるよう設定
         yield return new WaitForSeconds(lastTextWaitTime);

         //最後の文字出す例外処理、あと3秒は待つが
         if(GameEnd!=true)
         {
         // The last-wave text appears only for the last index, after lastTextWaitTime, and is
         // skipped if the game has already ended.
         lastText.enabled=true;

         yield return new WaitForSeconds(3);
         lastText.enabled=false;
         }
        }
    
       


    }

    //ゲーム終了条件時間落ち
    IEnumerator TimeUp()
    { 
        //result出現
        TimeUpText.enabled=true;   
        
        //スコア出現
        FinalScoreText.text="Score   "+Score+" / "+PerfectScore;
        // TimeUp also records a clear, so the stored count grows for every finished round, perfect
        // or not.
        yield return new WaitForSeconds(1.2f); 

        //スコアだけ先に出す
        FinalScoreText.enabled=true;

        //クリア数UP記録

        ClearCountUp();

        yield return new WaitForSeconds(2.2f);

        //もどる文字出現
        ModoruText.enabled=true;

        //もどる実行コルーチンに　できるよう始められるbool
        Modoru=true;
    }


    //パーフェクト演出
    IEnumerator Perfect()
    {
        // Perfect timeline: 4.5 s, perfect text with its sound 1 s later, 1.2 s, final score and
        // saved counts, mermaid motion, 3.5 s, then the return prompt.
        yield return new WaitForSeconds(4.5f);

        //参照perfectクリア字出現
        PerfectText.enabled=true;

        //音遅らせて話を進める
       //シャキン音
       Invoke("PerfectSound",1); 

        yield return new WaitForSeconds(1.2f);

        FinalScoreText.enabled=true;

        //クリア数up
        ClearCountUp();
        PerfectClearCountUp();
        
        mercon.PerfectMotionStart();
       //ジャーン
       yield return new WaitForSeconds(3.5f);

        //もどるテキスト出現
        ModoruText.enabled=true;
        
        //もどる進める
        Modoru=true;
    }


    //音処理
    //シャキン音or泡_消
    public void PerfectSound()
    {
        audioS.Play();
    }






    //クリア数UP処理
    public void ClearCountUp()
    {
        // A StageNumber outside 1 to 5 changes no counter but still saves.
        switch(StageNumber)
        {
            //ステージ1が一回でもクリアされた記録
            case 1:
            DataController.MyData.ClearCountStage1++;
            break;

            //ステージ2が一回でもクリアされた記録
             case 2:
            DataController.MyData.ClearCountStage2++;
            break;

           //ステージ3が一回でもクリアされた記録 
             case 3:
            DataController.MyData.ClearCountStage3++;
            break;

           //ステージ4が一回でもクリアされた記録
             case 4:
            DataController.MyData.ClearCountStage4++;
            break;

           //ステージ5が一回でもクリアされた記録
             case 5:
            DataController.MyData.ClearCountStage5++;
            break;
        }

    //クリア数が変動するタイミングでセーブする
    DataController.DataSave();
    }



    //パーフェクトクリア数UP処理
    public void PerfectClearCountUp()
    {
        switch(StageNumber)
        {
            //ステージ1がパーフェクトでクリアされた記録
            case 1:
            DataController.MyData.ClearCountStage1Perfect++;
            break;

            //ステージ2がパーフェクトでクリアされた記録
             case 2:
            DataController.MyData.ClearCountStage2Perfect++;
            break;

           //ステージ3がパーフェクトでクリアされた記録 
             case 3:
            DataController.MyData.ClearCountStage3Perfect++;
            break;

           //ステージ4がパーフェクトでクリアされた記録
             case 4:
            DataController.MyData.ClearCountStage4Perfect++;
            break;

           //ステージ5がパーフェクトでクリアされた記録
             case 5:
            DataController.MyData.ClearCountStage5Perfect++;
            break;
        }

    //クリア数が変動するタイミングでセーブする
    DataController.DataSave();
    }

}
