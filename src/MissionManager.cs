/*
 * Generic singleton base for mission progress counters. Each subclass T gets its own static
 * instance, because statics are per closed generic type. The first object of a type keeps itself
 * across scene loads and later ones destroy themselves. InitMission zeroes the three progress keys
 * built from the subclass's prefix.
 */
using UnityEngine;

/// <summary>
/// ミッションの進み具合(連れてきた猫、お魚、スコアの合計)を管理するクラスの基底
/// キーは各ミッションのキー + Mission.REQUIRE_CATEGORY の名前
/// </summary>
public class MissionManager<T> : MonoBehaviour where T : MissionManager<T>
{
    static T _instance = null;//インスタンス

    public static T instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (_instance == null)
        {
            // The cast holds because T is constrained to this class and the component is the
            // subclass itself.
            _instance = (T)this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// 進み具合を0に戻す
    /// </summary>
    protected void InitMission(string missionKey)
    {
        SaveData.instance.SaveInt(missionKey + Mission.REQUIRE_CATEGORY.MISSION_GET_NEKO, 0);
        SaveData.instance.SaveInt(missionKey + Mission.REQUIRE_CATEGORY.MISSION_GET_FISH, 0);
        // The score is reset as text because subclasses read it back with long.Parse.
        SaveData.instance.SaveString(missionKey + Mission.REQUIRE_CATEGORY.MISSION_GET_SCORE, "0");
    }
}
