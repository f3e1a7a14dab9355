/*
 * On Start, ChouHyouji turns on the Chou entries earned by each stage's clear count. Canvas_On and
 * Canvas_Off open and close the ChouCanvas panel with the same index, each with a sound.
 * Canvasbool allows only one open panel and blocks leaving while one is open, and Canvas_Off
 * reopens it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ZukanController : MonoBehaviour
{
    /// <summary>
    /// Indexed the same way as Chou, so an index outside the array throws in Canvas_On or
    /// Canvas_Off.
    /// </summary>
    public GameObject[] ChouCanvas = new GameObject[36];

    public GameObject[] Chou = new GameObject[36];

    public bool Canvasbool = true;

    public AudioSource audioS;
    public AudioClip sound1, sound2, sound3;

    void Start()
    {
        ChouHyouji();
    }

    void Update()
    {

    }

    public void Modoru()
    {
        if(Canvasbool)
        {
            Canvasbool = false;
            SceneManager.LoadScene("StageSelect");
        }        
    }

    public void Canvas_On(int canvasnumber)
    {
        if(Canvasbool)
        {
            Canvasbool = false;
            ChouCanvas[canvasnumber].SetActive(true);

            // Index 0 is the entry ChouHyouji shows only when all five counts exceed 2, so it gets
            // sound3 instead of sound1.
            if (canvasnumber == 0)
            {
                audioS.PlayOneShot(sound3);
            }
            else
            {
                audioS.PlayOneShot(sound1);
            }
        }        
    }

    public void Canvas_Off(int canvasnumber)
    {
        // Does not check Canvasbool, so it reopens the gate even when called with no panel open.
        ChouCanvas[canvasnumber].SetActive(false);
        Canvasbool = true;
        audioS.PlayOneShot(sound2);
    }

    public void ChouHyouji()
    {
        // Each stage owns seven consecutive indices starting at 7×(stage−1)+1. The first clear
        // shows three of them, the second two more, and the third the last two. For example,
        // Stage3 with count 2 shows 15 to 19.
        if(DataController.MyData.ClearCountStage1>0)
        {
            Chou[1].SetActive(true);
            Chou[2].SetActive(true);
            Chou[3].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage1 > 1)
        {
            Chou[4].SetActive(true);
            Chou[5].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage1 > 2)
        {
            Chou[6].SetActive(true);
            Chou[7].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage2 > 0)
        {
            Chou[8].SetActive(true);
            Chou[9].SetActive(true);
            Chou[10].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage2 > 1)
        {
            Chou[11].SetActive(true);
            Chou[12].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage2 > 2)
        {
            Chou[13].SetActive(true);
            Chou[14].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage3 > 0)
        {
            Chou[15].SetActive(true);
            Chou[16].SetActive(true);
            Chou[17].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage3 > 1)
        {
            Chou[18].SetActive(true);
            Chou[19].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage3 > 2)
        {
            Chou[20].SetActive(true);
            Chou[21].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage4 > 0)
        {
            Chou[22].SetActive(true);
            Chou[23].SetActive(true);
            Chou[24].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage4 > 1)
        {
            Chou[25].SetActive(true);
            Chou[26].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage4 > 2)
        {
            Chou[27].SetActive(true);
            Chou[28].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage5 > 0)
        {
            Chou[29].SetActive(true);
            Chou[30].SetActive(true);
            Chou[31].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage5 > 1)
        {
            Chou[32].SetActive(true);
            Chou[33].SetActive(true);
        }

        if (DataController.MyData.ClearCountStage5 > 2)
        {
            Chou[34].SetActive(true);
            Chou[35].SetActive(true);
        }

        // Index 0 needs every stage cleared at least three times.
        if(DataController.MyData.ClearCountStage1>2 && DataController.MyData.ClearCountStage2 > 2 && DataController.MyData.ClearCountStage3 > 2 && DataController.MyData.ClearCountStage4 > 2 && DataController.MyData.ClearCountStage5 > 2)
        {
            Chou[0].SetActive(true);
        }

    }
}
