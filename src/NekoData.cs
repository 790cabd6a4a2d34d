/*
 * Holds one cat's data and sits both on catalog prefabs and on cats in the scene. Catalog values
 * are set in the inspector. The set methods copy them into a scene cat through Copy, which moves
 * every inspector field except kind and state. The stray variant also copies state. The enums here
 * are stored as their int values in save keys and lists elsewhere.
 */
using UnityEngine;

/// <summary>
/// 猫1匹分のデータ
/// カタログ(NekoDataManager)のプレハブと、シーンの猫オブジェクトに付ける
/// </summary>
public class NekoData : MonoBehaviour
{
    //猫の色
    public enum NekoColor
    {
        /// <summary>
        /// _nekoColor is an array, so a cat can carry several colours.
        /// </summary>
        NEKOCOLOR_WHITE,
        NEKOCOLOR_BLACK,
        NEKOCOLOR_BROWN,
        NEKOCOLOR_GRAY,
        NEKOCOLOR_ORANGE,
        NEKOCOLOR_ALL       //色なし
    }

    //猫のID
    public enum NekoId
    {
        /// <summary>
        /// Values run from 0, so ID_NEKO_001 is 0 and ID_NEKO_038 is 37. Save keys and the saved
        /// park list use these numbers, so inserting or reordering entries changes what saved data
        /// refers to.
        /// </summary>
        ID_NEKO_001, ID_NEKO_002, ID_NEKO_003, ID_NEKO_004, ID_NEKO_005, ID_NEKO_006, ID_NEKO_007, ID_NEKO_008,
        ID_NEKO_009, ID_NEKO_010, ID_NEKO_011, ID_NEKO_012, ID_NEKO_013, ID_NEKO_014, ID_NEKO_015, ID_NEKO_016,
        ID_NEKO_017, ID_NEKO_018, ID_NEKO_019, ID_NEKO_020, ID_NEKO_021, ID_NEKO_022, ID_NEKO_023, ID_NEKO_024,
        ID_NEKO_025, ID_NEKO_026, ID_NEKO_027, ID_NEKO_028, ID_NEKO_029, ID_NEKO_030, ID_NEKO_031, ID_NEKO_032,
        ID_NEKO_033, ID_NEKO_034, ID_NEKO_035, ID_NEKO_036, ID_NEKO_037, ID_NEKO_038,
        /// <summary>
        /// Equals 38, one past the last cat.
        /// </summary>
        ID_ALL
    }

    //猫の種類
    public enum NekoKind
    {
        /// <summary>
        /// Kind is not moved by Copy, so a scene object keeps the kind it was given.
        /// </summary>
        NEKOKIND_PLAYER,        //プレイヤー猫
        NEKOKIND_FOLLOWING,     //ついてくる猫
        NEKOKIND_STRAY,         //野良猫
    }

    //性格
    public enum NekoPersonality
    {
        NEKOPERSONALITY_Natural,
        NEKOPERSONALITY_LaidBack,
        NEKOPERSONALITY_Chatter,
        NEKOPERSONALITY_HardWorker,
        NEKOPERSONALITY_Impatient,
        NEKOPERSONALITY_Naughty,
    }

    //レアリティ
    public enum NekoRarity
    {
        NEKO_NORMAL,
        NEKO_RERA,
    }

    //猫の状態
    public enum NekoState
    {
        /// <summary>
        /// MainNekoMotion moves a cat only in CIRCLING.
        /// </summary>
        NEKOSTATE_RUN,          //走っている
        NEKOSTATE_SLEEP,        //寝ている
        NEKOSTATE_CIRCLING,     //うろうろ
        NEKOSTATE_GETAWAY,      //逃げる
        NEKOSTATE_PLUNGING,     //突っ込んでくる
        NEKOSTATE_ALL
    }

    /// <summary>
    /// Inspector-set values. Only id, kind and state have public setters; the rest change only
    /// through Copy.
    /// </summary>
    [SerializeField] private NekoId _nekoId;
    [SerializeField] private string _nekoName;
    [SerializeField] private NekoKind _nekoKind;
    [SerializeField] private NekoState _nekoState;
    [SerializeField] private NekoPersonality _nekoPersonality;
    [SerializeField] private NekoRarity _nekoRarity;
    //星の数
    [SerializeField] private NPlaything.RARITY _rarityStarNum;
    [SerializeField] private Neko_enum.APPEARANCE _nekoAppearance;
    [SerializeField] private NekoColor[] _nekoColor;

    //ステータス
    [SerializeField] private int _speed;
    [SerializeField] private int _stamina;
    [SerializeField] private int _charisma;
    [SerializeField] private int _growthSpeed;
    [SerializeField] private int _growthStamina;
    [SerializeField] private int _growthCharisma;

    //なつき度の最大値
    [SerializeField] private float _natsukiLevel = 1;
    //幸運レベルが上がるゲージ量
    [SerializeField] private float _luckLavelUp = 100;

    //図鑑の画像
    [SerializeField] private Sprite _image;
    //ガチャの画像
    [SerializeField] private Sprite _gatyaImage;
    [SerializeField] private TextAsset[] _flavorText;
    //鳴き声
    [SerializeField] private string _nekoSoundKey;
    //うちねこスキル
    [SerializeField] private NekoSkill _nekoSkillData;

    //現在のなつき度
    [HideInInspector] public float _natsuki;

    public NekoId nekoId
    {
        get { return _nekoId; }
        set { _nekoId = value; }
    }

    public string nekoName
    {
        get { return _nekoName; }
    }

    public NekoKind nekoKind
    {
        get { return _nekoKind; }
        set { _nekoKind = value; }
    }

    public NekoState nekoState
    {
        get { return _nekoState; }
        set { _nekoState = value; }
    }

    public NekoPersonality nekoPersonality
    {
        get { return _nekoPersonality; }
    }

    public NekoRarity nekoRarity
    {
        get { return _nekoRarity; }
    }

    public NPlaything.RARITY RarityStarNum
    {
        get { return _rarityStarNum; }
    }

    public Neko_enum.APPEARANCE nekoAppearance
    {
        get { return _nekoAppearance; }
    }

    public NekoColor[] nekoColor
    {
        get { return _nekoColor; }
    }

    public float natsukiLevel
    {
        get { return _natsukiLevel; }
    }

    public float luckLavelUp
    {
        get { return _luckLavelUp; }
    }

    public TextAsset[] FlavorText
    {
        get { return _flavorText; }
    }

    public string nekoSoundKey
    {
        get { return _nekoSoundKey; }
    }

    public NekoSkill nekoSkillData
    {
        get { return _nekoSkillData; }
    }

    public int getSpeed() { return _speed; }
    public int getStamina() { return _stamina; }
    public int getCharisma() { return _charisma; }
    public int getGrowthSpeed() { return _growthSpeed; }
    public int getGrowthStamina() { return _growthStamina; }
    public int getGrowthCharisma() { return _growthCharisma; }

    public Sprite GetImage() { return _image; }
    public Sprite GetGatyaImage() { return _gatyaImage; }

    /// <summary>
    /// プレイヤー猫にカタログの猫のデータを入れる
    /// 種類(PLAYER)と状態はそのまま
    /// </summary>
    public void SetPlayerNekoData(NekoData data, NekoData source)
    {
        // Copy writes into data rather than into this object. Callers pass the object's own
        // NekoData, and kind and state are left as they were.
        Copy(data, source);
    }

    /// <summary>
    /// 野良猫にカタログの猫のデータを入れる
    /// 状態もカタログのものになる(通常猫はこの後に抽選される)
    /// </summary>
    public void SetStrayNekoData(NekoData data, NekoData source)
    {
        Copy(data, source);
        // Only strays take the catalog state on top of the shared copy.
        data._nekoState = source._nekoState;
    }

    private static void Copy(NekoData data, NekoData source)
    {
        // Arrays, sprites and the skill are assigned as references, so the scene cat and the
        // catalog entry share the same arrays and objects.
        data._nekoId = source._nekoId;
        data._nekoName = source._nekoName;
        data._nekoPersonality = source._nekoPersonality;
        data._nekoRarity = source._nekoRarity;
        data._rarityStarNum = source._rarityStarNum;
        data._nekoAppearance = source._nekoAppearance;
        data._nekoColor = source._nekoColor;
        data._speed = source._speed;
        data._stamina = source._stamina;
        data._charisma = source._charisma;
        data._growthSpeed = source._growthSpeed;
        data._growthStamina = source._growthStamina;
        data._growthCharisma = source._growthCharisma;
        data._natsukiLevel = source._natsukiLevel;
        data._luckLavelUp = source._luckLavelUp;
        data._image = source._image;
        data._gatyaImage = source._gatyaImage;
        data._flavorText = source._flavorText;
        data._nekoSoundKey = source._nekoSoundKey;
        data._nekoSkillData = source._nekoSkillData;
    }
}
