/*
 * Handles title-screen buttons. pushbool lets only the first press change scene or quit, and the
 * two size buttons show Black for 0.3 s while the window resolution changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleController : MonoBehaviour
{
    public bool pushbool = true;

    public GameObject Black;

    /// <summary>
    /// Static, so it keeps its value across scene loads and the 1280x720 default is applied only
    /// the first time this Start runs.
    /// </summary>
    public static bool firstbool = true;

    void Start()
    {
        if(firstbool)
        {
            Screen.SetResolution(1280, 720, false);
            firstbool = false;
        }        
    }

    void Update()
    {

    }

    public void GoToSelect()
    {
        if(pushbool)
        {
            pushbool = false;
            SceneManager.LoadScene("StageSelect");
        }        
    }

    public void GameEnd()
    {
        if (pushbool)
        {
            pushbool = false;
            Application.Quit();
        }
    }

    //Gamenサイズ切り替え

    public void GamenSize1()
    {
        Black.SetActive(true);
        Screen.SetResolution(1280, 720, false);
        // Invoke looks up BlackOff by name, so renaming that method leaves Black shown.
        Invoke("BlackOff", 0.3f);
    }

    public void GamenSize2()
    {
        Black.SetActive(true);
        Screen.SetResolution(1600, 900, false);
        Invoke("BlackOff", 0.3f);
    }

    public void BlackOff()
    {
        Black.SetActive(false);
    }
}
