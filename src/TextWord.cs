/*
 * Runs the opening five-line typed dialogue and then hands control to the player. Update types
 * through the lines with 开始 while Queren and Qidong are true, advancing one line per left click.
 * Once Sent drops below 0, both flags clear, and from then on Update calls Mov on Cir's Move and
 * Shoot on Tri's Pistol every frame. Ting and Dong let other scripts pause and resume that control
 * without restarting the dialogue, Tiaoguo skips the rest of it, and bgm switches between the two
 * music sources according to the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextWord : MonoBehaviour
{
    public GameObject TextDown;
    public GameObject Cir;
    public GameObject Tri;
    public AudioSource daiBgm;
    public AudioSource mysBgm;
    public Toggle tog;

    public float 打字间隔时间 = 0.1f;
    private string Te4 = "我是琪露诺，幻想乡最强的妖精！";
    private string Te3 = "今天，我在雾之湖畔盖的冰屋终于完工了。";
    private string Te2 = "大妖精说等我过去会给我一点惊喜。";
    private string Te1 = "那我们快去看看吧！";
    private string Te0 = "（Esc暂停/退出，W A S D控制方向，鼠标左键射击，R键放B,可以击破弹幕）";
    private bool 是否打字 = true;
    private float 计时器时间;
    public Text 文字组件;
    public int Sent = 4;
    public bool Queren;
    /// <summary>
    /// Once cleared at the end of the dialogue, it is never set again here, so a later Ting pauses
    /// control without replaying the text.
    /// </summary>
    public bool Qidong;
    public GameObject tiaoguo;
    private void Start()
    {

        tiaoguo.SetActive(true);
        文字组件.fontSize = 32;
        Queren = true;
        Qidong = true;
        mysBgm.Stop();
    }
    // Update is called once per frame
    void Update()
    {
        // Player input is driven from here, so Queren also acts as the pause switch for movement
        // and shooting.
        if (Queren == false)
        {
            Cir.GetComponent<Move>().Mov();
            Tri.GetComponent<Pistol>().Shoot();
        }

        if (Queren == true && Qidong == true)
        {


            开始();
            // A click in the middle of a line jumps to the next line without finishing the current
            // one.
            if (Input.GetMouseButtonDown(0))
            {
                Sent--;
                是否打字 = true;
                计时器时间 = 0f;
            }

        }

    }
    /// <summary>
    /// There is one reveal counter per line; they are never reset, so each instance can type the
    /// dialogue only once.
    /// </summary>
    private int 文字内容数量4;
    private int 文字内容数量3;
    private int 文字内容数量2;
    private int 文字内容数量1;
    private int 文字内容数量0;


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
            文字组件.text = "";
            TextDown.SetActive(false);
            Qidong = false;
            Queren = false;

        }
    }
    public void Tiaoguo()
    {
        tiaoguo.SetActive(false);
        // While the dialogue is running, setting Sent to -1 makes the next 开始 call take the end
        // branch, which clears the text and hands control to the player.
        Sent = -1;
    }
    public void Ting()
    {
        Queren = true;
    }
    public void Dong()
    {
        Queren = false;
    }

    public void bgm()
    {
        if (tog.isOn)
        {
            mysBgm.Play();
            daiBgm.Stop();
        }
        else
        {
            daiBgm.Play();
            mysBgm.Stop();
        }
    }
}
