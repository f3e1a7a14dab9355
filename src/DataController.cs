/*
 * Keeps the saved clear counts in the static MyData, loads and saves them as JSON in a file named
 * savedata under Application.dataPath, and runs the select screen's display: count texts, unlocked
 * stage buttons, and the record, perfect and manual panels. Start must load before it builds the
 * texts and unlocks. The static DataSave is also called from stage scenes, and because MyData is
 * static the counts stay in memory across scene loads. Panel buttons share GoToStage.pushbool so
 * the scene buttons are locked while a panel is open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class DataController : MonoBehaviour
{
    /// <summary>
    /// Static and created with every counter at 0; a save from a stage scene writes whatever is
    /// held here in memory.
    /// </summary>
    public static PlayerData MyData=new PlayerData();

    //キャンバスのオンオフ表示に入れ込む
    public GameObject KirokuCanvas;
    public GameObject PerfectCanvus;
    public GameObject ManualCanvus;
    

    //もどると
    public GoToStage Gostage;

    //パーフェクト表示中は止めるためにボタン
    public bool PerfectCanvusbool;


    //蝶々図鑑表示用
    public Text DataHyouji1;
    public Text DataHyouji2;
    public Text DataHyouji3;
    public Text DataHyouji4;
    public Text DataHyouji5;
    public Text DataFinalHyouji;

    //ステージセレクト用
    public GameObject Stage2Button;
    public GameObject Stage3Button;
    public GameObject Stage4Button;
    public GameObject Stage5Button;
    public GameObject PerfectButton;



    //効果音を読み込む
    public AudioSource audioS;
    public AudioClip sound1;
    public AudioClip sound2;
    public AudioClip sound3;


    //セーブデータ
    [System.Serializable]
    public class PlayerData
    {
        public int ClearCountStage1;
        public int ClearCountStage2;
        public int ClearCountStage3;
        public int ClearCountStage4;
        public int ClearCountStage5;
        public int ClearCountStage1Perfect;
        public int ClearCountStage2Perfect;
        public int ClearCountStage3Perfect;
        public int ClearCountStage4Perfect;
        public int ClearCountStage5Perfect;
    }


    void Start()
    {
        //ロード処理
        DataLoad();

            //ストリング処理
            //クソ設計だけど思いついたのがこれだったからこれでもういく
            //値をstring化して表示の話で
            //汚くて申し訳ない
            DataHyouji1.text="Stage1  プレイ "+MyData.ClearCountStage1+ "回    パーフェクト "+MyData.ClearCountStage1Perfect +"回";
            DataHyouji2.text="Stage2  プレイ "+MyData.ClearCountStage2 + "回    パーフェクト "+MyData.ClearCountStage2Perfect+"回";
            DataHyouji3.text="Stage3  プレイ "+MyData.ClearCountStage3 + "回    パーフェクト "+MyData.ClearCountStage3Perfect+"回";
            DataHyouji4.text="Stage4  プレイ "+MyData.ClearCountStage4 + "回    パーフェクト "+MyData.ClearCountStage4Perfect+"回";
            DataHyouji5.text="          プレイ "+MyData.ClearCountStage5 + "回    パーフェクト "+MyData.ClearCountStage5Perfect+"回";
        
        
        //ステージ解放表示
        StageHyouji();
    }

    void Update()
    {
        
    }
    

     //データセーブメソッド
    public static void DataSave()
    {
        //セーブプロセス

        //セーブデータに落とし込む
        string SaveData=JsonUtility.ToJson(MyData);

        // Passing false for append overwrites the whole file with the current JSON each time.
        StreamWriter writer=new StreamWriter(Application.dataPath+"/savedata",false);
        
        //文字データ入力
        writer.Write(SaveData);

        //セーブ実行
        writer.Flush();

        //切り抜け
        writer.Close();
    }






    //読み込みメソッド
    public void DataLoad()
    {
        // A missing file means a first run: the counters are set to 0 below and nothing is written
        // until DataSave runs.
        if(File.Exists(Application.dataPath+"/savedata"))
        {
            //正解文字格納変数
         string LoadText=""; 

         StreamReader reader=new StreamReader(Application.dataPath+"/savedata");

         //該当ファイルを格納
         LoadText=reader.ReadToEnd();

         //ファイル貸し出し終わったら返却
         reader.Close();

         //MyData試験適用
         MyData=JsonUtility.FromJson<PlayerData>(LoadText);
        }


        //初回読み込み
        if(!File.Exists(Application.dataPath+"/savedata"))
        {
          //ここに０を入力してあげてファイルを生成　これは無駄にセーブ作るひつようないからロードにいれたはいち

          MyData.ClearCountStage1=0;
          MyData.ClearCountStage2=0;
          MyData.ClearCountStage3=0;
          MyData.ClearCountStage4=0;
          MyData.ClearCountStage5=0;
          MyData.ClearCountStage1Perfect=0;
          MyData.ClearCountStage2Perfect=0;
          MyData.ClearCountStage3Perfect=0;
          MyData.ClearCountStage4Perfect=0;
          MyData.ClearCountStage5Perfect=0;     
        }

        //クリア数なんぼやねん！色々チェック！

        //クリア数上限値99、超えると表示が汚くなるから
        if(MyData.ClearCountStage1 > 99){MyData.ClearCountStage1=99;}
        // Clamped to 99 only on load; ClearCountUp can still push a count past 99 during a session
        // and save it, and it is clamped again on the next load.
        if(MyData.ClearCountStage2 > 99){MyData.ClearCountStage2=99;}
        if(MyData.ClearCountStage3 > 99){MyData.ClearCountStage3=99;}
        if(MyData.ClearCountStage4 > 99){MyData.ClearCountStage4=99;}
        if(MyData.ClearCountStage5 > 99){MyData.ClearCountStage5=99;}
        if(MyData.ClearCountStage1Perfect > 99){MyData.ClearCountStage1Perfect=99;}
        if(MyData.ClearCountStage2Perfect > 99){MyData.ClearCountStage2Perfect=99;}
        if(MyData.ClearCountStage3Perfect > 99){MyData.ClearCountStage3Perfect=99;}
        if(MyData.ClearCountStage4Perfect > 99){MyData.ClearCountStage4Perfect=99;}
        if(MyData.ClearCountStage5Perfect > 99){MyData.ClearCountStage5Perfect=99;}
    }








    //成功果詳図鑑メソッド
    public  void KirokuCanvasOn()
    {
        // Opening a panel takes pushbool, which locks every GoToStage button and the other panel
        // openers until the matching Off method gives it back.
        if(Gostage.pushbool==true)
        {
         Gostage.pushbool=false;
        
        //音出す
        audioS.PlayOneShot(sound1);

        //異常に止めていたら触れるように
        KirokuCanvas.SetActive(true);
        }
    }

    //成果図鑑を消すメソッド
    public  void KirokuCanvasOff()
    {

        // The record panel cannot close while the perfect panel is showing.
        if(PerfectCanvusbool!=true)
        {
        //音出す
        audioS.PlayOneShot(sound2);

        //Setactive予想できず　略
        KirokuCanvas.SetActive(false);

        //誤爆を防ぐ初期画面用
        Gostage.pushbool=true;
        }
    }

    //PerfectCanvusは他の説明と違うから注意
    //パーフェクト表示メソッド
    public  void PerfectCanvusOn()
    {
        // Unlike the other openers, this one neither checks nor takes pushbool.
        PerfectCanvusbool=true;
        audioS.PlayOneShot(sound3);

        //状態をアクティブに
        PerfectCanvus.SetActive(true);
    }

    //パーフェクト表示を消すメソッド
    public  void PerfectCanvusOff()
    {

    
            audioS.PlayOneShot(sound2);
            PerfectCanvus.SetActive(false);

        
        PerfectCanvusbool=false;
    }




    //説明表示用
    public void ManualCanvusOn()
    {
        if(Gostage.pushbool==true)
        {
        Gostage.pushbool=false;
        
        //音出す
        audioS.PlayOneShot(sound1);

        //異常に止めていたら触れるように
        ManualCanvus.SetActive(true);
        }
    }


    //説明を消すメソッド
    public  void ManualCanvusOff()
    {
        //音出す
        audioS.PlayOneShot(sound2);

        ManualCanvus.SetActive(false);

        //誤爆を防ぐ初期画面用
        Gostage.pushbool=true;
    }








    //ステージ制御メソッド
    public void StageHyouji()
    {
        //次のステージへ行くためのボタンを出現させる
        if(MyData.ClearCountStage1 > 0)
        {
            // Each stage unlocks once the stage before it has at least one recorded clear; for
            // example, ClearCountStage1 of 1 shows the Stage2 button and its count text.
            Stage2Button.SetActive(true);

            //二倍段ハンデゲームキャンセルお祝い表示
            DataHyouji2.enabled=true;
        }
    
        if(MyData.ClearCountStage2 > 0)
        {
            Stage3Button.SetActive(true);

            //三倍段ハンデゲームキャンセルお祝い表示
            DataHyouji3.enabled=true;
        }
    
        if(MyData.ClearCountStage3 > 0)
        { 
            Stage4Button.SetActive(true);

            //四倍段ハンデゲームキャンセルお祝い表示
            DataHyouji4.enabled=true;
        }

    
        //最後のステージはステージ4をクリアしていれば出現
        if(MyData.ClearCountStage4 > 0)
        {
            Stage5Button.SetActive(true);

            //五倍段ハンデゲームキャンセルお祝い表示
            DataHyouji5.enabled=true;

            //ファイナルお祝い表示
            DataFinalHyouji.enabled=true;
        }

        //パーフェクトボタン出現
        if(MyData.ClearCountStage1Perfect > 0 && MyData.ClearCountStage2Perfect > 0 &&
           MyData.ClearCountStage3Perfect > 0 && MyData.ClearCountStage4Perfect > 0 &&
           MyData.ClearCountStage5Perfect > 0)
        {
            // Appears only when all five stages have at least one perfect.
            PerfectButton.SetActive(true);
        }
    }





}
