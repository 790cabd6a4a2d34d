/*
 * Spawns stray cats around the player during play from a pool of pre-created objects. A coroutine
 * started in Start runs once per frame. On its first pass it builds the pool and sorts in-game cat
 * definitions into normal and rare sets, keeping rare cats only when their start conditions pass.
 * That pass also builds weighted lotteries for cat states, picked by the player's personality, and
 * for fish. Every pass then tries to place one normal cat and rechecks each rare cat's in-play
 * conditions. Placement draws a point in a fixed rectangle around the player but outside a
 * camera-sized box, reuses the first inactive pooled object and fills it through NekoForm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Neko_enum;
using UnityEngine.UI;




/*======================================================

	InGameシーン　捨て猫生成（猫ファクトリー）スクリプト

========================================================
    OBJ/NekoFactory
========================================================
*/

public class NekoFactory : MonoBehaviour
{
    //捨て猫の数
    public int MaxNekoFactoryNum;

    //表示される捨て猫の数
    public int MaxActiveNekoNum;

    //猫データプレハブ
    [SerializeField] public GameObject NekoDataObj;

    //猫の種類
    private Dictionary<NekoData.NekoId, NekoData> normalNekoDat;

    //猫アニメーションのデータ
    private Dictionary<NekoData.NekoId, NekoAnimatorData> normalNekoAnimeDat;

    //猫の種類
    private Dictionary<NekoData.NekoId, NekoData> nekoDat;

    //猫の種類
    private Dictionary<NekoData.NekoId, RareNekoData> rareNekoDat;

    //猫アニメーションのデータ
    private Dictionary<NekoData.NekoId, NekoAnimatorData> rareNekoAnimeDat;

    //各パーソナリティにおける猫の状態抽選確率
    private Dictionary<NekoData.NekoState, int> naturalNekoStateDat;
    /// <summary>
    /// Like naturalNekoStateDat, each of these maps the four states to weights and is filled by
    /// SetLotteryTable from one shared table.
    /// </summary>
    private Dictionary<NekoData.NekoState, int> laidBackNekoStateDat;
    private Dictionary<NekoData.NekoState, int> chatterNekoStateDat;
    private Dictionary<NekoData.NekoState, int> hardWorkerNekoStateDat;
    private Dictionary<NekoData.NekoState, int> impatientNekoStateDat;
    private Dictionary<NekoData.NekoState, int> naughtyNekoStateDat;
	/// <summary>
	/// Fish weights for cats in the CIRCLING and GETAWAY states, where the FISH_ALL entry stands
	/// for no fish; both are built by FishSetLotteryTable.
	/// </summary>
	private Dictionary<FishData.FishId, int> fishCirclingDat;
	private Dictionary<FishData.FishId, int> fishGetawayDat;
    /// <summary>
    /// Inspector tables of at least 24 weights each; only the one matching the player cat's
    /// personality is used.
    /// </summary>
    [SerializeField] private int[] naturalTable;
    [SerializeField] private int[] laidBackTable;
    [SerializeField] private int[] chatterTable;
    [SerializeField] private int[] hardWorkerTable;
    [SerializeField] private int[] impatientTable;
    [SerializeField] private int[] naughtyTable;

	/// <summary>
	/// Four weights each, in the order no fish, blue, red, gold.
	/// </summary>
	[SerializeField] public int[] fishLotteryCircling;
	[SerializeField] public int[] fishLotteryGetawy;
	/// <summary>
	/// normalNeko holds every one-star id for random picks; rareNeko holds rare ids still waiting
	/// to appear and shrinks as they spawn.
	/// </summary>
	private List<NekoData.NekoId> normalNeko = new List<NekoData.NekoId>();
	private List<NekoData.NekoId> rareNeko = new List<NekoData.NekoId>();

    //オブジェクトの大きさ
    private Vector2 objectSize;

	//猫アクティブ領域の大きさ
	private Vector2 nekoFactorySize;
    //猫アクティブ禁止領域の大きさ
    private Vector2 nekoFactoryBan;

    //カメラクラス
    private ZoomCamera2D zoomCamera2D;

    //プレイヤー猫のオブジェクト
    private GameObject playerObj;

    //プレイヤー猫クラス
    private NekoData playerNekoData;


    //インゲームマネージャークラス
    private InGameManager inGameManagerCs;

    //猫データマネージャークラス
    private NekoDataManager nekoDataManagerCs;


    /// <summary>
    /// Stays false until SetUp has run to its end, and Loop checks it every frame.
    /// </summary>
    [HideInInspector] public bool isSetUp;
    private IEnumerator loop;


	//トモ猫カットインアニメーションクラス
	[SerializeField] private TomoNekoCutIn tomoneko;




	/// <summary>
	/// Creates the dictionaries and looks up scene objects by exact name; if any named object is
	/// missing, the GetComponent call on it throws.
	/// </summary>
	void Awake()
    {
        normalNekoDat = new Dictionary<NekoData.NekoId, NekoData>();
        normalNekoAnimeDat = new Dictionary<NekoData.NekoId, NekoAnimatorData>();

        nekoDat = new Dictionary<NekoData.NekoId, NekoData>();
        rareNekoDat = new Dictionary<NekoData.NekoId, RareNekoData>();
        rareNekoAnimeDat = new Dictionary<NekoData.NekoId, NekoAnimatorData>();


        //取得
        zoomCamera2D = GameObject.Find("Main Camera").GetComponent<ZoomCamera2D>();
        playerObj = GameObject.Find("PlayerNeko");
        playerNekoData = GameObject.Find("PlayerNeko").GetComponent<NekoData>();
        inGameManagerCs = GameObject.Find("InGameManager").GetComponent<InGameManager>();
        nekoDataManagerCs = GameObject.Find("NekoDataManager").GetComponent<NekoDataManager>();
    }


    void Start()
    {
        // Loop yields before doing anything, so SetUp runs one frame after Start, once other
        // objects have run Awake and Start.
        loop = Loop();
        StartCoroutine(loop);
    }


    /// <summary>
    /// 初期設定
    /// </summary>
    private void SetUp()
    {
        //オブジェクトの大きさを取得
        objectSize = new Vector2(3.6f, 2.0f);

        //猫を表示する領域を取得
		nekoFactorySize = objectSize * zoomCamera2D.size * 3;

        //猫オブジェクトを生成 & リストに追加
        for (int i = 0; i < MaxNekoFactoryNum; i++)
        {
            // Pooled cats are created at (0, 310, 0), away from play, and named with the prefab
            // name plus their index.
            GameObject newCat = Instantiate(NekoDataObj, new Vector3(0, 310, 0), Quaternion.identity);
            newCat.name = NekoDataObj.name + i;
            inGameManagerCs.StrayNekoList.Add(newCat);
        }

        //猫のコリジョン消去
        InGameManager.instance.NekoCollisionOff();

        //猫のデータを登録
        //猫リストから猫のデータを取得する
        for (int i = 0; i < nekoDataManagerCs.NekoDataObj.Length; i++)
        {
            // Both components come from the same definition object, so a definition missing
            // NekoAnimatorData stores null for its animation data.
            NekoData newNekoDat = nekoDataManagerCs.NekoDataObj[i].GetComponent<NekoData>();
            NekoAnimatorData newNekoAnimeDat = nekoDataManagerCs.NekoDataObj[i].GetComponent<NekoAnimatorData>();


            // Definitions that are not marked for in-game appearance are skipped entirely.
            if(newNekoDat.nekoAppearance != Neko_enum.APPEARANCE.APPEARANCE_INGAME)
            {
                continue;
            }


            // One-star cats become normal; every other rarity goes through the start-condition
            // check below. Dictionary.Add throws if two definitions share a nekoId.
            if (newNekoDat.RarityStarNum == NPlaything.RARITY.RARITY_ONE)
            {
                normalNekoDat.Add(newNekoDat.nekoId, newNekoDat);
                normalNeko.Add(newNekoDat.nekoId);

                normalNekoAnimeDat.Add(newNekoDat.nekoId, newNekoAnimeDat);
            }
            else
            {
                RareNekoData newRareDat = nekoDataManagerCs.NekoDataObj[i].GetComponent<RareNekoData>();


                // bonus counts satisfied start conditions and must reach the number of listed
                // conditions. The check runs only here, once per session.
                int bonus = 0;

                // Set when the PROBABILITY roll passes. FIRST_GET reads it, so it only has an
                // effect when PROBABILITY comes earlier in the array.
                var flag = false;

                for (int j = 0; j < newRareDat.rareNekoEmergenceStart.Length; j++)
                {
                    switch (newRareDat.rareNekoEmergenceStart[j])
                    {
                        case RareNekoData.RareNekoEmergenceStart.PARK_TOY_POINT:
                            if (InGameManager.instance.ToyPoints >= newRareDat.toyPoint)
                                bonus++;
                            break;
                        case RareNekoData.RareNekoEmergenceStart.REAL_TIME:

                            if (GameManager.instance.ApplicationData.loginTimeZone == newRareDat.time)
                                bonus++;
                            break;
                        case RareNekoData.RareNekoEmergenceStart.DAY:
                            System.DayOfWeek day = GameManager.instance.ApplicationData.loginDayOfWeek;
                            if (day == newRareDat.day)
                                bonus++;
                            break;
                        case RareNekoData.RareNekoEmergenceStart.PROBABILITY:
                            // The luck bonus grows with the player cat's luck level at a rate set
                            // by its stars, with a cap for each star count. For example, at one
                            // star luck 50 gives 5.0, and luck 120 gives 12 capped to 10. At five
                            // stars the rate is 0.5 per level, capped at 50.
                            int luckLevel = CollectNekoNumManager.instance.LoadNekoLuckLevel(PlayerDataManager.instance.neko);//プレイヤー猫幸運レベル
                            float bonusProb = 0.0f; //ボーナス確率
                            NekoData playerData = NekoDataManager.instance.GetNekoData(PlayerDataManager.instance.neko);//プレイヤー猫のデータ

                            //プレイヤー猫の星の数によって計算結果が違う
                            if (playerData.RarityStarNum == NPlaything.RARITY.RARITY_ONE)
                            {
                                bonusProb = luckLevel * 0.1f;

                                if (bonusProb >= 10.0f)
                                {
                                    bonusProb = 10.0f;
                                }
                            }
                            if (playerData.RarityStarNum == NPlaything.RARITY.RARITY_TWO)
                            {
                                bonusProb = luckLevel * 0.15f;

                                if (bonusProb >= 15.0f)
                                {
                                    bonusProb = 15.0f;
                                }
                            }
                            if (playerData.RarityStarNum == NPlaything.RARITY.RARITY_THREE)
                            {
                                bonusProb = luckLevel * 0.2f;

                                if (bonusProb >= 20.0f)
                                {
                                    bonusProb = 20.0f;
                                }
                            }
                            if (playerData.RarityStarNum == NPlaything.RARITY.RARITY_FOUR)
                            {
                                bonusProb = luckLevel * 0.3f;

                                if (bonusProb >= 30.0f)
                                {
                                    bonusProb = 30.0f;
                                }
                            }
                            if (playerData.RarityStarNum == NPlaything.RARITY.RARITY_FIVE)
                            {
                                bonusProb = luckLevel * 0.5f;

                                if (bonusProb >= 50.0f)
                                {
                                    bonusProb = 50.0f;
                                }
                            }

                            // The roll uses the base chance plus the bonus. For example, base 5
                            // with a two-star player at luck 40 gives 5 + 6 = 11 percent.
                            if (ProbabilityCalclator.DetectFromPercent(newRareDat.emergenceProbability + bonusProb))
                            {
                                bonus++;
                                flag = true;
                            }
                            break;
                        // This case always adds one. It adds a second when the cat has never been
                        // collected and no earlier PROBABILITY roll passed, which can make up for
                        // another failed condition. For example, with [DAY, FIRST_GET], a wrong
                        // day and a first encounter give bonus 2 ≥ 2.
                        case RareNekoData.RareNekoEmergenceStart.FIRST_GET:
                            int num = CollectNekoNumManager.instance.LoadNekoNum(newNekoDat.nekoId);
                            if (num == 0)
                            {
                                //フラグがオンならばスルー
                                if (!flag)
                                {
                                    bonus++;
                                }
                            }
                            //むりやりボーナス
                            bonus++;
                            break;
                    }
                }

                // A rare cat that fails here is not registered and is not reconsidered until SetUp
                // runs again.
                if (bonus >= newRareDat.rareNekoEmergenceStart.Length)
                {
                    rareNeko.Add(newNekoDat.nekoId);
                    nekoDat.Add(newNekoDat.nekoId, newNekoDat);
                    rareNekoDat.Add(newNekoDat.nekoId, newRareDat);
                    rareNekoAnimeDat.Add(newNekoDat.nekoId, newNekoAnimeDat);
                }
            }
        }

        // The player cat's personality picks which inspector table feeds all six state lotteries.
        int[] table = GetTable(playerNekoData);

        SetLotteryTable(table);

		FishSetLotteryTable ();


        // Set last, so MainUpdate only ever runs after every lottery dictionary has been built.
        isSetUp = true;
    }

    /// <summary>
    /// ループ
    /// </summary>
    private IEnumerator Loop()
    {
        // Runs forever while this component is enabled. SetUp and the first MainUpdate happen in
        // the same frame.
        while (true)
        {
            yield return null;

            if (!isSetUp)
                SetUp();

            MainUpdate();
        }
    }

    /// <summary>
    /// メインアップデート
    /// </summary>
    private void MainUpdate()
    {
        // The spawn rectangle is reset every frame to objectSize × 15 = (54, 30), replacing
        // SetUp's camera-based value. The excluded box just after it is recomputed from the
        // current camera size; for example, size 5 gives (18, 10).
        nekoFactorySize = objectSize * 5.0f * 3.0f;

        //カメラ画面内は描画を禁止
        nekoFactoryBan = objectSize * zoomCamera2D.size;

        // Normal cats are handled before rare ones, so both may place a cat in the same frame.
        NormalNekoUpdate();

        RareNekoUpdate();
    }

    /// <summary>
    /// ノーマル猫のアップデート
    /// </summary>
    private void NormalNekoUpdate()
    {
        //以下の条件を満たしていたら猫の生成処理を行う
        //①～表示されている猫の数が最大値より少ない
        if (inGameManagerCs.NormalStrayNekoActiveList.Count < MaxActiveNekoNum)
        {
            // Offsets are drawn relative to the player, within half the rectangle each way, e.g. x
            // in [-27, 27].
            float randomX = Random.Range(-nekoFactorySize.x / 2, nekoFactorySize.x / 2);
			float randomY = Random.Range(-nekoFactorySize.y / 2, nekoFactorySize.y / 2);

            // A point inside the excluded box aborts this frame's attempt without a redraw; the
            // next frame tries again. With a box of (18, 10), offset (4, -3) is rejected and (12,
            // -3) is accepted.
            if (randomX > -nekoFactoryBan.x / 2 && randomX < nekoFactoryBan.x / 2 &&
            randomY > -nekoFactoryBan.y / 2 && randomY < nekoFactoryBan.y / 2)
            {
                return;
            }

            randomX += playerObj.transform.position.x;
            randomY += playerObj.transform.position.y;

			//表示されている猫の数が最大値より少なかったら猫が表示される
			for (int i = 0; i < inGameManagerCs.StrayNekoList.Count; i++)
            {
                // Takes the first pooled object whose activeNeko is false; if all are active,
                // nothing is placed.
                GameObject selectObj = inGameManagerCs.StrayNekoList[i];
                NekoMotion deactiveNeko = selectObj.GetComponent<NekoMotion>();

                //表示フラグが立っていなかったら
                if (!deactiveNeko.activeNeko)
                {
                    // Marked active before NekoForm so later scans in the same frame skip this
                    // object.
                    deactiveNeko.activeNeko = true;

					//セットする
					NekoAnimator nekocs = selectObj.transform.Find("NekoAnimator").gameObject.GetComponent<NekoAnimator>();
					// Passing true selects the normal path, where the id argument is not used.
					NekoForm(selectObj, nekocs, randomX, randomY, true, NekoData.NekoId.ID_ALL);

					//釣りの抽選を行う
					FishLottery (selectObj);

					// At most one normal cat is placed per frame.
					return;
                }
            }
        }
    }

	private void FishLottery(GameObject gameObject)
	{
		// NekoForm has already set nekoState, so the fish draw sees the state just chosen for this
		// cat.
		NekoData nekoData = gameObject.GetComponent<NekoData> ();
		GameObject fishAnimatorObj = gameObject.transform.Find ("fishAnimatorPrefab").gameObject;
		FishAnimator fishAnimator = gameObject.transform.Find ("fishAnimatorPrefab").gameObject.GetComponent<FishAnimator> ();


		// FISH_ALL means no fish; cats in any state other than CIRCLING or GETAWAY keep it, and
		// their fish object is hidden.
		FishData.FishId fishId = FishData.FishId.FISH_ALL;
		if (nekoData.nekoState == NekoData.NekoState.NEKOSTATE_CIRCLING) {
			fishId = ProbabilityCalclator.DetermineFromDict (fishCirclingDat);
		} else if (nekoData.nekoState == NekoData.NekoState.NEKOSTATE_GETAWAY) {
			fishId = ProbabilityCalclator.DetermineFromDict (fishGetawayDat);
		}

		if (fishId != FishData.FishId.FISH_ALL) {
			fishAnimatorObj.SetActive (true);
			fishAnimator.AnimatorUpdate (gameObject, fishId);
		}
		else{
			fishAnimatorObj.SetActive (false);
		}
	}

    private void RareNekoUpdate()
    {
        if (rareNeko == null)
        {
            return;
        }


        //出現条件比較
        for (int i = 0; i < rareNeko.Count; i++)
        {
            // Every frame each remaining rare id is rechecked, and all its in-play conditions must
            // pass in the same frame.
            NekoData.NekoId id = rareNeko[i];

            RareNekoData rareDat = GetRareNekoData(id);

            int bonus = 0;

            for (int j = 0; j < rareDat.rareNekoEmergence.Length; j++)
            {
                switch (rareDat.rareNekoEmergence[j])
                {
                    case RareNekoData.RareNekoEmergence.CONNECT_MAX:
                        // Compares one less than the NekoList count; with 6 entries, 5 is compared
                        // against the limits.
                        if (inGameManagerCs.NekoList.Count - 1 >= rareDat.connectedMaxNum)
                            bonus++;
                        break;
                    case RareNekoData.RareNekoEmergence.CONNECT_MIN:
                        if (inGameManagerCs.NekoList.Count - 1 <= rareDat.connectedMinNum)
                            bonus++;
                        break;
                    case RareNekoData.RareNekoEmergence.PLAY_TIME_END:
                        // Both time conditions read lastSecondsNum. END passes at or below
                        // playTimeEnd, and START passes at or above playTimeStart.
                        if (inGameManagerCs.lastSecondsNum <= rareDat.playTimeEnd)
                            bonus++;
                        break;
                    case RareNekoData.RareNekoEmergence.PLAY_TIME_START:
                        if (inGameManagerCs.lastSecondsNum >= rareDat.playTimeStart)
                            bonus++;
                        break;
                    case RareNekoData.RareNekoEmergence.COLLISION_NUM:
                        if (inGameManagerCs.hitCount >= rareDat.collisionNum)
                            bonus++;
                        break;
                    case RareNekoData.RareNekoEmergence.CLEAR:
                        if (inGameManagerCs.clearCount >= rareDat.clear)
                            bonus++;
                        break;
                    case RareNekoData.RareNekoEmergence.CONTINUOUS_COLOR:
                        // Needs at least continuousColor entries in ConnectNekoColor, but only the
                        // latest entry's colours are compared.
                        if (inGameManagerCs.ConnectNekoColor.Count >= rareDat.continuousColor)
                        {
                            int hit = 0;

                            NekoData.NekoColor[] element = inGameManagerCs.ConnectNekoColor[inGameManagerCs.ConnectNekoColor.Count - 1];
                            
                            for (int k = 0; k < rareDat.nekoColor.Length; k++)
                            {
                                for (int l = 0; l < element.Length; l++)
                                {
                                    // NEKOCOLOR_ALL entries in the latest chain are not counted as
                                    // matches.
                                    if (element[l] == NekoData.NekoColor.NEKOCOLOR_ALL)
                                    {
                                        continue;
                                    }

                                    if (rareDat.nekoColor[k] == element[l])
                                    {
                                        hit++;
                                    }
                                }
                            }

                            // hit counts every matching pair. For example, with nekoColor [A] and
                            // a chain of [A, A], hit is 2 against a required 1 + 2 = 3, so it
                            // fails.
                            if (hit >= rareDat.nekoColor.Length + element.Length)
                            {
                                bonus++;
                            }
                        }
                        break;
                }
            }


            // Passing here asks RareGeneration to place the cat, which can still decline because
            // of the position draw or a full pool.
            if (bonus >= rareDat.rareNekoEmergence.Length)
            {
                RareGeneration(id);
            }
        }
    }

    private void RareGeneration(NekoData.NekoId nekoId)
    {
        // Uses the same draw and excluded box as normal cats. A rejected point returns with the id
        // still in rareNeko, so the cat is retried on a later frame.
        float randomX = Random.Range(-nekoFactorySize.x / 2, nekoFactorySize.x / 2);
        float randomY = Random.Range(-nekoFactorySize.y / 2, nekoFactorySize.y / 2);

        if (randomX > -nekoFactoryBan.x / 2 && randomX < nekoFactoryBan.x / 2 &&
        randomY > -nekoFactoryBan.y / 2 && randomY < nekoFactoryBan.y / 2)
        {
            return;
        }
        
        randomX += playerObj.transform.position.x;
        randomY += playerObj.transform.position.y;
        
        //表示されている猫の数が最大値より少なかったら猫が表示される
        for (int i = 0; i < inGameManagerCs.StrayNekoList.Count; i++)
        {
            // If no pooled object is inactive, the loop ends without placing and the id stays
            // eligible.
            GameObject selectObj = inGameManagerCs.StrayNekoList[i];
            NekoMotion deactiveNeko = selectObj.GetComponent<NekoMotion>();


            //表示されていない猫が見つかったら
            if (!deactiveNeko.activeNeko)
            {
                //表示フラグを立てる
                deactiveNeko.activeNeko = true;

                //アニメータークラスを取得
                NekoAnimator newNekoAnimator = selectObj.transform.Find("NekoAnimator").gameObject.GetComponent<NekoAnimator>();

                //猫オブジェクトに必要なデータをセットする
                NekoForm(selectObj, newNekoAnimator, randomX, randomY, false, nekoId);

                //釣り中なら終わらせる
                GameObject fishAnimatorObj = selectObj.transform.Find("fishAnimatorPrefab").gameObject;
                // Rare cats never fish, so a reused object's fish display from an earlier cat is
                // turned off.
                if(fishAnimatorObj.activeSelf)
                {
                    fishAnimatorObj.SetActive(false);
                }

                //トモ猫カットインリストに追加
                tomoneko.cutInRareNekoDat.Add(nekoId, nekoDat[nekoId]);
                // nekoDat is read here and in NekoForm, before the removals below, so these
                // removals must stay last. Removing the id means each rare cat spawns at most once
                // after SetUp. Unlike normal cats, it is not added to NormalStrayNekoActiveList,
                // so it does not count toward MaxActiveNekoNum.
                tomoneko.cutInNeko.Add(nekoId);
                
                //減らす
                rareNeko.Remove(nekoId);
                nekoDat.Remove(nekoId);
                rareNekoDat.Remove(nekoId);
                rareNekoAnimeDat.Remove(nekoId);
                

                return;
            }
        }
    }

    /// <summary>
    /// 猫オブジェクト設定処理
    /// </summary>
    private void NekoForm(GameObject gameObject, NekoAnimator nekoAnimatorCs, float posX, float posY, bool rarity, NekoData.NekoId id)
    {
        // When rarity is true this takes the normal path: a random one-star definition, a state
        // lottery, and tracking in NormalStrayNekoActiveList. When false it uses the given rare id
        // and skips the lottery.
        NekoData nekoData = gameObject.GetComponent<NekoData>();
        NekoData taregeNekoData = null;
        NekoMotion nekoMotion = gameObject.GetComponent<NekoMotion>();


        //座標を設定
        gameObject.transform.position = new Vector3(posX, posY, 0);
        
        if (rarity)
        {
            // The integer Random.Range excludes its upper bound, so any index can be drawn, but
            // normalNeko must hold at least one id.
            NekoData.NekoId selectId = normalNeko[Random.Range(0, normalNeko.Count)];
            taregeNekoData = GetNormalNekoData(selectId);

            nekoMotion.nekoAnimeState = NekoMotion.NekoRun.NEKO_ALL;

 			inGameManagerCs.NormalStrayNekoActiveList.Add(gameObject);
		}
        else
        {
            // Only valid while the id is still in nekoDat, which RareGeneration guarantees by
            // calling this before its removals.
            taregeNekoData = GetNekoData(id);
        }


        //猫データ生成
        //画像データや体力の各種データを設定
        nekoData.SetStrayNekoData(nekoData, taregeNekoData);

        if (rarity)
        {
            // Runs after SetStrayNekoData has filled nekoData, so the lottery uses this cat's
            // personality rather than the pooled object's earlier one.
            nekoData.nekoState = NekoPersonalityLottery(nekoData);

            //FiverBar起動時
            if (FiverBarManager.instance.infiver)
            {
                // While fever is active, every new normal cat is forced into PLUNGING regardless
                // of the lottery.
                nekoData.nekoState = NekoData.NekoState.NEKOSTATE_PLUNGING;
            }
        }


        //猫アニメーションを設定
        nekoAnimatorCs.AnimatorUpdate(gameObject, nekoData, rarity);

        //状態を保存
        inGameManagerCs.StrayNekoActiveList.Add(gameObject);
    }

    /// <summary>
    /// These getters use the dictionary indexer, which throws KeyNotFoundException for an
    /// unregistered id. A rare id also fails once RareGeneration has removed it.
    /// </summary>
    public NekoData GetNormalNekoData(NekoData.NekoId nekoId)
    {
        return normalNekoDat[nekoId];
    }

    public NekoAnimatorData GetNormalNekoAnimeData(NekoData.NekoId nekoId)
    {
        return normalNekoAnimeDat[nekoId];
    }

    public NekoData GetNekoData(NekoData.NekoId nekoId)
    {
        return nekoDat[nekoId];
    }

    public RareNekoData GetRareNekoData(NekoData.NekoId nekoId)
    {
        return rareNekoDat[nekoId];
    }

    public NekoAnimatorData GetRareNekoAnimeData(NekoData.NekoId nekoId)
    {
        return rareNekoAnimeDat[nekoId];
    }


    /// <summary>
    /// A personality outside the six listed cases yields NEKOSTATE_ALL.
    /// </summary>
    private NekoData.NekoState NekoPersonalityLottery(NekoData nekoDataCs)
    {
        NekoData.NekoState result = NekoData.NekoState.NEKOSTATE_ALL;

        switch (nekoDataCs.nekoPersonality)
        {
            case NekoData.NekoPersonality.NEKOPERSONALITY_Natural:
                result = ProbabilityCalclator.DetermineFromDict(naturalNekoStateDat);
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_LaidBack:
                result = ProbabilityCalclator.DetermineFromDict(laidBackNekoStateDat);
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_Chatter:
                result = ProbabilityCalclator.DetermineFromDict(chatterNekoStateDat);
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_HardWorker:
                result = ProbabilityCalclator.DetermineFromDict(hardWorkerNekoStateDat);
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_Impatient:
                result = ProbabilityCalclator.DetermineFromDict(impatientNekoStateDat);
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_Naughty:
                result = ProbabilityCalclator.DetermineFromDict(naughtyNekoStateDat);
                break;
        }

        return result;
    }

    //テーブルから抽選確率を登録
    private void SetLotteryTable(int[] table)
    {
        // The table is read in blocks of four per personality, in the order sleep, circling,
        // getaway, plunging, so it needs at least 24 entries. For example, Chatter uses entries 8
        // to 11.
        naturalNekoStateDat = new Dictionary<NekoData.NekoState, int>()
        {
            { NekoData.NekoState.NEKOSTATE_SLEEP, table[0] },
            { NekoData.NekoState.NEKOSTATE_CIRCLING, table[1] },
            { NekoData.NekoState.NEKOSTATE_GETAWAY, table[2] },
            { NekoData.NekoState.NEKOSTATE_PLUNGING, table[3] },
        };

        laidBackNekoStateDat = new Dictionary<NekoData.NekoState, int>()
        {
            { NekoData.NekoState.NEKOSTATE_SLEEP, table[4] },
            { NekoData.NekoState.NEKOSTATE_CIRCLING, table[5] },
            { NekoData.NekoState.NEKOSTATE_GETAWAY, table[6] },
            { NekoData.NekoState.NEKOSTATE_PLUNGING, table[7] },
        };

        chatterNekoStateDat = new Dictionary<NekoData.NekoState, int>()
        {
            { NekoData.NekoState.NEKOSTATE_SLEEP, table[8] },
            { NekoData.NekoState.NEKOSTATE_CIRCLING, table[9] },
            { NekoData.NekoState.NEKOSTATE_GETAWAY, table[10] },
            { NekoData.NekoState.NEKOSTATE_PLUNGING, table[11] },
        };

        hardWorkerNekoStateDat = new Dictionary<NekoData.NekoState, int>()
        {
            { NekoData.NekoState.NEKOSTATE_SLEEP, table[12] },
            { NekoData.NekoState.NEKOSTATE_CIRCLING, table[13] },
            { NekoData.NekoState.NEKOSTATE_GETAWAY, table[14] },
            { NekoData.NekoState.NEKOSTATE_PLUNGING, table[15] },
        };

        impatientNekoStateDat = new Dictionary<NekoData.NekoState, int>()
        {
            { NekoData.NekoState.NEKOSTATE_SLEEP, table[16] },
            { NekoData.NekoState.NEKOSTATE_CIRCLING, table[17] },
            { NekoData.NekoState.NEKOSTATE_GETAWAY, table[18] },
            { NekoData.NekoState.NEKOSTATE_PLUNGING, table[19] },
        };

        naughtyNekoStateDat = new Dictionary<NekoData.NekoState, int>()
        {
            { NekoData.NekoState.NEKOSTATE_SLEEP, table[20] },
            { NekoData.NekoState.NEKOSTATE_CIRCLING, table[21] },
            { NekoData.NekoState.NEKOSTATE_GETAWAY, table[22] },
            { NekoData.NekoState.NEKOSTATE_PLUNGING, table[23] },
        };
    }

    //テーブルの取得
    private int[] GetTable(NekoData nekoDataCs)
    {
        // Stays null for a personality outside the six cases; SetLotteryTable would then throw
        // when it indexes the table.
        int[] result = null;


        switch (nekoDataCs.nekoPersonality)
        {
            case NekoData.NekoPersonality.NEKOPERSONALITY_Natural:
                result = naturalTable;
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_LaidBack:
                result = laidBackTable;
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_Chatter:
                result = chatterTable;
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_HardWorker:
                result = hardWorkerTable;
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_Impatient:
                result = impatientTable;
                break;

            case NekoData.NekoPersonality.NEKOPERSONALITY_Naughty:
                result = naughtyTable;
                break;
        }

        return result;
    }

	private void FishSetLotteryTable()
	{
		// The skill value is added to each fish weight and subtracted three times from the no-fish
		// weight, so the total is unchanged. For example, [70, 20, 8, 2] with a value of 5 becomes
		// [55, 25, 13, 7], still summing to 100. The skill value is read only once, when SetUp
		// runs.
		fishCirclingDat = new Dictionary<FishData.FishId, int>()
		{
			{ FishData.FishId.FISH_ALL, fishLotteryCircling[0] - SkillManager.instance.FishUpvValue * 3},
			{ FishData.FishId.FISH_BLUE, fishLotteryCircling[1] + SkillManager.instance.FishUpvValue},
			{ FishData.FishId.FISH_RED, fishLotteryCircling[2] + SkillManager.instance.FishUpvValue},
			{ FishData.FishId.FISH_GOLD, fishLotteryCircling[3] + SkillManager.instance.FishUpvValue},
		};

		// Getaway weights come straight from the inspector and are not changed by the skill.
		fishGetawayDat = new Dictionary<FishData.FishId, int>()
		{
			{ FishData.FishId.FISH_ALL, fishLotteryGetawy[0] },
			{ FishData.FishId.FISH_BLUE, fishLotteryGetawy[1] },
			{ FishData.FishId.FISH_RED, fishLotteryGetawy[2] },
			{ FishData.FishId.FISH_GOLD, fishLotteryGetawy[3] },
		};

	}
}
