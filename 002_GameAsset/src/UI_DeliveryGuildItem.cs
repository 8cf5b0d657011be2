/*
 * Runs the guild house delivery screen. Four tabs choose a life type, and the screen shows that
 * building's level and experience, its delivery count and gold. It also lists one row per delivery
 * item of that life type, with the amount held and its gold reward. Nearly every action ends in
 * DrawUI, which redraws from the managers' current state. Delivering, completing a quest or paying
 * 5 cash to renew the quest list all go through DeliveryManager, and delivery and completion also
 * replay the cart, move the camera and start the cinematic cover. Update animates a point gauge
 * between two values over a tick window set by StartPointGaugeDisplay.
 */
using GameAsset;
using TalvoLio;
using System.Collections.Generic;
using UnityEngine;

public class UI_DeliveryGuildItem : MonoBehaviour
{
    private const int MAX_QUEST_KIND = 4;           // 길드 하우스의 등급 수. 이것을 기준으로 유저가 퀘스트 리스트를 다룸.
    private const int MAX_QUEST_LIST = 5;
    private const int MAX_QUEST_ITEM = 3;           // 아이템 최대 3개

    public GameObject bt_tap_buildIcon;             // 길드 하우스 종류에 따라 변경.
    public GameObject list_deliveryItem;            // 배송물건 리스트 오브젝트.
    public GameObject obj_scrollViewQuest;

    private HiDeliveryInventory itemInven;
    private DeliveryQuestInven questInven;
    private HouseManager script_houseManager;
    private int select_lifeType;                   // 현재 선택된 길드하우스 종류.
    /// <summary>
    /// While this is true, Update animates the completion gauge; StartPointGaugeDisplay turns it on
    /// and Update turns it off.
    /// </summary>
    private bool bDisplayGaugeMode;
    private int startPointValue;
    private int endPointValue;
    private int maxPointValue;
    /// <summary>
    /// These two server-time ticks bound the gauge animation window.
    /// </summary>
    private long startGaugeTick;
    private long endGaugeTick;
    private List<Transform> ltBuildTapBtn;          // 선택할 길드하우스 종류의 버튼 리스트
    private List<Transform> ltMyItemList;           // 버튼 갯수가 많아서 미리 만들어놓음.
    private Transform gaugeExpObj;
    private UILabel gaugePointLabel;

    public Transform cart;
    public CinematicShow cinematic;

    void Awake()
    {
        itemInven = DordeRex.Singleton<DeliveryManager>.Instance.itemInven;
        questInven = DordeRex.Singleton<DeliveryManager>.Instance.questInven;
        script_houseManager = GameObject.FindWithTag("houseObjPoint").GetComponent<HouseManager>();
        select_lifeType = 0;
        bDisplayGaugeMode = false;
        startPointValue = 0;
        endPointValue = 0;
        startGaugeTick = 0;
        endGaugeTick = 0;
        ltBuildTapBtn = new List<Transform>();
        ltMyItemList = new List<Transform>();

        gaugeExpObj = this.transform.Find("quest_Complete").Find("gauge_exp");
        gaugePointLabel = this.transform.Find("quest_Complete").Find("Sprite").GetChild(0).GetComponent<UILabel>();

        for (int i = 0; i < MAX_QUEST_KIND; ++i)
        {
            int assetIdx = i;

            // HouseManager의 건물AI 관련 입력범위보다 +1 되어있다. 배열 인덱스와 관련이 있으므로 이대로 쓴다. 
            AssetBuildData assetData = DordeRex.Singleton<AssetManager>.Instance.BuildList.FindKnightAction((short)(assetIdx + 1));

            Transform tmpBtnTapObj = this.transform.Find("bt_tap_buildIcon" + (i + 1).ToString());
            // OnBtnClick_BuildTap reads this index back to know which tab was pressed, so it must
            // equal the loop index.
            tmpBtnTapObj.GetComponent<ButtonHelper>().index = i;        // 상자들이 가지고 있는 종류번호

            // The icon and the name key follow the index: tab 0 uses the build asset found with
            // action 1 and the key lifetype_name0.
            tmpBtnTapObj.Find("bt_sprite/Sprite").GetComponent<UISprite>().spriteName = "build" + assetData.ID.ToString();

            string strKey = "lifetype_name" + assetIdx.ToString();
            tmpBtnTapObj.Find("txt_name").GetComponent<UILabel>().text = Localization.Get(strKey);

            // All four buttons share one handler, which tells them apart through UIButton.current.
            EventDelegate.Add(tmpBtnTapObj.GetComponent<UIButton>().onClick, OnBtnClick_BuildTap);

            ltBuildTapBtn.Add(tmpBtnTapObj);
        }
    }

    public void StartUI() { DordeRex.Singleton<UI_Control>.Instance.StartUI(eGUISetID.DeliveryQuest); }

    public void CloseUI() { DordeRex.Singleton<UI_Control>.Instance.CloseUI(eGUISetID.DeliveryQuest); }

    /// <summary>
    /// UI 열렸을때. 자식 호출됨.
    /// </summary>
    private void OnStartUI()
    {
        DrawUI();
    }

    /// <summary>
    /// UI 닫혔을때. 자식 호출됨.
    /// </summary>
    private void OnCloseUI()
    {

    }

    void OnBtnClick_BuildTap()
    {
        Transform objTap = UIButton.current.transform;
        int pressType = objTap.GetComponent<ButtonHelper>().index;              // 어떤 종류의 건물을 버튼으로 선택했는지, 판별 가능
        // Indexes outside the four tabs are ignored.
        if (pressType < 0 || pressType >= MAX_QUEST_KIND)
        {
            return;
        }

        select_lifeType = pressType;

        DrawUI();
    }

    public void OnBtnClick_BuildDelivery()
    {
        // 확인용
        if (select_lifeType == -1)
        {
            return;
        }

        // When DeliveryManager refuses the delivery, nothing is played or redrawn.
        if (DordeRex.Singleton<TalvoLio.DeliveryManager>.Instance.DeliveryItemFromType((short)select_lifeType) == false)
        {
            return;
        }

        // Disabling and then enabling the cart restarts it, so its enable logic runs again on each
        // delivery.
        cart.gameObject.SetActive(false);
        cart.gameObject.SetActive(true);
        Camera.main.GetComponent<Camera_Main_House>().FixCam(cart, 0f, 0.5f, 3f, false);
        cinematic.SetCoverOn_Delay(3f, this.gameObject);

        DrawUI();
    }

    public void OnBtnClick_BuildLevelUp()
    {
        // A value of -1 means no life type is selected. Build assets are then looked up with the
        // life type plus one, the same offset used in Awake and DrawUI.
        if (select_lifeType == -1)
        {
            return;
        }

        AssetBuildData assetData = DordeRex.Singleton<AssetManager>.Instance.BuildList.FindKnightAction((short)(select_lifeType + 1));
        if (assetData == null)
        {
            return;
        }

        int Index = assetData._index;
        // Only a successful level-up reads the new level, updates the house object and redraws.
        if (DordeRex.Singleton<BuildManager>.Instance.SetBuildLevelup(Index, true, 0))
        {
            int lv = DordeRex.Singleton<BuildManager>.Instance.GetBuildLevel(Index);

            script_houseManager.SetBuildLevelupObj(Index, lv, true);

            DrawUI();
        }
    }

    /// <summary>
    /// 선택된 건물에 따라서 UI 재설정.
    /// </summary>
    public void DrawUI()
    {
        // 건물 종류 선택 탭
        for (int i = 0; i < ltBuildTapBtn.Count; ++i)
        {
            // The selected tab is tinted orange and the others are reset to white, so an earlier
            // highlight does not remain.
            if (select_lifeType == i)
            {
                ltBuildTapBtn[i].Find("bt_sprite").GetComponent<UISprite>().color = new Color(1f, 0.6f, 0.2f, 1f);
            }
            else
            {
                ltBuildTapBtn[i].Find("bt_sprite").GetComponent<UISprite>().color = Color.white;
            }
        }

        // 길드하우스 정보.
        if (select_lifeType != -1)
        {
            // 확인용
            AssetBuildData assetData = DordeRex.Singleton<AssetManager>.Instance.BuildList.FindKnightAction((short)(select_lifeType + 1));
            if (assetData != null)
            {
                // 건물 icon
                this.transform.Find("bg_delivery_info/build_icon").GetComponent<UISprite>().spriteName = "build" + assetData.ID.ToString();

                int buildIdx = assetData._index;
                int lv = DordeRex.Singleton<BuildManager>.Instance.GetBuildLevel(buildIdx);

                // 해당건물의 레벨
                this.transform.Find("bg_delivery_info/build_lv").GetComponent<UILabel>().text = "Lv" + lv.ToString();

                int curExp = DordeRex.Singleton<BuildManager>.Instance.GetBuildExp(buildIdx);
                int needExp = DordeRex.Singleton<BuildManager>.Instance.GetBuildLevelupExp(buildIdx);
                // From level 5 upward, the gauge is pinned full and labelled Max.
                if (lv >= 5)
                {
                    this.transform.Find("bg_delivery_info/build_gauge").GetComponent<UIProgressBar>().value = 1;
                    this.transform.Find("bg_delivery_info/build_gauge/txt_count").GetComponent<UILabel>().text = Localization.Get("Max");
                }
                else
                {
                    // Example: 30 of 120 experience gives 0.25; experience above the need is
                    // clamped to a full bar.
                    float progress = (float)curExp / (float)needExp;
                    if (progress > 1.0f) { progress = 1.0f; }
                    this.transform.Find("bg_delivery_info/build_gauge").GetComponent<UIProgressBar>().value = progress;
                    this.transform.Find("bg_delivery_info/build_gauge/txt_count").GetComponent<UILabel>().text = curExp.ToString() + "/" + needExp.ToString();
                }

                // 해당건물의 배송 정보.
                int deliveryCount = DordeRex.Singleton<DeliveryManager>.Instance.GetDeliveryItemCount((short)select_lifeType);
                int deliveryExp = DordeRex.Singleton<DeliveryManager>.Instance.GetDeliveryExp((short)select_lifeType);
                int deliveryCoin = DordeRex.Singleton<DeliveryManager>.Instance.GetDeliveryGold((short)select_lifeType);
                this.transform.Find("bg_delivery_info/supply_count/txt_count").GetComponent<UILabel>().text = deliveryCount.ToString();
                this.transform.Find("bg_delivery_info/supply_reward/img_gold/txt_gold").GetComponent<UILabel>().text = deliveryCoin.ToString();
            }
        }

        // UI 제거
        Transform completeObj = this.transform.Find("quest_Complete");
        // The completion panel is hidden on every redraw. The renew price label is then set to the
        // same 5 cash that RenewalDeliveryQuest checks and deducts.
        completeObj.gameObject.SetActive(false);

        // UI 출력
        this.transform.Find("bt_refresh_list/animation/bt_refresh/icon_cash/txt_price").GetComponent<UILabel>().text = 5.ToString();

        // 세팅
        int i2 = 0;
        // i walks all delivery item assets, while i2 counts only those that match the selected
        // life type, so i2 is the row index.
        for (int i = 0; i < DordeRex.Singleton<AssetManager>.Instance.DeliveryItem.GetCount(); ++i)
        {
            AssetDeliveryItem tmpAsset = DordeRex.Singleton<AssetManager>.Instance.DeliveryItem[i];
            if (tmpAsset._lifeType != select_lifeType)
            {
                continue;
            }

            HiDeliveryItem tmpItem = DordeRex.Singleton<DeliveryManager>.Instance.GetItemCode(tmpAsset._code);

            // 없으면 추가로 생성.
            if (i2 >= ltMyItemList.Count)
            {
                // Rows are created on demand and kept in ltMyItemList, so they are reused across
                // redraws and tab changes.
                GameObject childGo = NGUITools.AddChild(obj_scrollViewQuest, list_deliveryItem);
                childGo.SetActive(true);
                Transform childTR = childGo.transform;
                ltMyItemList.Add(childTR);
            }

            Transform targetItemTR = ltMyItemList[i2];
            if (targetItemTR == null)
            {
                continue;
            }

            targetItemTR.gameObject.SetActive(true);
            // Rows are stacked 100 units apart starting at y 175: row 0 sits at 175, row 1 at 75
            // and row 3 at -125.
            targetItemTR.localPosition = new Vector3(0, (175 - (i2 * 100)), 0f);

            // 수량, 마일리지 초기화
            int itemCount = 0;
            int point = 0;
            int rewardGold = 0;
            // Without a held item, all shown values stay 0. Gold is the asset's coin value times
            // the held count, so a coin value of 4 with 6 held shows 24.
            if (tmpItem != null)
            {
                itemCount = tmpItem.GetItemCount();
                point = tmpItem.assetData._point * tmpItem.GetItemCount();
                rewardGold = tmpItem.assetData._coin * tmpItem.GetItemCount();
            }

            Transform icon_questItem = targetItemTR.Find("icon_questItem");
            icon_questItem.GetComponent<UISprite>().spriteName = tmpAsset._sprName;
            icon_questItem.Find("txt_amount").GetComponent<UILabel>().text = itemCount.ToString();
            targetItemTR.Find("supply_reward").Find("img_gold").Find("txt_gold").GetComponent<UILabel>().text = rewardGold.ToString();

            ++i2;
        }
    }

    /// <summary>
    /// 퀘스트 리스트 갱신.
    /// </summary>
    public void RenewalDeliveryQuest()
    {
        // A cash balance below 5 shows the short-cash prompt and changes nothing else.
        if (DordeRex.Singleton<GuildManager>.Instance.GetCash() < 5)
        {
            GameManager.Instance.ShortCash();
            return;
        }

        // The -5 cash change is created before the quest list is renewed.
        DordeRex.Singleton<RewardManager>.Instance.Create(TableCode.eRewardEventTypes.cash, 0L, -5, 32, true, true, null, null);

        DordeRex.Singleton<DeliveryManager>.Instance.RenewalDelivery();

        DrawUI();
    }

    /// <summary>
    /// 게이지 이펙트 보여줌.
    /// </summary>
    private bool StartPointGaugeDisplay(int startPoint, int endPoint, int maxPoint, long displayTick)
    {
        // A falling range is refused; a start equal to the end is allowed and animates a constant
        // value.
        if (startPoint > endPoint)
        {
            return false;
        }

        bDisplayGaugeMode = true;
        startPointValue = startPoint;
        endPointValue = endPoint;
        maxPointValue = maxPoint;
        // The window starts at the current server tick and lasts displayTick ticks.
        startGaugeTick = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();
        endGaugeTick = startGaugeTick + displayTick;

        return true;
    }

    /// <summary>
    /// 셀에서 배송완료 버튼을 눌렀을 때.
    /// </summary>
    private bool QuestComplete(int questSlot)
    {
        // questSlot is a position in questInven.questList as it stood after its last sort.
        if (questSlot < 0 || questSlot >= questInven.GetCount())
        {
            return false;
        }

        // 판별용, 기존값 저장.
        HiDeliveryQuest targetQuest = questInven.questList[questSlot];
        int originPoint = targetQuest.rewardPoint;
        // The grade is fixed to Grade_1, so the medal sprite name is always built from Grade_1's
        // value.
        eKnightLifeGrade originGrade = eKnightLifeGrade.Grade_1;
        int originGradePoint = (int)originGrade - 1;

        // 배송 완료
        bool bRes = DordeRex.Singleton<DeliveryManager>.Instance.CompleteDelivery(targetQuest.Data.GetID());
        // On failure nothing is shown and false is returned.
        if (bRes == false)
        {
            return false;
        }

        // Icon. 현재 셀의 퀘스트 등급으로 출력한다.
        UISprite icon_medal = this.transform.Find("quest_Complete").Find("icon_medal").GetComponent<UISprite>();
        icon_medal.spriteName = "icon_medalPoint_" + (int)originGrade;

        // This is the same cart, camera and cover sequence that a delivery plays.
        cart.gameObject.SetActive(false);
        cart.gameObject.SetActive(true);
        Camera.main.GetComponent<Camera_Main_House>().FixCam(cart, 0f, 0.5f, 3f, false);
        cinematic.SetCoverOn_Delay(3f, this.gameObject);

        return true;
    }

    // 연출 끝나면 호출되는 함수.
    void FinishCinema()
    {
        // Delivery state is updated before the redraw, so the screen shows the result.
        DordeRex.Singleton<DeliveryManager>.Instance.UpdateDelivery();

        DrawUI();
    }

    /// <summary>
    /// 포인트량의 값이 애니메이션 되면서.
    /// 길이를 나타내는 게이지는 포인트/최대값 의 형태로 연출된다.
    /// </summary>
    void Update()
    {
        if (bDisplayGaugeMode)
        {
            // Progress is measured in server-time ticks, the same clock that
            // StartPointGaugeDisplay used to set the window.
            long TickCheck = DordeRex.Singleton<UserManager>.Instance.GetServerTimeTick();

            //두 숫자제의 총 틱 갯수
            long TickDiv = endGaugeTick - startGaugeTick;

            //현재 진행한 만큼의 틱 갯수.
            long TickCheckDiv = (TickCheck - startGaugeTick);

            //끝까지 간 상태는 1의 비율.
            float fRatio = (float)TickCheckDiv / (float)TickDiv;

            // fRatio is elapsed ticks over total ticks, so 250 of 1000 gives 0.25; once past the
            // window it is held at 1.
            if (fRatio > 1.0f)
            {
                fRatio = 1.0f;
            }

            //숫자는 위에 설정된 범위에서 같은 비율이다.
            int fRangeMax = endPointValue - startPointValue;
            // The value wraps at maxPointValue rather than stopping there. With start 80, end 130
            // and max 100, a ratio of 0.5 gives 105, which becomes 5 and a gauge of 0.05.
            int curPointValue = startPointValue + (int)(fRangeMax * fRatio);
            //최대 포인트는 넘지 않도록 한다.
            curPointValue %= maxPointValue;
            //최대 포인트 대비 현재 포인트로 게이지를 처리한다.
            float fGaugeRatio = (float)curPointValue / (float)maxPointValue;

            //게이지 바 갱신.
            gaugeExpObj.GetComponent<UIProgressBar>().value = fGaugeRatio;
            gaugePointLabel.text = curPointValue.ToString();

            //틱 측정을 통한 종료.
            if (TickCheck >= endGaugeTick + 500)
            {
                // The gauge holds its final value for 500 ticks past the window. After that the
                // mode ends, delivery state is updated and the screen is redrawn.
                bDisplayGaugeMode = false;

                // Update
                DordeRex.Singleton<DeliveryManager>.Instance.UpdateDelivery();

                DrawUI();
            }
        }
    }
}
