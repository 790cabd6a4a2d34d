/*
 * Gathers the skill effects for one game scene without DontDestroyOnLoad. Additive totals start at
 * 0, and DashSpeedUpValue and ScoreUpValue start at 1 in Awake. SetLeaderSkill and SetItemSkill
 * each add on top of these, so calling SetLeaderSkill twice doubles the leader's share. The static
 * readyButtoms list outlives scene changes until SetItemSkill empties it.
 */
using System.Collections.Generic;
using UnityEngine;
using NEKOSKILL;

/// <summary>
/// インゲーム中のスキル効果をまとめるクラス
/// 倍率は1、加算値は0から始まり、リーダースキルとアイテムの分だけ足される
/// </summary>
public class SkillManager : MonoBehaviour
{
    static SkillManager _instance = null;//インスタンス

    public static SkillManager instance
    {
        get { return _instance; }
    }

    //準備画面に出たアイテム(シーンが変わっても選ばれたかを読めるように残し、ゲーム開始時に使い切る)
    public static readonly List<ReadyButtom> readyButtoms = new List<ReadyButtom>();

    //加算
    public float SpeedUpValue { get; private set; }
    public float StaminaUpValue { get; private set; }
    public int CharismaUpValue { get; private set; }
    public int FishUpvValue { get; private set; }
    public float GaugeDecreaseValue { get; private set; }
    public float TimeAddValue { get; private set; }
    public float TimeUPValue { get; private set; }
    //倍率
    public float DashSpeedUpValue { get; private set; }
    public float ScoreUpValue { get; private set; }

    void Awake()
    {
        // Unity's null check is false for an instance destroyed along with its old scene, so a
        // SkillManager in the next scene takes over and starts again from the base values.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;

        // The multipliers start at 1 because skills add to them: a score skill worth 0.2 makes
        // ScoreUpValue 1.2.
        DashSpeedUpValue = 1;
        ScoreUpValue = 1;
    }

    /// <summary>
    /// リーダー猫のスキルを反映する
    /// 効果量を持たないスキル(ガード、ねこだまりなど)は何もしない
    /// </summary>
    public void SetLeaderSkill(NekoSkill skill)
    {
        // The main and sub skills can feed the same total: a main SKILL_SCORE_UP of 0.3 plus a sub
        // SUBSKILL_SCORE_UP of 0.2 gives a ScoreUpValue of 1.5.
        float value = skill.mainSkillValue;
        switch (skill.mainSkill)
        {
            case NEKO_MAIN_SKILL.SKILL_TIME_UP:
                TimeUPValue += value;
                break;
            case NEKO_MAIN_SKILL.SKILL_TIME_ADD:
                TimeAddValue += value;
                break;
            case NEKO_MAIN_SKILL.SKILL_GAUGE_DECREASE:
                GaugeDecreaseValue += value;
                break;
            case NEKO_MAIN_SKILL.SKILL_SCORE_UP:
                ScoreUpValue += value;
                break;
            case NEKO_MAIN_SKILL.SKILL_DASH_SPEED_UP:
                DashSpeedUpValue += value;
                break;
        }

        value = skill.subSkillValue;
        switch (skill.subSkill)
        {
            case NEKO_SUB_SKILL.SUBSKILL_SPEED_UP:
                SpeedUpValue += value;
                break;
            case NEKO_SUB_SKILL.SUBSKILL_SUTAMINA_UP:
                StaminaUpValue += value;
                break;
            case NEKO_SUB_SKILL.SUBSKILL_CHARISMA_UP:
                // The cast truncates toward zero, so a value of 2.9 adds 2.
                CharismaUpValue += (int)value;
                break;
            case NEKO_SUB_SKILL.SUBSKILL_DASH_SPEED_UP:
                DashSpeedUpValue += value;
                break;
            case NEKO_SUB_SKILL.SUBSKILL_SCORE_UP:
                ScoreUpValue += value;
                break;
            case NEKO_SUB_SKILL.SUBSKILL_TIME_ADD:
                TimeAddValue += value;
                break;
            case NEKO_SUB_SKILL.SUBSKILL_FISHNEKO:
                FishUpvValue += (int)value;
                break;
        }
    }

    /// <summary>
    /// 準備画面で選ばれているアイテムを反映する
    /// </summary>
    public void SetItemSkill()
    {
        foreach (ReadyButtom item in readyButtoms)
        {
            // Unselected entries add nothing, but they are still removed by the Clear below.
            if (!item.IsSelect)
            {
                continue;
            }

            switch (item.id)
            {
                case READYBUTTOM.ITEMID.SPEED_UP:
                    SpeedUpValue += item.value;
                    break;
                case READYBUTTOM.ITEMID.STAMINA_UP:
                    StaminaUpValue += item.value;
                    break;
                case READYBUTTOM.ITEMID.CHARISMA_UP:
                    CharismaUpValue += (int)item.value;
                    break;
                case READYBUTTOM.ITEMID.FISH_UP:
                    FishUpvValue += (int)item.value;
                    break;
                case READYBUTTOM.ITEMID.TIME_UP:
                    TimeUPValue += item.value;
                    break;
            }
        }
        // After the clear, a second call adds nothing, so item effects apply once per filling of
        // the list.
        readyButtoms.Clear();
    }
}
