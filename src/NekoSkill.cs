/*
 * Holds one cat's skill as data set in the Inspector, exposed through read-only properties: a main
 * skill and a sub skill, each paired with its own float amount. SkillManager.SetLeaderSkill reads
 * both pairs and adds each amount to the matching running total.
 */
using UnityEngine;
using NEKOSKILL;

/// <summary>
/// 猫のうちねこスキル
/// メインスキルとサブスキルにそれぞれ効果量がある
/// </summary>
public class NekoSkill : MonoBehaviour
{
    [SerializeField] private string _skillName;
    //スキルの説明
    [SerializeField] private string _skillIndex;
    [SerializeField] private NEKO_MAIN_SKILL _mainSkill;
    [SerializeField] private float _mainSkillValue;
    [SerializeField] private NEKO_SUB_SKILL _subSkill;
    [SerializeField] private float _subSkillValue;

    public string skillName
    {
        get { return _skillName; }
    }

    public string skillIndex
    {
        get { return _skillIndex; }
    }

    public NEKO_MAIN_SKILL mainSkill
    {
        get { return _mainSkill; }
    }

    public float mainSkillValue
    {
        get { return _mainSkillValue; }
    }

    public NEKO_SUB_SKILL subSkill
    {
        get { return _subSkill; }
    }

    public float subSkillValue
    {
        get { return _subSkillValue; }
    }
}
