using UnityEngine;

public class InitNewPlayer : MonoBehaviour
{
    private void Awake()
    {
        if (PlayerPrefs.GetInt("TheFirst") == 0) {
            PlayerPrefs.SetInt("tur", 0);//Khi vào game lần đầu tiên thì sẽ hiện lên tut
            PlayerPrefs.SetInt("TheFirst", 1);

            PlayerPrefs.SetString("selectmap", "mapnormal1");//Map khi vào lần đầu tiên
            PlayerPrefs.SetInt("unlockleveleasy", 90);//Mở map dễ khi vào lần đầu
            PlayerPrefs.SetInt("levelnv", 1);//Lấy cấp độ nhân vật
            PlayerPrefs.SetFloat("exp", 0f);//Lấy kinh nghiệm nhân vật
            PlayerPrefs.SetString("name", "Dark Legend");//Tên mặc định của nhân vật
            PlayerPrefs.SetInt("skill1", 1);//Khóa chiêu 1 lại
            PlayerPrefs.SetInt("skill2", 1);//Chiêu 2
            PlayerPrefs.SetInt("skill3", 1);//Chiêu 3
            PlayerPrefs.SetInt("Passiveskill1", 1);//Khóa chiêu bị động 1 lại
            PlayerPrefs.SetInt("Passiveskill2", 1);//Chiêu bị động 2
            PlayerPrefs.SetInt("Passiveskill3", 1);//Chiêu bị động 3
            PlayerPrefs.SetInt("Passiveskill5", 1);
            PlayerPrefs.SetInt("attack1", 1);//Đánh thường 1
            PlayerPrefs.SetFloat("skill1countdown", 30f);//Thời gian khi dùng chiêu 1
            PlayerPrefs.SetFloat("skill2countdown", 25f);//Thời gian chiêu 2
            PlayerPrefs.SetFloat("skill3countdown", 40f);//Thời gian chiêu 3
            PlayerPrefs.SetFloat("Passiveskill5value", 3f);
            PlayerPrefs.SetInt("indexweapon", 0);//Trang bị vũ khí hiện tại
            PlayerPrefs.SetInt("indexhelmet", 0);//Giáp đầu hiện tại
            PlayerPrefs.SetInt("indexbody", 0);//Giáp thân hiện tại
            PlayerPrefs.SetInt("ulattack1", 1);//Lựa chọn của nhân vật khi chơi lần đầu
            PlayerPrefs.SetInt("ulskill1", 1);
            PlayerPrefs.SetInt("ulskill2", 0);
            PlayerPrefs.SetInt("ulskill3", 0);
            PlayerPrefs.SetInt("ulPassiveskill1", 0);
            PlayerPrefs.SetInt("ulPassiveskill2", 0);
            PlayerPrefs.SetInt("ulPassiveskill3", 0);
            PlayerPrefs.SetInt("ulPassiveskill5", 1);
            PlayerPrefs.SetFloat("gold", 0f);//Tiền mặc định ở shop màu xám
            PlayerPrefs.SetFloat("gem", 0f);//Tiền mặc định ở shop màu tím
            PlayerPrefs.SetInt("unlocklevelnormal", 1);//Mở bản đồ thường đầu tiên
            PlayerPrefs.SetFloat("volumnMusic", 1f);//Âm lượng nhạc nền
            PlayerPrefs.SetFloat("volumnFX", 1f);//Âm lượng khi đánh quái
            PlayerPrefs.SetInt("indexbody", 100);
            PlayerPrefs.SetInt("indexhelmet", 100);
            PlayerPrefs.SetInt("indexweapon", 100);
            PlayerPrefs.SetInt("firtInven",1);
            PlayerPrefs.SetInt("ftur", 0);
        }
        else {
            PlayerPrefs.SetInt("ftur", 7);
            if (PlayerPrefs.GetInt("firtInven")==0)
            {
                PlayerPrefs.SetInt("firtInven", 1);
                PlayerPrefs.SetInt("indexbody", 100);
                PlayerPrefs.SetInt("indexhelmet", 100);
                PlayerPrefs.SetInt("indexweapon", 100);
            }
        }
    }
}
