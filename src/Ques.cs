/*
 * Plays a five-line typed message on 文字组件 when 启动 is called, revealing one more character every
 * 打字间隔时间 seconds and moving to the next line on each left click. While it runs, it calls Ting on
 * MC's TextWord every frame and hides Paizi's Sign panel through Yin. Once the clicks pass the
 * last line, it restores the sign with Xian, hides TextDown and calls Dong, then stays idle until
 * 启动 runs again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ques : MonoBehaviour
{
    public GameObject TextDown;
    public GameObject MC;

    /// <summary>
    /// Gates Update: nothing happens until 启动 sets it, and the end branch of 开始 clears it.
    /// </summary>
    private bool Kaiguan;
    public GameObject Paizi;
    void Start()
    {
        Kaiguan = false;
    }

    /// <summary>
    /// The counters are zeroed here because each line's counter only grows while typing; without
    /// the reset, a second run would start at the full line and Substring would throw once the
    /// counter passed the length.
    /// </summary>
    public void 启动()
    {
        文字内容数量4 = 0;
        文字内容数量3 = 0;
        文字内容数量2 = 0;
        文字内容数量1 = 0;
        文字内容数量0 = 0;
        文字组件.fontSize = 32;
        TextDown.SetActive(true);
        Sent = 4;
        Kaiguan = true;
        Paizi.GetComponent<Sign>().Yin();
    }
    void Update()
    {
        if (Kaiguan == true)
        {
            // This is called every frame rather than once so that TextWord keeps Queren true for
            // the whole message, which keeps its movement and shooting calls off.
            MC.GetComponent<TextWord>().Ting();
            开始();
            if (Input.GetMouseButtonDown(0))
            {
                // A click moves on even in the middle of a line: the half-typed text stays on
                // screen until the next line's first character replaces it.
                Sent--;
                是否打字 = true;
                计时器时间 = 0f;
            }

        }




    }
    public float 打字间隔时间 = 0.1f;
    private string Te4 = "这是一个躲弹幕的游戏,妖精们会从四面八方的窗子外朝你发射弹幕.";
    private string Te3 = "强大的琪露诺可以通过射击子弹来消除弹幕.";
    private string Te2 = "每次游玩有三个残机（生命)和6个Bomb碎片,通过击破弹幕可以获得Bomb碎片.";
    private string Te1 = "当收集完12个碎片便可以通过 R 键释放完美冻结，消除场上所有弹幕.";
    private string Te0 = "在限定时间内存活即可通关,祝你好运，Good Luck!";
    private bool 是否打字 = true;
    private float 计时器时间;
    public Text 文字组件;
    private int 文字内容数量4;
    private int 文字内容数量3;
    private int 文字内容数量2;
    private int 文字内容数量1;
    private int 文字内容数量0;
    /// <summary>
    /// Index of the line being typed, counting down from 4 to 0; any value below 0 ends the
    /// message.
    /// </summary>
    public int Sent = 4;
    public void 开始()
    {

        if (Sent == 4 && 是否打字 == true)
        {
            计时器时间 += Time.deltaTime;
            if (计时器时间 >= 打字间隔时间)
            {
                计时器时间 = 0f;

                文字内容数量4++;
                文字组件.text = Te4.Substring(0, 文字内容数量4);
                if (文字内容数量4 >= Te4.Length)
                {
                    是否打字 = false;
                    计时器时间 = 0f;
                }
            }
        }
        if (Sent == 3 && 是否打字 == true)
        {
            计时器时间 += Time.deltaTime;
            if (计时器时间 >= 打字间隔时间)
            {
                计时器时间 = 0f;

                文字内容数量3++;
                文字组件.text = Te3.Substring(0, 文字内容数量3);
                if (文字内容数量3 >= Te3.Length)
                {
                    是否打字 = false;
                    计时器时间 = 0f;
                }
            }
        }
        if (Sent == 2 && 是否打字 == true)
        {
            计时器时间 += Time.deltaTime;
            if (计时器时间 >= 打字间隔时间)
            {
                计时器时间 = 0f;

                文字内容数量2++;
                文字组件.text = Te2.Substring(0, 文字内容数量2);
                if (文字内容数量2 >= Te2.Length)
                {
                    是否打字 = false;
                    计时器时间 = 0f;
                }
            }
        }
        if (Sent == 1 && 是否打字 == true)
        {
            计时器时间 += Time.deltaTime;
            if (计时器时间 >= 打字间隔时间)
            {
                计时器时间 = 0f;

                文字内容数量1++;
                文字组件.text = Te1.Substring(0, 文字内容数量1);
                if (文字内容数量1 >= Te1.Length)
                {
                    是否打字 = false;
                    计时器时间 = 0f;
                }
            }
        }
        if (Sent == 0 && 是否打字 == true)
        {
            计时器时间 += Time.deltaTime;
            if (计时器时间 >= 打字间隔时间)
            {
                计时器时间 = 0f;

                文字内容数量0++;
                文字组件.text = Te0.Substring(0, 文字内容数量0);
                if (文字内容数量0 >= Te0.Length)
                {
                    是否打字 = false;
                    计时器时间 = 0f;
                }
            }
        }
        if (Sent < 0)
        {
            Paizi.GetComponent<Sign>().Xian();
            文字组件.text = "";
            TextDown.SetActive(false);
            MC.GetComponent<TextWord>().Dong();
            Kaiguan = false;
            计时器时间 = 0f;

        }
    }
}
