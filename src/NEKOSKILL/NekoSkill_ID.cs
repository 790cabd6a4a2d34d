namespace NEKOSKILL
{
    /// <summary>
    /// Main skill of a cat; SKILL_NONE is 0 so an unset field means no skill.
    /// </summary>
    public enum NEKO_MAIN_SKILL
    {
        SKILL_NONE,                     //なし
        SKILL_TIME_UP,                  //規定時間“後追い“増加
        SKILL_TIME_ADD,                 //規定時間追加
        SKILL_GAUGE_DECREASE,           //ゲージ減少量減少
        SKILL_GUARD_NUM,                //ガード枚数
        SKILL_NEKODAMARI,               //ネコだまり
        SKILL_GURD_PROBABILITY,         //ガード確率
        SKILL_SCORE_UP,                 //スコア加算
        SKILL_MATATABI,                 //またたび効果UP
        SKILL_DASH_SPEED_UP,            //追走発動UP
        SKILL_FISH_UP,                  //食べた魚の分スコアUP
        SKILL_OBSTACLE_DECREASE,        //ゲージ減少防止
        SKILL_CHAIN,                    //コンボ

    };

    /// <summary>
    /// Sub skill of a cat; SUBSKILL_NONE is 0 so an unset field means no sub skill.
    /// </summary>
    public enum NEKO_SUB_SKILL
    {
        SUBSKILL_NONE,                  //なし
        SUBSKILL_SPEED_UP,              //移動速度UP
        SUBSKILL_SUTAMINA_UP,           //スタミナUP
        SUBSKILL_CHARISMA_UP,           //ネコの収集力UP
        SUBSKILL_DASH_SPEED_UP,         //走行速度UP
        SUBSKILL_SCORE_UP,              //スコアUP
        SUBSKILL_TIME_ADD,              //ゲーム開始時間追加
        SUBSKILL_GURD_PROBABILITY,      //ガード確率UP
        SUBSKILL_NEKODAMARI,            //ねこだまりのゲージ減少UP
        SUBSKILL_FISHNEKO,              //魚ネコ率上げる
    };

}
