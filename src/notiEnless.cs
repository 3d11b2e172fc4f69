/*
 * Shows a short animated message picked by index from a fixed list. Init activates the object,
 * restarts the "commingenless" animation from its first frame on layer 0, and then sets the text.
 * An index with no case leaves the previous text in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class notiEnless : MonoBehaviour
{
    public Animator anim;
    public Text t;

    public void Init(int index)
    {
        gameObject.SetActive(true);
        // Normalized time 0 restarts the clip even when the panel is already showing, so repeated
        // calls replay the animation.
        anim.Play("commingenless",0,0f);
        // Callers pass these numbers directly, for example 16 for the feedback thank-you and 13
        // for the no-network notice. Existing numbers must keep their meaning when cases are
        // added.
        switch (index)
        {
            case 0:
                t.text = "无尽模式目前暂未开放";
                break;
            case 1:
                t.text = "在线达到一定时间可以在商城领取金币奖励";
                break;
            case 2:
                t.text = "物品可以通过打怪掉落也可以在商城进行购买";
                break;
            case 3:
                t.text = "增加20%的伤害，可以在商城获取更多的信息";
                break;
            case 4:
                t.text = "增加30%的护甲，可以在商城中获取更多的信息";
                break;
            case 5:
                t.text = "增加30%的生命值，可以在商城中获取更多的信息";
                break;
            case 6:
                t.text = "自动攻击和施放技能，可以在商城中获取更多的信息";
                break;
            case 7:
                t.text = "视频无法播放";
                break;
            case 8:
                t.text = "请在第二天再来领取";
                break;
            case 9:
                t.text = "马上就到";
                break;
            case 10:
                t.text = "登录Fackbook后可以保存和下载数据";
                break;
            case 11:
                t.text = "无法加载数据";
                break;
            case 12:
                t.text = "玩家等级达到10级即可解锁无尽模式";
                break;
            case 13:
                t.text = "网络不可用";
                break;
            case 14:
                t.text = "完整插槽资源清册";
                break;
            case 15:
                t.text = "玩家等级达到15级即可解锁";
                break;
            case 16:
                t.text = "感谢您的反馈";
                break;
            case 17:
                t.text = "数据保存成功";
                break;
            case 18:
                t.text = "技能点不足，无法升级技能";
                break;
            case 19:
                t.text = "继续抽奖";
                break;
            case 20:
                t.text = "该功能需要连接网络才能使用";
                break;
            default:
                break;
        }
    }

    private void disableGobj()
    {
        gameObject.SetActive(false);
    }


}
