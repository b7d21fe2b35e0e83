/*
 * Starts a run at one of four difficulties. Each public entry point calls QueKaishi, which calls
 * Qidong on the scene's GameManager and Init on the Fairy of all eight Fari objects. The entry
 * point then hides Sign and Panel and calls the matching difficulty method on GameManager. The
 * difficulty call therefore always comes after Qidong and the fairy setup.
 */
using UnityEngine;

public class Starty : MonoBehaviour
{
    private GameManager gameManager;
    public GameObject Fari1;
    public GameObject Fari2;
    public GameObject Fari3;
    public GameObject Fari4;
    public GameObject Fari5;
    public GameObject Fari6;
    public GameObject Fari7;
    public GameObject Fari8;
    private bool 开关;
    /// <summary>
    /// This Sign is a GameObject field, and it is deactivated entirely, unlike the panel toggle
    /// inside the Sign component.
    /// </summary>
    public GameObject Sign;
    public GameObject Panel;

    public void EasyKaishi()
    {
        开关 = true;
        QueKaishi();
        this.Sign.SetActive(false);
        Panel.SetActive(false);
        gameManager = FindObjectOfType<GameManager>();
        gameManager.Easy();
    }
    public void NormalKaishi()
    {
        开关 = true;
        QueKaishi();
        this.Sign.SetActive(false);
        Panel.SetActive(false);
        gameManager = FindObjectOfType<GameManager>();
        gameManager.Normal();
    }
    public void HardKaishi()
    {
        开关 = true;
        QueKaishi();
        this.Sign.SetActive(false);
        Panel.SetActive(false);
        gameManager = FindObjectOfType<GameManager>();
        gameManager.Hard();
    }
    public void LunaticKaishi()
    {
        开关 = true;
        QueKaishi();
        this.Sign.SetActive(false);
        Panel.SetActive(false);
        gameManager = FindObjectOfType<GameManager>();
        gameManager.Lunatic();
    }
    /// <summary>
    /// The body only runs when 开关 is true; every caller in this class sets it just before the call.
    /// </summary>
    private void QueKaishi()
    {
        if (开关 == true)
        {
            gameManager = FindObjectOfType<GameManager>();
            gameManager.Qidong();
            Fari1.GetComponent<Fairy>().Init();
            Fari2.GetComponent<Fairy>().Init();
            Fari3.GetComponent<Fairy>().Init();
            Fari4.GetComponent<Fairy>().Init();
            Fari5.GetComponent<Fairy>().Init();
            Fari6.GetComponent<Fairy>().Init();
            Fari7.GetComponent<Fairy>().Init();
            Fari8.GetComponent<Fairy>().Init();
        }

    }
}
