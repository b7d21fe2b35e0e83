/*
 * Runs a timed round. The difficulty methods set the spawn cap, spawn interval and round length,
 * and Qidong starts the round. FixedUpdate then advances time, reveals a random hidden fairy each
 * time the spawn countdown expires (if fewer than Max are active) and redraws the life and bomb
 * icons. The round ends when timi passes Fx or lives drop below zero; it then shows jiesuan or
 * shibai, calls Initt on the eight Fari objects and clears Starti. Bombs build up through AddB,
 * and at 12 or more Move is armed and spends them through Jianshao.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
    public GameObject bird;
    /// <summary>
    /// Life count: starts at 3 and LoseLife takes one away. The icons cover 3 down to 0, and any
    /// value below 0 ends the round.
    /// </summary>
    private int lives = 3;
    public Toggle tog;
    public AudioSource biu;
    /// <summary>
    /// Seconds elapsed in the round; it advances only in FixedUpdate while Starti is set.
    /// </summary>
    public float timi;      //计时
    /// <summary>
    /// True once the elapsed time exceeds the round length Fx set by the difficulty method.
    /// </summary>
    private bool Daole => timi > Fx;
    /// <summary>
    /// Set by Qidong and cleared by either end check; it gates the timer, spawning and icons in
    /// FixedUpdate.
    /// </summary>
    private bool Starti;  //开始游戏
    /// <summary>
    /// Seconds between spawn attempts; it is copied into countDownShowFairySecond each time the
    /// countdown expires.
    /// </summary>
    public float showFairyIntervalSeconds; //出现时间间隔
    /// <summary>
    /// Seconds left until the next spawn attempt; it counts down by the fixed step.
    /// </summary>
    public float countDownShowFairySecond;
    public GameObject Ziji;
    /// <summary>
    /// Largest number of fairies that may be active at once; a spawn attempt is skipped when that
    /// many are showing.
    /// </summary>
    public int Max;
    /// <summary>
    /// Text found by the Timi tag in InitScore; it shows the seconds left.
    /// </summary>
    private Text timiText;
    /// <summary>
    /// Round length in seconds, from 40 on Easy to 99 on Lunatic.
    /// </summary>
    public float Fx;
    /// <summary>
    /// Seconds left, Fx minus timi, recomputed every fixed step.
    /// </summary>
    public float Refx;
    /// <summary>
    /// Bomb counter shown through the x icons. It is 6 at round start, rises to at most 16 through
    /// AddB and drops by 12 per bomb through Jianshao.
    /// </summary>
    public int Boom;
    public GameObject tim;
    public GameObject li;
    public GameObject Bom;
    public GameObject jiesuan;
    public GameObject shibai;
    public GameObject Baner;
    public GameObject Door;
    public GameObject Heidi;
    public GameObject Pause;
    public GameObject sancan;
    public GameObject ercan;
    public GameObject yican;
    public GameObject lingcan;
    public GameObject jican;
    public GameObject x0;
    public GameObject x1;
    public GameObject x2;
    public GameObject x3;
    public GameObject x4;
    public GameObject x5;
    public GameObject x6;
    public GameObject x7;
    public GameObject x8;
    public GameObject x9;
    public GameObject x10;
    public GameObject x11;
    public GameObject x12;
    public GameObject x13;
    public GameObject x14;
    public GameObject x15;
    public GameObject x16;
    public GameObject Fari1;
    public GameObject Fari2;
    public GameObject Fari3;
    public GameObject Fari4;
    public GameObject Fari5;
    public GameObject Fari6;
    public GameObject Fari7;
    public GameObject Fari8;

    /// <summary>
    /// Everything the round uses starts hidden, and Qidong turns the HUD on.
    /// </summary>
    private void Start()
    {
        bird.SetActive(false);
        Baner.SetActive(false);
        tim.SetActive(false);
        li.SetActive(false);
        Bom.SetActive(false);
        jiesuan.SetActive(false);
        shibai.SetActive(false);
        Door.SetActive(false);
        Heidi.SetActive(false);
        Pause.SetActive(false);
        Boom = 0;
        sancan.SetActive(false);
        ercan.SetActive(false);
        yican.SetActive(false);
        lingcan.SetActive(false);
        jican.SetActive(false);
        x0.SetActive(false);
        x1.SetActive(false);
        x2.SetActive(false);
        x3.SetActive(false);
        x4.SetActive(false);
        x5.SetActive(false);
        x6.SetActive(false);
        x7.SetActive(false);
        x8.SetActive(false);
        x9.SetActive(false);
        x10.SetActive(false);
        x11.SetActive(false);
        x12.SetActive(false);
        x13.SetActive(false);
        x14.SetActive(false);
        x15.SetActive(false);
        x16.SetActive(false);
    }
    public void HideFairy(GameObject fairy)
    {
        fairy.SetActive(false);
    }
    private void ShowFairy(GameObject fairy)
    {
        fairy.SetActive(true);
    }

    public void LoseLife()
    {
        // Takes one from lives and plays biu. A call at 0 lives leaves -1, which ends
        // the round on the next fixed step.
        lives--;
        biu.Play();
    }

    public void AddB()
    {
        // Capped at 16; calls beyond that do nothing.
        if(Boom < 16)
        {
            Boom++;
        } 
    }
    /// <summary>
    /// Starts a round. InitFairyList must run before HideAllFairies, which walks the list it fills.
    /// timi and the countdown are reset so a replayed round starts full, and lives and bombs go
    /// back to 3 and 6.
    /// </summary>
    public void Qidong()
    {
        timi = 0;
        Heidi.SetActive(true);
        tim.SetActive(true);
        li.SetActive(true);
        Bom.SetActive(true);
        Baner.SetActive(false);
        Door.SetActive(true);
        Starti = true;
        // The Timi-tagged object must be active at this point, because a tag search skips inactive
        // objects.
        InitScore();
        // FindObjectsOfType returns only active objects, so the fairies must be active here.
        // FixedUpdate keeps them active while no round runs.
        InitFairyList();
        HideAllFairies();
        ResetShowFairySeconds();
        lives = 3;
        Boom = 6;
    }
    private void ResetShowFairySeconds()
    {
        countDownShowFairySecond = showFairyIntervalSeconds;
    }

    private void HideAllFairies()
    {
        foreach (var fairy in fairies)
        {
            HideFairy(fairy.gameObject);
        }
    }

    public List<Fairy> fairies;

    /// <summary>
    /// A new list is built on every read.
    /// </summary>
    private List<Fairy> HiddenFairies =>
        (from fairy in fairies where Starti && !fairy.IsActive select fairy).ToList();
    //如果开始游戏并且仙女非激活，将这些隐身的仙女加入HiddenFairies列表

    private int FairyCountOnScreen
    {
        // Counts active fairies during a round and reports 0 whenever Starti is false.
        get
        {
            var count = 0;
            if (Starti)
            {
                foreach (var fairy in fairies)
                {
                    if (fairy.IsActive)
                    {
                        count++;
                    }
                }
                return count;
            }
            else
            {
                return 0;
            }
        }     
    }

    /// <summary>
    /// Mirrors the toggle tog: bird is shown while it is on and hidden while it is off.
    /// </summary>
    public void birdOp()
    {
        if (tog.isOn)
        {
            bird.SetActive(true);
        }
        else
        {
            bird.SetActive(false);
        }
    }

    private void ShowRandomFairies()
    {
        // An int Random.Range excludes its upper bound, so with 3 hidden fairies the index is 0, 1
        // or 2. The list is rebuilt on the next line with the same contents.
        var random = Random.Range(0, HiddenFairies.Count);
        var fairy = HiddenFairies[random];
        ShowFairy(fairy.gameObject);
    }

    private void InitFairyList()
    {
        // Replaces the list each round with every active Fairy in the scene.
        fairies = FindObjectsOfType<Fairy>().ToList();
    }

    private void InitScore()
    {
        timiText = GameObject.FindGameObjectWithTag("Timi").GetComponent<Text>();
        // Cleared so no old time shows before the first fixed step writes a new one.
        timiText.text = "";
    }

    /// <summary>
    /// Runs on the fixed physics step and stops while Time.timeScale is 0, so pausing freezes the
    /// countdown, spawning and icons.
    /// </summary>
    private void FixedUpdate()
    {
        if (Starti)
        {
            // Each Boom value from 0 to 12 turns on one icon from the x set and hides the others.
            // Values 13 to 16 leave the icons as last drawn.
            if (Boom == 0)
            {
                x0.SetActive(true);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 1)
            {
                x0.SetActive(false);
                x1.SetActive(true);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 2)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(true);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 3)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(true);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 4)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(true);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 5)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(true);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 6)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(true);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 7)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(true);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 8)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(true);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 9)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(true);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 10)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(true);
                x11.SetActive(false);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 11)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(true);
                x12.SetActive(false);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            if (Boom == 12)
            {
                x0.SetActive(false);
                x1.SetActive(false);
                x2.SetActive(false);
                x3.SetActive(false);
                x4.SetActive(false);
                x5.SetActive(false);
                x6.SetActive(false);
                x7.SetActive(false);
                x8.SetActive(false);
                x9.SetActive(false);
                x10.SetActive(false);
                x11.SetActive(false);
                x12.SetActive(true);
                x13.SetActive(false);
                x14.SetActive(false);
                x15.SetActive(false);
                x16.SetActive(false);
            }
            // Life icons: sancan, ercan, yican and lingcan stand for 3, 2, 1 and 0 lives. jican is
            // shown only by the end check below.
            if (lives == 3)
            {
                sancan.SetActive(true);
                ercan.SetActive(false);
                yican.SetActive(false);
                lingcan.SetActive(false);
                jican.SetActive(false);
            }
            if (lives == 2)
            {
                ercan.SetActive(true);
                sancan.SetActive(false);
                yican.SetActive(false);
                lingcan.SetActive(false);
                jican.SetActive(false);
            }
            if (lives == 1)
            {
                sancan.SetActive(false);
                ercan.SetActive(false);
                yican.SetActive(true);
                lingcan.SetActive(false);
                jican.SetActive(false);
            }
            if (lives == 0)
            {
                sancan.SetActive(false);
                ercan.SetActive(false);
                yican.SetActive(false);
                lingcan.SetActive(true);
                jican.SetActive(false);
            }

            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so timi and the spawn
            // countdown advance by the same amount.
            timi += Time.deltaTime;
            // For example, Fx 60 and timi 12.5 give 47.5, which is written to timiText as an
            // unformatted float.
            Refx = Fx - timi;
            timiText.text = Refx.ToString();
            countDownShowFairySecond -= Time.fixedDeltaTime;

            // With a 0.6 s interval and a 0.02 s step, the countdown expires every 30 steps. The
            // timer restarts either way, and a spawn skipped because Max fairies are active is not
            // queued.
            if (countDownShowFairySecond <= 0)
            {
                ResetShowFairySeconds();

                if (FairyCountOnScreen < Max)
                {
                    ShowRandomFairies();
                }  
            }

            // Running out of time ends the round with jiesuan. Clearing Starti stops further round
            // ticks, and Boom 0 keeps the bomb from being armed again.
            if (Daole)
            {
                Baner.SetActive(true);
                Fari1.GetComponent<Fairy>().Initt();
                Fari2.GetComponent<Fairy>().Initt();
                Fari3.GetComponent<Fairy>().Initt();
                Fari4.GetComponent<Fairy>().Initt();
                Fari5.GetComponent<Fairy>().Initt();
                Fari6.GetComponent<Fairy>().Initt();
                Fari7.GetComponent<Fairy>().Initt();
                Fari8.GetComponent<Fairy>().Initt();
                jiesuan.SetActive(true);
                Starti = false;
                Boom = 0;
            }

            // Lives below zero end the round the same way, but show jican and shibai.
            if(lives < 0)
            {
                jican.SetActive(true);
                sancan.SetActive(false);
                ercan.SetActive(false);
                yican.SetActive(false);
                lingcan.SetActive(false);

                Baner.SetActive(true);
                Fari1.GetComponent<Fairy>().Initt();
                Fari2.GetComponent<Fairy>().Initt();
                Fari3.GetComponent<Fairy>().Initt();
                Fari4.GetComponent<Fairy>().Initt();
                Fari5.GetComponent<Fairy>().Initt();
                Fari6.GetComponent<Fairy>().Initt();
                Fari7.GetComponent<Fairy>().Initt();
                Fari8.GetComponent<Fairy>().Initt();
                shibai.SetActive(true);
                Starti = false;
                Boom = 0;
            }
        }
        else
        {
            // Outside a round every fairy is kept active each step. This is what lets
            // InitFairyList find them all at the next Qidong.
            foreach(var fairy in fairies)
            {
                ShowFairy(fairy.gameObject);
            }
        }
        // Runs whether or not a round is on. Every step with Boom at 12 or more re-arms Move
        // through FangB, so the bomb stays ready until Jianshao drops the count below 12.
        if(Boom >= 12)
        {
            Ziji.GetComponent<Move>().FangB();
        }
    }
    /// <summary>
    /// Must be called before Qidong so that ResetShowFairySeconds copies this interval. Easy allows
    /// 3 fairies at once, a spawn try every 0.7 s and a 40 s round.
    /// </summary>
    public void Easy()
    {
        Max = 3;
        showFairyIntervalSeconds = 0.7f;
        Fx = 40;
    }
    public void Normal()
    {
        Max = 4;
        showFairyIntervalSeconds = 0.6f;
        Fx = 60;
    }
    public void Hard()
    {
        Max = 5;
        showFairyIntervalSeconds = 0.4f;
        Fx = 80;
    }
    /// <summary>
    /// The hardest preset: the same cap of 5 as Hard, but a spawn try every 0.3 s over 99 s.
    /// </summary>
    public void Lunatic()
    {
        Max = 5;
        showFairyIntervalSeconds = 0.3f;
        Fx = 99;
    }
    /// <summary>
    /// Escape freezes time through timeScale 0 and shows Pause. Time starts again only when Open's
    /// resume or home handler sets the scale back to 1.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 0;
            Pause.SetActive(true);
        }
    }
    /// <summary>
    /// Called from Move when R is pressed while armed, and removes 12: for example, 14 becomes 2.
    /// </summary>
    public void Jianshao()
    {
        Boom -= 12;
    }
}
