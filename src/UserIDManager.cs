/*
 * Builds a numeric user ID from two IDs issued by IDFactory and keeps it in SaveData under one
 * key. The constructor loads the saved value, with 0 meaning no ID yet. CreateID must be called
 * once for each IDNumber before the combined ID exists, and DestroyUserID resets everything to 0.
 */
using UnityEngine;

public class UserIDManager : MonoBehaviour
{

    IDFactory idFactory;

    const string USER_ID_KEY = "UserIDKey";

    public enum IDNumber
    {
        ID1,//1つ目のユーザーID（動画広告用)
        ID2,//2つ目のユーザーID（ゲームの起動か重複チェック用）
    }

    uint id1 = 0;
    uint id2 = 0;
    public uint userID
    {
        get;
        private set;
    }

    public UserIDManager()
    {
        idFactory = new IDFactory();
        // Runs in the constructor, so SaveData.instance must already exist; the stored text is
        // parsed as an unsigned integer.
        string userId = SaveData.instance.LoadString(USER_ID_KEY, "0",false);
        userID =uint.Parse(userId);
        Debug.Log("ユーザーIDは" + userID + "です");
    }

    /// <summary>
    /// IDを取得するメソッド
    /// </summary>
    /// <param name="num"></param>
    public void CreateID(IDNumber num)
    {
        //ユーザーIDがすでに作られていたら
        if (userID != 0)
        {
            return;
        }
        uint id = idFactory.CreateID();//IDの発行

        switch (num)
        {
            case IDNumber.ID1:

                id1 = id;//発行したIDを格納
                break;
            case IDNumber.ID2:
                id2 = id;
                break;
        }

        // An issued ID of 0 counts as not yet issued.
        if (id1 != 0 && id2 != 0)
        {
            CreateUserID();
        }
    }

    /// <summary>
    /// ユーザーIDを作る関数
    /// </summary>
    void CreateUserID()
    {
        // Keeps the high digits of id1 and puts the high digits of id2 into its low five. For
        // example, 1234567890 and 987654321 give 1234500000 + 9876 = 1234509876. Since id2 /
        // 100000 is at most 42949, the sum stays within uint.
        id1 /= 100000;
        id1 *= 100000;
        Debug.Log("ID1 : " + id1);
        id2 /= 100000;
        Debug.Log("ID2 : " + id2);
        userID = id1 + id2;
        SaveData.instance.Set(USER_ID_KEY, userID.ToString(), false);
        SaveData.instance.Save();
        Debug.Log("ユーザーIDは" + userID + "です");
    }

    public void DestroyUserID()
    {
        userID = 0;
        id1 = 0;
        id2 = 0;
        SaveData.instance.Set(USER_ID_KEY, userID.ToString(),false);
        SaveData.instance.Save();
    }

    /// <summary>
    /// ユーザーIDが作成済みかを見る
    /// </summary>
    public void CheckUserID()
    {
        if (userID != 0)
        {
            Debug.Log("ユーザーIDはすでに作成されています");
            return;
        }
    }
    void OnApplicationQuit()
    {
        Save();
    }
    void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }
    public void Save()
    {
        SaveData.instance.Set(USER_ID_KEY, userID.ToString(), false);
        SaveData.instance.Save();
    }
}
