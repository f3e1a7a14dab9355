/*
 * Loads the stage, record and title scenes from menu buttons, and pushbool lets only the first
 * press through so repeated presses cannot start a second scene load.
 */
using UnityEngine;

using UnityEngine.SceneManagement;

public class GoToStage : MonoBehaviour
{
    //メニューボタンを押したときのページ移動制御


    //連続ですぐにボタン押したらエラーになるからそもそも押すのを不可にした
    public bool pushbool;

    void Start()
    {
        // Set true again at each scene start. After a press it stays false until the next scene
        // loads or until a DataController panel closes and sets it back.
        pushbool=true;
    }


    void Update()
    {
        
    }

    //easyステージ
    public void Stage1Go()
    {
        if(pushbool==true)
        {
        pushbool=false;
        SceneManager.LoadScene("Stage1");
        }
    }

    //normalステージ
    public void Stage2Go()
    {
        if(pushbool==true)
        {
        pushbool=false;
        SceneManager.LoadScene("Stage2");
        }
    }

    //rediumステージ
    public void Stage3Go()
    {
        if(pushbool==true)
        {
        pushbool=false;
        SceneManager.LoadScene("Stage3");
        }
    }

    //hardステージ
    public void Stage4Go()
    {
        if(pushbool==true)
        {
        pushbool=false;
        SceneManager.LoadScene("Stage4");
        }
    }

    //expertステージ
    public void Stage5Go()
    {
        if(pushbool==true)
        {
        pushbool=false;
        SceneManager.LoadScene("Stage5");
        }
    }

    //蝶々図鑑を見る、成果を見る
    public void ZukanGo()
    {
        if(pushbool==true)
        {
        pushbool=false;
        SceneManager.LoadScene("Zukan");
        }
    }

    //タイトル画面に戻る
    public void TitleGo()
    {
        if(pushbool==true)
        {
        pushbool=false;
        SceneManager.LoadScene("Title");
        }
    }

}
