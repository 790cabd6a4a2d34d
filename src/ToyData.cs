/*
 * Holds the data for one toy and is attached both to catalog prefabs and to playground slots. Copy
 * moves one toy's values into another instance, and toyID is the only property with a setter.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// おもちゃ1つ分のデータ
/// カタログのプレハブと遊び場の設置場所に付ける
/// </summary>
public class ToyData : MonoBehaviour
{
    //おもちゃのサイズ
    public enum Size { SIZE_S, SIZE_M, SIZE_L }

    /// <summary>
    /// おもちゃのID
    /// 0は何も置いていない状態、値はToyDataManagerのリストの番号と同じ
    /// </summary>
    public enum ToyID
    {
        /// <summary>
        /// TOY_NONE and NONE share the value 0, so they compare equal and both mean an empty slot.
        /// TOY_001 follows as 1, up to TOY_053 as 53.
        /// </summary>
        TOY_NONE = 0,
        NONE = 0,
        TOY_001, TOY_002, TOY_003, TOY_004, TOY_005, TOY_006, TOY_007, TOY_008, TOY_009, TOY_010,
        TOY_011, TOY_012, TOY_013, TOY_014, TOY_015, TOY_016, TOY_017, TOY_018, TOY_019, TOY_020,
        TOY_021, TOY_022, TOY_023, TOY_024, TOY_025, TOY_026, TOY_027, TOY_028, TOY_029, TOY_030,
        TOY_031, TOY_032, TOY_033, TOY_034, TOY_035, TOY_036, TOY_037, TOY_038, TOY_039, TOY_040,
        TOY_041, TOY_042, TOY_043, TOY_044, TOY_045, TOY_046, TOY_047, TOY_048, TOY_049, TOY_050,
        TOY_051, TOY_052, TOY_053
    }

    [SerializeField] private ToyID _toyID;
    //名前
    [SerializeField] private string _toyName;
    //おもちゃポイント
    [SerializeField] private int _toyPoint;
    [SerializeField] private Size _toySize;
    [SerializeField] private NPlaything.RARITY _rarity;
    //かかわりネコ(いなければnull)
    [SerializeField] private NekoData _nekoDatacs;
    //おもちゃの画像
    [SerializeField] private Image _toyimage;
    //フレーバーテキスト
    [SerializeField] private TextAsset _flaver1;

    public ToyID toyID
    {
        get { return _toyID; }
        set { _toyID = value; }
    }

    public string toyName
    {
        get { return _toyName; }
    }

    public int toyPoint
    {
        get { return _toyPoint; }
    }

    public Size toySize
    {
        get { return _toySize; }
    }

    public NPlaything.RARITY rarity
    {
        get { return _rarity; }
    }

    public NekoData nekoDatacs
    {
        get { return _nekoDatacs; }
    }

    public Image toyimage
    {
        get { return _toyimage; }
    }

    public TextAsset flaver1
    {
        get { return _flaver1; }
    }

    public Sprite GetToySprite()
    {
        // _toyimage must be assigned before this is called.
        return _toyimage.sprite;
    }

    /// <summary>
    /// 他のおもちゃのデータを写す
    /// </summary>
    public void Copy(ToyData src)
    {
        _toyID = src._toyID;
        _toyName = src._toyName;
        _toyPoint = src._toyPoint;
        _toySize = src._toySize;
        _rarity = src._rarity;
        _nekoDatacs = src._nekoDatacs;
        // Every serialized field except the image is copied directly; the image is handled below.
        _flaver1 = src._flaver1;

        // 設置場所は自分の画像に絵を写し、画像を持たないデータ(new ToyData())は元の画像を指す
        if (_toyimage != null)
        {
            // Only the sprite changes, so the slot keeps its own Image component in its own
            // layout.
            _toyimage.sprite = src.GetToySprite();
        }
        else
        {
            // Because this shares the source's Image, any later change to that Image's sprite also
            // shows through GetToySprite here.
            _toyimage = src._toyimage;
        }
    }
}
