/*
 * Holds inspector-set conditions for a rare neko: which appearance triggers apply, which
 * conditions are checked, and the threshold for each (toy points, probability, weekday, time slot,
 * colours, streak, carried count, play time, collisions and clear). It has no logic; each
 * serialized field is exposed through a read-only property.
 */
using System;
using UnityEngine;

public class RareNekoData : MonoBehaviour
{
    /// <summary>
    /// As the last member, ALL has the int value 5, one past FIRST_GET.
    /// </summary>
    public enum RareNekoEmergenceStart
    {
        REAL_TIME,        //リアルタイムで出現
        DAY,                //日にちで出現
        PARK_TOY_POINT,                //おもちゃポイントで出現
        PROBABILITY,                //特定の確率で出現
        FIRST_GET,                //特定のネコを何回も連れてきた時に出現
        ALL
    }

    /// <summary>
    /// ALL has the int value 7, one past CONTINUOUS_COLOR.
    /// </summary>
    public enum RareNekoEmergence
    {
        CONNECT_MAX,        //ネコ連れてる最大数
        CONNECT_MIN,        //ネコ連れてる最小数
        PLAY_TIME_END,         //遊んでいる時間（終了）
        PLAY_TIME_START,        //遊んでいる時間（開始）
        COLLISION_NUM,// 一定の数ネコとぶつかる
        CLEAR,      //初クリア
        CONTINUOUS_COLOR, //NekoColorに同じ色のネコを指定して、連続でとるとレアネコ出現
        ALL
    }


    // Parameter
    // レア猫出現条件
    [SerializeField] private RareNekoEmergenceStart[] _rareNekoEmergenceStart = null;

    // 性格
    [SerializeField] private NekoData.NekoPersonality _nekoPersonality;

    // レア猫出現条件（１つでも当てはまったらレア猫出現）
    [SerializeField] private RareNekoEmergence[] _rareNekoEmergence = null;

    // おもちゃポイントを持っていたら
    [SerializeField] private int _toyPoint;

    // 確率ネコ
    [SerializeField] private float _emergenceProbability;

    // 何曜日か指定
    [SerializeField] private DayOfWeek _day;

    // 何時から何時か指定
    [SerializeField] private ApplicationData.LOGINTIME _time;

    // レア猫出現条件が１つでも当てはまった時に、発生する。

    // 指定した色をつれている時
    [SerializeField] private NekoData.NekoColor[] _nekoColor = null;

    // 指定した色の時に後何連続とっていると、
    [SerializeField] private int _continuousColor = 0;

    // ２つの間で指定
    // 指定した数ネコを連れている時
    [SerializeField] private float _connectedMaxNum = 0;

    // 指定した数ネコを連れている時
    [SerializeField] private float _connectedMinNum = 0;

    // 一回の遊びのプレイ時間が何秒以上たったら
    [SerializeField] private float _playTimeEnd = 0;

    // 一回の遊びのプレイ時間が何秒たったら
    [SerializeField] private float _playTimeStart = 0;

    // 一回の遊びのうちに指定した数のネコとぶつかる
    [SerializeField] private float _collisionNum = 0;

    // クリアした

    [SerializeField] private float _clear = 0;




    // Getter
    public RareNekoData.RareNekoEmergenceStart[] rareNekoEmergenceStart
    {
        // Returns the serialized array itself, so a caller writing to its elements changes this
        // component's data.
        get { return _rareNekoEmergenceStart; }
    }

    public NekoData.NekoPersonality nekoPersonality
    {
        get { return _nekoPersonality; }
    }

    public RareNekoData.RareNekoEmergence[] rareNekoEmergence
    {
        get { return _rareNekoEmergence; }
    }

    public int toyPoint
    {
        get { return _toyPoint; }
    }

    public float emergenceProbability
    {
        get { return _emergenceProbability; }
    }

    /// <summary>
    /// DayOfWeek is the System enum, so an unset value is Sunday (0).
    /// </summary>
    public DayOfWeek day
    {
        get { return _day; }
    }

    public ApplicationData.LOGINTIME time
    {
        get { return _time; }
    }

    public float connectedMaxNum
    {
        get { return _connectedMaxNum; }
    }

    public float connectedMinNum
    {
        get { return _connectedMinNum; }
    }

    public float playTimeEnd
    {
        get { return _playTimeEnd; }
    }

    public float playTimeStart
    {
        get { return _playTimeStart; }
    }

    public float collisionNum
    {
        get { return _collisionNum; }
    }

    public float clear
    {
        get { return _clear; }
    }

    /// <summary>
    /// Like the other array getters, this hands out the serialized array itself rather than a copy.
    /// </summary>
    public NekoData.NekoColor[] nekoColor
    {
        get { return _nekoColor; }
    }

    /// <summary>
    /// Read this together with nekoColor: the field comment ties this streak count to the colours
    /// listed there.
    /// </summary>
    public int continuousColor
    {
        get { return _continuousColor; }
    }
}
