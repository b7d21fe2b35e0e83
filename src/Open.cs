/*
 * Button handlers for the menu and in-game screens. They load scene 1 to play or scene 0 for home,
 * quit the app, pause by setting Time.timeScale to 0 and resume by setting it back to 1. Back and
 * ImBack return to the Sign panel from the two end-of-round panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Open : MonoBehaviour
{
    public GameObject Sign;
    public GameObject tim;
    public GameObject li;
    public GameObject Bom;
    public GameObject jiesuan;
    public GameObject shibai;
    public GameObject Door;
    public GameObject Heidi;
    public GameObject Pause;
    public GameObject sancan;
    public GameObject ercan;
    public GameObject yican;
    public GameObject lingcan;
    public GameObject jican;
    public void PlayGame()
    {
        SceneManager.LoadScene(1);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void HomeGame()
    {
        SceneManager.LoadScene(0);
        // Time scale is global and survives scene loads. It has to be reset here, or the home
        // scene would stay frozen after leaving from the pause screen.
        Time.timeScale = 1;
    }
    public void 继续()
    {
        Time.timeScale = 1;
        Pause.SetActive(false);
    }
    public void Zanting()
    {
        Pause.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Back closes jiesuan, the panel GameManager shows when time runs out, and ImBack closes
    /// shibai, shown when lives drop below zero. Both also hide the round HUD.
    /// </summary>
    public void Back()
    {
        this.Sign.SetActive(true);
        tim.SetActive(false);
        li.SetActive(false);
        Bom.SetActive(false);
        jiesuan.SetActive(false);
        Door.SetActive(false);
        Heidi.SetActive(false);
        sancan.SetActive(false);
        ercan.SetActive(false);
        yican.SetActive(false);
        lingcan.SetActive(false);
        jican.SetActive(false);
    }
    public void ImBack()
    {
        this.Sign.SetActive(true);
        tim.SetActive(false);
        li.SetActive(false);
        Bom.SetActive(false);
        shibai.SetActive(false);
        Door.SetActive(false);
        Heidi.SetActive(false);
        sancan.SetActive(false);
        ercan.SetActive(false);
        yican.SetActive(false);
        lingcan.SetActive(false);
        jican.SetActive(false);
    }
}
