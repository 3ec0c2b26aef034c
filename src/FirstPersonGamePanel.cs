/*
 * Drives the in-game table view for the local seat. It turns game events (dealing, tribute, return
 * tribute, plays and passes, the round result) into card icons, clocks, figure animations and
 * button states, and it turns button clicks and mouse shortcuts back into requests through
 * GameEventManager. Seats are addressed by figure index: 0 is the local player, and 0 and 2 share
 * a side, as WinOrLose shows. Wind IDs are mapped with WindID2FigID before any per-figure array
 * lookup. The hand is kept twice, as GameEventManager.MyPokers (the model) and as CardIcons in
 * myCardLayout (the view), so every handler that moves a card updates both and then calls Evolve
 * to lay the view out again. Cards in play sit in CardPool, grouped by figure.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Guandan;
using Proto.GUCmd;

using VectorHelper = Common.Utils.VectorHelper;
using Utils = Common.Utils.Utils;

public class FirstPersonGamePanel : BaseGamePanel
{
    #region Static Instance
    static FirstPersonGamePanel _instance;
    /// <summary>
    /// The setter logs an error when a second panel registers, but it still overwrites the
    /// reference, so the newest panel wins. The static *Interface wrappers below act only while
    /// Instance is non-null.
    /// </summary>
    public static FirstPersonGamePanel Instance { get { return _instance; } private set { if (_instance != null) { Debug.LogError("more than 1 GamePanel instance now!"); } _instance = value; } }
    /// <summary>
    /// Initialize is guarded by hasInitialized, so the background is built once even if Awake logic
    /// runs again.
    /// </summary>
    void Awake() { Instance = this; Initialize(); }
    /// <summary>
    /// Clearing _instance here makes the static *Interface wrappers no-ops once the panel is gone.
    /// </summary>
    void OnDestroy() { _instance = null; Resources.UnloadUnusedAssets(); }
    void Start() { }

    #endregion

    #region v1.5 class members
    /// <summary>
    /// Possible values of GameEventManager.WhoseHost. IsOurHost and RefreshHostSigns compare
    /// against OUR_HOST and THEIR_HOST, so any other value, such as NONE_HOST, hides both host
    /// arrows.
    /// </summary>
    private const int NONE_HOST = -1;
    private const int OUR_HOST = 3;
    private const int THEIR_HOST = 4;

    public GameObject hostArrowOurs, hostArrowTheirs;
    public UILabel lblOurHost, lblTheirHost;
    /// <summary>
    /// Indexed by figure ID (0 to 3), like deskItems, figures and figArray.
    /// </summary>
    public NicknameFrame[] frmNicknames;

    public UISprite[] deskItems;

    public FigureOrHead[] figures = new FigureOrHead[4];
    /// <summary>
    /// Players by figure ID, rebuilt from GameEventManager.windPlayers through WindID2FigID on
    /// every player refresh.
    /// </summary>
    public PlayerInfo[] figArray = new PlayerInfo[4];

    public MagicianCardLayout myCardLayout;
    public GameObject playerControlParent; // 玩家 出牌/进贡/还贡 等按钮, contains all 王冠之下 buttons

    #region 暂离 && 历程一览
    public GameObject pauseMask;//暂离蒙层；
    #endregion

    /// <summary>
    /// A pass-through to the shared hand model in GameEventManager, so removals here change the
    /// list that other code sees.
    /// </summary>
    public List<Poker> MyPokers { get { return GameEventManager.MyPokers; } }
    public bool IsOurHost { get { return WhoseHost == OUR_HOST; } }
    public int WhoseHost { get { return GameEventManager.WhoseHost; } }

    public Vector3 chuPaiTarPos = Vector3.zero;
    public Vector3 chuPaiOffset = Vector3.right * 20f;
    #endregion

    /// <summary>
    /// Screen position where the right button went down, used to tell a click from a drag on
    /// release.
    /// </summary>
    private Vector3 lastMouse1Pos = Vector2.zero;
    /// <summary>
    /// Keyboard-free shortcuts. A right click on a selection fires the first visible and enabled
    /// action in the order ChuPai, JinGong, HuanGong. A middle click toggles between the matrix and
    /// vertical layouts.
    /// </summary>
    void Update()
    {
        // On the press frame only the position is recorded. The release is checked in the else
        // branch on a later frame.
        if (GameUI.Instance.IsInputEnabled && Input.GetKeyDown(KeyCode.Mouse1))
        {
            lastMouse1Pos = Input.mousePosition;
        }
        else
        {
            // A release counts as a click only if the pointer moved less than 40 pixels. For
            // example, a press at (100,100) and a release at (130,120) gives a distance of about
            // 36, so it counts; a release at (150,100) gives 50, so it does not.
            if (GameUI.Instance.IsInputEnabled && Input.GetKeyUp(KeyCode.Mouse1)
                && (Input.mousePosition - lastMouse1Pos).magnitude < 40f)
            {
                if (myCardLayout.ChosenCards.Count > 0)
                {
                    if (Instance.btnChuPai.gameObject.active && Instance.btnChuPai.isEnabled)
                    {
                        Instance.OnChuPaiBtnClick();
                    }
                    else if (Instance.btnJinGong.gameObject.active && Instance.btnJinGong.isEnabled)
                    {
                        Instance.OnJinGongBtnClick();
                    }
                    else if (Instance.btnHuanGong.gameObject.active && Instance.btnHuanGong.isEnabled)
                    {
                        Instance.OnHuanGongBtnClick();
                    }
                }
                // The return fires on any qualifying release, even with nothing chosen, so the
                // middle-button check is skipped on that frame.
                return;
            }
            if (GameUI.Instance.IsInputEnabled && Input.GetKeyDown(KeyCode.Mouse2))
            {
                // Whichever of the two layout buttons is showing is the one the middle click
                // invokes. The two click handlers swap which one is active.
                if (btnMatrix.active)
                {
                    OnMatrixBtnClick();
                }
                else if (btnVerticality.active)
                {
                    OnVerticalityBtnClick();
                }
            }
        }
    }

    private bool hasInitialized = false;
    /// <summary>
    /// Spawns the background prefab from BundleManager under this panel, with its transform reset
    /// so it sits at the panel's origin.
    /// </summary>
    private void Initialize()
    {
        if (hasInitialized) { return; }
        hasInitialized = true;

        GameObject bgPre = BundleManager.ingameBgPrefab;
        if (bgPre)
        {
            GameObject bg = Instantiate(bgPre) as GameObject;
            bg.transform.parent = transform;
            TransformHelper.ResetTransform(bg.transform);
        }
        else
        {
            Debug.LogError("can't load InGameBgPrefab!");
        }
    }
    /// <summary>
    /// Returns the table to a between-rounds state. It closes any open peeper layouts for figures 1
    /// to 3, hides the clock and pause mask, and marks the opponents' card counts as unseen. Then
    /// it hides the action buttons for a player, or the whole control group for a spectator.
    /// </summary>
    public override void Reset()
    {
        base.Reset();

        // 关闭 历程一览
        for (int i = 1; i < 4; i++)
        {
            PeeperClosed(i);
        }

        FirstPersonClockPanel.Instance.HideClock();
        HidePauseMask();

        for (int i = 1; i < 4; i++)
        {
            frmNicknames[i].SetLeftPokerCountUnseen();
        }

        

        if (GameEventManager.IsPlayer)
        {
            NGUITools.SetActive(btnBuChu.gameObject, false);
            NGUITools.SetActive(btnChuPai.gameObject, false);

            NGUITools.SetActive(btnJinGong.gameObject, false);

            NGUITools.SetActive(btnHuanGong.gameObject, false);
            // With no card selected, the restore-layout button shows in place of the Lichengyilie
            // button.
            SelectedNoCard();
        }
        else
        {
            NGUITools.SetActive(playerControlParent, false);
        }

        #region 语音 & 聊天

        // The chat buttons follow UIManager.CanChat each time the panel is reset.
        NGUITools.SetActive(chatBtnsParent, UIManager.Instance.CanChat);

        #endregion
    }
    public static void RefreshInterface()
    {
        if (Instance)
        {
            Instance.Refresh();
        }
    }
    protected override void Refresh()
    {
        base.Refresh();

        // The hand layout needs the local wind ID, taken from MyInfo on each refresh.
        myCardLayout.windID = MyInfo.WindID;

        RefreshZanli();

        #region 语音 & 聊天
        RefreshYuyinBtn();
        #endregion
    }

    public override void StartRound() { }

    #region Deal Cards

    /// <summary>
    /// Rebuilds the hand view from MyPokers. Each poker gets a horizontal CardIcon parented to this
    /// panel at the origin. Then the saved arrangement is used if TryLoadCardLayout succeeds, and
    /// the default one otherwise. Then the vertical layout is applied and the cards are laid out.
    /// </summary>
    public void DealCards()
    {
        // This only warns. The foreach below still reads MyPokers.
        if (GameEventManager.MyPokers == null)
        { Debug.LogWarning("发牌，却没有myPokers引用！"); }

        for (int i = 1; i < 4; i++)
        {
            RefreshLeftPokerCount(i);
        }

        // The old icons are cleared before the cards list is replaced, so icons from a previous
        // hand are not left behind.
        myCardLayout.CleanUp();
        AudioManager.PlayOneShot(AudioManager.Instance.发牌);

        myCardLayout.cards = new List<CardIcon>();
        foreach (Poker p in MyPokers)
        {
            GameObject cardIconObj = Instantiate(GameUI.Instance.cardIconPrefab) as GameObject;
            CardIcon cardIcon = cardIconObj.GetComponent<CardIcon>();
            cardIcon.poker = p;
            cardIconObj.name = "Card" + p;

            cardIcon.transform.parent = transform;
            cardIcon.transform.localPosition = Vector3.zero;
            cardIcon.Refresh(CardIcon.CardType.Horizontal);

            myCardLayout.cards.Add(cardIcon);
        }

        if (!myCardLayout.TryLoadCardLayout())
        { myCardLayout.LipaiAsDefault(); }

        // This forces the vertical mode, so every new hand starts with the matrix button showing
        // and the layout buttons enabled.
        OnVerticalityBtnClick();

        myCardLayout.Evolve();
    }

    #endregion

    #region Host & Players

    /// <summary>
    /// Shows the host arrow for the side that holds the host, and writes each side's host number as
    /// text using Poker.GetNumTypeString.
    /// </summary>
    public override void RefreshHostSigns()
    {
        NGUITools.SetActive(hostArrowOurs, WhoseHost == OUR_HOST);
        NGUITools.SetActive(hostArrowTheirs, WhoseHost == THEIR_HOST);

        lblOurHost.text = "" + Poker.GetNumTypeString(GameEventManager.OurHostNum);
        lblTheirHost.text = "" + Poker.GetNumTypeString(GameEventManager.TheirHostNum);
    }

    public static void RefreshPlayersInterface()
    {
        if (Instance)
        {
            Instance.RefreshPlayers();
        }
    }
    /// <summary>
    /// First maps every wind seat's player into figArray by figure ID. Then it refreshes each
    /// figure's desk item, decorations, nickname and opponent card count. Seats with no player are
    /// skipped, leaving their widgets as they were.
    /// </summary>
    protected override void RefreshPlayers()
    {
        for (int wID = 0; wID < 4; wID++)
        {
            int fID = GameEventManager.WindID2FigID(wID);
            figArray[fID] = GameEventManager.windPlayers[wID];
        }

        for (int fig = 0; fig < 4; fig++)
        {
            PlayerInfo p = figArray[fig];
            if (p == null)
            {
                continue;
            }

            if (!string.IsNullOrEmpty(p.deskItem))
            {
                // When the atlas has no sprite with the player's desk item name, "deskCoffee" is
                // shown instead, so the desk item is still visible.
                if (deskItems[fig].atlas.GetSprite(p.deskItem) != null)
                {
                    deskItems[fig].spriteName = p.deskItem;
                }
                else
                {
                    Debug.LogError("找不到这个deskitem:" + p.deskItem + " GamePanel.cs:100");
                    deskItems[fig].spriteName = "deskCoffee";
                }
                deskItems[fig].enabled = true;
                deskItems[fig].MakePixelPerfect();
            }
            else
            {
                deskItems[fig].enabled = false;
            }

            figures[fig].ResetFigureDeco(p);
            frmNicknames[fig].Refresh(p.vipLevel, p.nickname);

            // Only opponents and the partner show a remaining-card count. RefreshLeftPokerCount
            // also ignores figure 0.
            if (fig > 0)
            {
                RefreshLeftPokerCount(fig);
            }
        }
    }

    public static void RefreshPlayerInterface(int windID)
    {
        if (Instance)
        {
            Instance.RefreshPlayer(windID);
        }
    }
    /// <summary>
    /// Refreshes a single seat the same way RefreshPlayers does one iteration, but it always
    /// refreshes the card count.
    /// </summary>
    protected override void RefreshPlayer(int windID)
    {
        int fig = GameEventManager.WindID2FigID(windID);

        figArray[fig] = GameEventManager.windPlayers[windID];
        PlayerInfo p = figArray[fig];
        if (p == null)
        {
            return;
        }

        if (p.deskItem.Length > 0)
        {
            if (deskItems[fig].atlas.GetSprite(p.deskItem) != null)
            {
                deskItems[fig].spriteName = p.deskItem;
            }
            else
            {
                Debug.LogError("找不到这个deskitem:" + p.deskItem + " GamePanel.cs:100");
                deskItems[fig].spriteName = "deskCoffee";
            }
            deskItems[fig].enabled = true;
            deskItems[fig].MakePixelPerfect();
        }
        else
        {
            deskItems[fig].enabled = false;
        }

        figures[fig].ResetFigureDeco(p);
        frmNicknames[fig].Refresh(p.vipLevel, p.nickname);
        RefreshLeftPokerCount(fig);
    }

    #endregion

    #region 暂离 && 历程一览
    /// <summary>
    /// Reads MyInfo.Instance.isZanli. The ZanLi and HuiFu buttons are shown so that exactly one of
    /// them is visible.
    /// </summary>
    public bool IsZanLi { get { return MyInfo.Instance.isZanli; } }
    void OnZanLiBtnClick()
    {
        // Requests a temporary leave with argument 1. OnHuiFuBtnClick sends the same request with
        // 0 to return.
        GameEventManager.Instance.RequestTmpLeave(new UTempLeave(1));
    }
    private void OnEnterStoreBtnClick()
    {
        // Records an analytics event before opening the in-game store panel on its purchase
        // sub-panel.
        MobclickAgent.Event("game_click_store");
        ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.storePanelPrefab);
        StorePanel.Instance.Reset(StorePanel.StateType.InGame, StorePanel.SubPanelName.Purchase);
    }
    void OnHuiFuBtnClick()
    {
        GameEventManager.Instance.RequestTmpLeave(new UTempLeave(0));
    }
    public static void RefreshZanliInterface()
    {
        if (Instance)
        {
            Instance.RefreshZanli();
        }
    }
    public override void RefreshZanli()
    {
        NGUITools.SetActive(btnZanLi.gameObject, !IsZanLi);
        NGUITools.SetActive(btnHuiFu.gameObject, IsZanLi);

        // The local figure's decorations are reset from MyInfo so that they reflect the current
        // leave state.
        figures[0].ResetFigureDeco(MyInfo.Instance);
    }

    #endregion

    #region 进贡.

    /// <summary>
    /// Handles a tribute request for one or two seats. If the local seat is one of them, a card is
    /// pre-selected, the local clock starts, the JinGong button shows, and selection is limited to
    /// one card. Otherwise the clock runs on seat1's figure.
    /// </summary>
    public override void JingongRequest(BJinGongRequest jingongRequest)
    {
        if (jingongRequest.seat1 == MyInfo.WindID
            || (jingongRequest.has_seat2 && jingongRequest.seat2 == MyInfo.WindID))
        {
            myCardLayout.DeselectAll();
            // Scans back from the end of MyPokers, skipping cards that IsHeartHost reports for the
            // current host number. For example, if the last card is such a card and the one before
            // it is not, the second-to-last card is selected.
            int cardIndexInLayout = MyPokers.Count - 1;
            while (MyPokers[cardIndexInLayout].IsHeartHost(GameEventManager.HostNum)) { cardIndexInLayout--; }
            myCardLayout.Select(myCardLayout.GetCardByPokerID(MyPokers[cardIndexInLayout].pokerID));
            myCardLayout.Evolve();

            FirstPersonClockPanel.Instance.ShowMyClock(jingongRequest.time);
            NGUITools.SetActive(btnJinGong.gameObject, true);
            // Single-select mode keeps the tribute to one card. OnJinGongBtnClick still checks the
            // count.
            myCardLayout.singleSelect = true;
        }
        else if (jingongRequest.seat1 != MyInfo.WindID)
        {
            FirstPersonClockPanel.Instance.ShowTheirClock(WindID2FigID(jingongRequest.seat1), jingongRequest.time);
        }
        else if (jingongRequest.has_seat2 && jingongRequest.seat2 != MyInfo.WindID)
        {
            FirstPersonClockPanel.Instance.ShowTheirClock(WindID2FigID(jingongRequest.seat2), jingongRequest.time);
        }
    }

    /// <summary>
    /// Sends the tribute request only when exactly one card is chosen. More than one only logs an
    /// error, and none shows a toast.
    /// </summary>
    void OnJinGongBtnClick()
    {
        List<byte> chosenPokers = _instance.myCardLayout.ChosenCards;
        if (chosenPokers.Count > 1)
        {
            Debug.LogError("selected pokers more than 1");
            return;
        }
        else if (chosenPokers.Count < 1)
        {
            Toast.CreateErrorToast("请选择最大的一张牌进贡！");
            return;
        }

        byte pokerID = chosenPokers[0];
        GameEventManager.Instance.RequestJinGong(new UJinGong(pokerID));
    }
    public void JingongSucceed()
    {
        // CancelInvoke stops the HurryChupai timer that may have been scheduled for this panel.
        CancelInvoke();
        FirstPersonClockPanel.Instance.HideClock();
        NGUITools.SetActive(btnJinGong.gameObject, false);
        myCardLayout.singleSelect = false;
    }
    public void JingongFailed() { }

    /// <summary>
    /// Holds the tribute cards in the order they are announced, slot 0 first, until JingongFinish
    /// hands them to their receivers and clears both slots.
    /// </summary>
    CardIcon[] jingongCards = new CardIcon[2];
    /// <summary>
    /// Moves an announced tribute card into CardPool under the giver's figure. The local player's
    /// card is removed from MyPokers and taken out of the layout. Other seats get a new icon placed
    /// at their figure's respawn point.
    /// </summary>
    public void Jingonged(BJinGongPoker jingong)
    {
        CancelInvoke();
        FirstPersonClockPanel.Instance.HideClock();

        CardIcon curCard = null;
        int fig = GameEventManager.WindID2FigID(jingong.from_seat);
        if (fig == 0)
        {
            if (MyPokers.RemoveAll(pk => pk.pokerID == jingong.poker) <= 0)
            {
                Debug.LogError("can't find poker " + jingong.poker + "in MyPokers");
            }
            curCard = myCardLayout.TakeOutCard(jingong.poker, transform);
            CardPool.Instance.PutCard(fig, curCard);
            myCardLayout.Evolve();
        }
        else
        {
            GameObject cardIconGo = Instantiate(GameUI.Instance.cardIconPrefab) as GameObject;
            curCard = cardIconGo.GetComponent<CardIcon>();
            curCard.transform.parent = CardPool.Instance.transform;
            // The respawn point is in world space, so it is converted into CardPool's local space,
            // and z is set to 0 so the icon lies flat in the UI plane.
            curCard.transform.localPosition = VectorHelper.SetV3Z(CardPool.Instance.transform.InverseTransformPoint(figures[fig].CardRespawnPosInWorld), 0);
            curCard.poker = new Poker(jingong.poker);
            curCard.Refresh(CardIcon.CardType.Horizontal);

            CardPool.Instance.PutCard(fig, curCard);
        }
        // The first announced card goes to slot 0 and any later one to slot 1. This relies on
        // JingongFinish clearing both slots before the next tribute round.
        if (jingongCards[0] == null)
        { jingongCards[0] = curCard; }
        else
        { jingongCards[1] = curCard; }
    }
    /// <summary>
    /// Matches poker1 and poker2 from the result against the cached tribute cards by poker ID. It
    /// detaches each matched card from the giver's pool and sends it to the receiver, then clears
    /// the cache and empties the pool.
    /// </summary>
    public void JingongFinish(BJinGongResult jingongresult)
    {
        if (jingongCards[0] != null)
        {
            for (int i = 0; i < 2; i++)
            {
                if (jingongCards[i].poker.pokerID == jingongresult.poker1)
                {
                    CardPool.Instance.DetachCards(WindID2FigID(jingongresult.from_seat1));
                    _GiveCardToFig(jingongCards[i], WindID2FigID(jingongresult.to_seat1));
                    break;
                }
            }
        }
        else
        { Debug.LogError("没收到第一个进贡出牌，就发来了进贡结果"); }



        if (jingongresult.has_from_seat2)
        {
            if (jingongCards[1] != null)
            {
                for (int i = 0; i < jingongCards.Length; i++)
                {
                    if (jingongCards[i].poker.pokerID == jingongresult.poker2)
                    {
                        CardPool.Instance.DetachCards(WindID2FigID(jingongresult.from_seat2));
                        _GiveCardToFig(jingongCards[i], WindID2FigID(jingongresult.to_seat2));
                        break;
                    }
                }
            }
            else
            { Debug.LogError("没收到第二个进贡出牌，但进贡结果却有第二张牌"); }
        }
        jingongCards[0] = null;
        jingongCards[1] = null;
        CardPool.Instance.ClearAll();
    }
    /// <summary>
    /// Delivers a card icon to a figure. For the local player, the poker is added to MyPokers
    /// unless the ID is already there, the list is re-sorted with the host number, and the icon is
    /// inserted into the layout with a 2-second Evolve. For other figures, the icon tweens toward
    /// that figure's respawn point.
    /// </summary>
    void _GiveCardToFig(CardIcon curCard, int toFigID)
    {
        if (toFigID == 0)
        {
            Debug.LogWarning("给我一张牌=" + curCard.poker.pokerID);
            if (MyPokers.Find(x => x.pokerID == curCard.poker.pokerID) == null)
            { MyPokers.Add(curCard.poker); }
            else
            {
                Debug.LogError("可我已经有了这张牌" + curCard.poker.pokerID);
            }
            // Re-sorting keeps MyPokers in the host-aware order that SortByNumWithHost defines
            // after the new card is appended at the end.
            MyPokers.Sort(new SortByNumWithHost(GameEventManager.HostNum));

            myCardLayout.Insert(curCard);
            myCardLayout.Evolve(2f);
        }
        else
        {
            // The target is taken in the card's own parent's space, where the tween moves it.
            CardLayout.TweenCard(curCard, curCard.transform.parent,
                VectorHelper.SetV3Z(curCard.transform.parent.InverseTransformPoint(figures[toFigID].CardRespawnPosInWorld), 0));
        }
    }
    /// <summary>
    /// Starts the return-tribute turn. The clock shows the full time, and the hurry sound is
    /// scheduled 10 seconds before it ends. For example, time 30 schedules it at 20 seconds; time 6
    /// gives Max(-4, 0), so it plays at once.
    /// </summary>
    public void PleaseHuanGong(float time)
    {
        FirstPersonClockPanel.Instance.ShowMyClock(time);
        Invoke("HurryChupai", Mathf.Max(time - 10, 0));
        NGUITools.SetActive(btnHuanGong.gameObject, true);
        myCardLayout.singleSelect = true;
    }
    public void WaitHuanGong(int figID, float time)
    {
        Toast.CreateToast("请等待别人还贡");
        FirstPersonClockPanel.Instance.ShowTheirClock(figID, time);
    }
    /// <summary>
    /// Like OnJinGongBtnClick, this requires exactly one chosen card, but both wrong counts show a
    /// toast to the user.
    /// </summary>
    public void OnHuanGongBtnClick()
    {
        List<byte> chosenPokers = _instance.myCardLayout.ChosenCards;
        if (chosenPokers.Count > 1)
        {
            Toast.CreateErrorToast("请只选择一张牌还贡！");
            return;
        }
        else if (chosenPokers.Count < 1)
        {
            Toast.CreateErrorToast("请选择一张牌还贡！");
            return;
        }

        byte pokerID = chosenPokers[0];
        GameEventManager.Instance.RequestHuanGong(new UHuanGong(pokerID));
    }
    public void HuanGongSucceed()
    {
        // This cancels the HurryChupai invoke scheduled in PleaseHuanGong.
        CancelInvoke();
        FirstPersonClockPanel.Instance.HideClock();
        NGUITools.SetActive(btnHuanGong.gameObject, false);
        _instance.myCardLayout.singleSelect = false;
    }
    /// <summary>
    /// Removes the returned card from both the model and the layout, then animates it toward the
    /// receiving figure.
    /// </summary>
    public void IHuanGongToOther(int toFigID, byte pokerID)
    {
        CancelInvoke();
        FirstPersonClockPanel.Instance.HideClock();

        if (MyPokers.RemoveAll(pk => pk.pokerID == pokerID) <= 0)
        {
            Debug.LogError("can't find poker " + pokerID + "in MyPokers");
        }
        _GiveCardToFig(myCardLayout.TakeOutCard(pokerID, transform), toFigID);
        myCardLayout.Evolve();

        _instance.myCardLayout.singleSelect = false;
    }
    public void HuanGongFailed() { }
    /// <summary>
    /// Builds an icon for the incoming card under CardPool at the giver's respawn point, then adds
    /// it to the local hand through _GiveCardToFig.
    /// </summary>
    public void OtherHuanGongToMe(int fromFigID, byte pokerID)
    {
        FirstPersonClockPanel.Instance.HideClock();

        GameObject cardIconGo = Instantiate(GameUI.Instance.cardIconPrefab) as GameObject;
        CardIcon huGongIcon = cardIconGo.GetComponent<CardIcon>();
        huGongIcon.transform.parent = CardPool.Instance.transform;
        // CardRespawnPosInParent is assigned directly as a local position, unlike the world-space
        // conversion used in Jingonged.
        huGongIcon.transform.localPosition = this.figures[fromFigID].CardRespawnPosInParent;
        huGongIcon.poker = new Poker(pokerID);
        huGongIcon.Refresh(CardIcon.CardType.Horizontal);
        _GiveCardToFig(huGongIcon, 0);
    }
    /// <summary>
    /// Animates a return tribute between two other seats only. Handing to oneself, or any transfer
    /// involving figure 0, is rejected with a log, since those paths go through IHuanGongToOther or
    /// OtherHuanGongToMe.
    /// </summary>
    public void OtherHuangongToOther(int fromFigID, int toFigID, Poker hgPoker)
    {
        if (fromFigID == toFigID)
        {
            Debug.LogError("OtherHuangongToOther():from == to == " + fromFigID);
            return;
        }
        if (fromFigID == 0 || toFigID == 0)
        {
            Debug.LogError("Don't use OtherHuangongToOther when involved me!");
            return;
        }

        GameObject cardIconGo = Instantiate(GameUI.Instance.cardIconPrefab) as GameObject;
        CardIcon huGongIcon = cardIconGo.GetComponent<CardIcon>();
        huGongIcon.transform.parent = transform;
        huGongIcon.transform.localPosition = this.figures[fromFigID].CardRespawnPosInParent;
        huGongIcon.poker = hgPoker;
        huGongIcon.Refresh(CardIcon.CardType.Horizontal);
        _GiveCardToFig(huGongIcon, toFigID);
    }

    #endregion

    #region 王冠之下的出牌/不出 已什么之什么离

    /// <summary>
    /// Figure 0 gets the local clock. Every other figure gets its own clock position.
    /// </summary>
    public void WaitChuPai(int figID, float time)
    {
        if (figID > 0)
        {
            FirstPersonClockPanel.Instance.ShowTheirClock(figID, time);
        }
        else
        {
            FirstPersonClockPanel.Instance.ShowMyClock(time);
        }
    }

    public void OtherChuPai(int figID, BasePokersPattern pattern)
    {
        OtherChuPai(figID, pattern, false);
    }

    /// <summary>
    /// Spawns one horizontal icon per poker in the pattern at the playing figure's respawn point,
    /// and puts them into CardPool with the pattern's type code. Figure 0 is refused inside the
    /// loop, so it puts an empty list.
    /// </summary>
    public void OtherChuPai(int figID, BasePokersPattern pattern, bool isRecovery)
    {
        FirstPersonClockPanel.Instance.HideClock();

        List<CardIcon> cardIcons = new List<CardIcon>();
        for (int i = 0; i < pattern.Pokers.Count; i++)
        {
            if (figID != 0)
            {
                GameObject cardIconGo = Instantiate(GameUI.Instance.cardIconPrefab) as GameObject;
                cardIconGo.transform.parent = transform;
                cardIconGo.transform.localPosition = this.figures[figID].CardRespawnPosInParent;
                CardIcon cardIcon = cardIconGo.GetComponent<CardIcon>();
                cardIcon.poker = pattern.Pokers[i];
                cardIcon.Refresh(CardIcon.CardType.Horizontal);
                cardIcons.Add(cardIcon);
            }
            else
            {
                Debug.LogError("我出牌不许用这个");
            }
        }
        CardPool.Instance.PutCards(figID, cardIcons, pattern.TypeCode);

        // In a live play, the pools of the figures after the player are cleared. A recovery replay
        // (isRecovery) skips this and keeps the restored table as it is.
        if (!isRecovery)
        {
            CardPool.Instance.ClearNextFigsInPool(figID);
        }
    }

    #region 不出
    public void OtherBuChu(int figID)
    {
        CardPool.Instance.BuChu(figID);
    }
    #endregion

    #region 剩余牌数
    /// <summary>
    /// Only figures above 0 are updated. A count below 32 is shown as a number, and 32 or more
    /// shows the count as unseen.
    /// </summary>
    public void RefreshLeftPokerCount(int figID)
    {
        if (figID > 0) // other's poker count
        {
            if (GameEventManager.Instance.leftNoPokersArray[figID] < 32)
            {
                frmNicknames[figID].RefreshLeftPokerCount(GameEventManager.Instance.leftNoPokersArray[figID], 0);
            }
            else
            {
                frmNicknames[figID].SetLeftPokerCountUnseen();
            }
        }
    }
    #endregion

    #region 该你出牌 || 出牌 || 不出
    bool mustChu;
    /// <summary>
    /// Starts the local player's play turn. It clears the player's previous play from the pool,
    /// stores whether passing is allowed, starts the clock, and schedules the hurry sound 10
    /// seconds before timeout, clamped at 0. Multi-select is turned back on.
    /// </summary>
    public void PleaseChuPai(bool _mustChu, float time)
    {
        AudioManager.PlayOneShot(AudioManager.Instance.pleaseChupai);
        CardPool.Instance.ClearFig(0);
        mustChu = _mustChu;

        FirstPersonClockPanel.Instance.ShowMyClock(time);
        Invoke("HurryChupai", Mathf.Max(time - 10, 0));
        NGUITools.SetActive(btnChuPai.gameObject, true);
        // When mustChu is true, the pass button stays hidden, so only a play can be sent.
        NGUITools.SetActive(btnBuChu.gameObject, !mustChu);
        _instance.myCardLayout.singleSelect = false;
    }
    void HurryChupai()
    {
        // Plays the hurry clip through AudioManager.PlayCycling with 10 passed as its second
        // argument.
        AudioManager.PlayCycling(AudioManager.Instance.hurryChupai, 10);
    }
    public void OnBuChuBtnClick()
    {
        // A pass is sent as a play request carrying the pass pattern and the current myChupaiKey.
        GameEventManager.Instance.RequestChuPai(new UChuPai(GameEventManager.Instance.myChupaiKey, BasePokersPattern.GetBuchuCPattern()));
    }
    public void BuChuFailed() { }

    /*
     * 检查有没有选牌，如有牌就和王冠游戏逻辑交流，检查牌类型，是不是可以出牌，否就提示用户；可以出牌就吧牌打出去，否则提示用户出牌失败原因
     */
    public void OnChuPaiBtnClick()
    {
        // check if has selected poker
        List<Poker> selectedPokers = myCardLayout.GetSelectedPokers();
        // An empty selection returns silently, with no toast and no request.
        if (selectedPokers.Count == 0) { return; }

        // A selection that does not parse into a known pattern is wrapped in A and sent anyway, so
        // the response decides whether the play is accepted.
        BasePokersPattern pattern = Guandan.PokerLogic.Instance.ParseToPattern(selectedPokers);
        if (pattern == null)
        {
            pattern = new A(selectedPokers);
        }

        GameEventManager.Instance.RequestChuPai(new UChuPai(GameEventManager.Instance.myChupaiKey, pattern.ToCPokerPattern()));
    }
    /// <summary>
    /// Applies an accepted play or pass. It clears PokerLogic.LastChuPai, stops the hurry timer,
    /// and hides both buttons. It counts as a play only when the result has a pattern with a
    /// positive type and a non-empty poker list.
    /// </summary>
    public void ChupaiOrBuchuSucceed(SChuPaiResult result)
    {
        PokerLogic.Instance.LastChuPai = null;
        CancelInvoke();
        FirstPersonClockPanel.Instance.HideClock();
        NGUITools.SetActive(btnChuPai.gameObject, false);
        NGUITools.SetActive(btnBuChu.gameObject, false);
        bool isChupai = result.has_pattern && result.pattern.type > 0 && result.pattern.pokers != null && result.pattern.pokers.Count > 0;
        if (isChupai)
        {
            // Players update the hand model and the view. Spectators only move icons out of the
            // layout.
            if (GameEventManager.IsPlayer)
            {
                byte curPokerID;
                foreach (byte pid in result.pattern.pokers)
                {
                    curPokerID = pid;
                    int idx = MyPokers.FindIndex(pk => pk.pokerID == curPokerID);
                    // remove chupai-ed pokers from Model
                    if (idx >= 0)
                    {// remove chupai-ed pokers from View
                        // The collider is disabled before the cards move, so the played icons can
                        // no longer be clicked while they travel to the pool.
                        myCardLayout.GetCardByPokerID(MyPokers[idx].pokerID).DisableCollider();
                        MyPokers.RemoveAt(idx);
                    }
                    else
                    {
                        Debug.LogError("can't remove poker " + curPokerID);
                    }
                }

                // The icons are taken out of the layout under this panel and handed to CardPool
                // under figure 0 with the result's pattern type.
                CardPool.Instance.PutCards(0, myCardLayout.TakeOutCards(result.pattern.pokers, transform), result.pattern.type);
                myCardLayout.DeselectAndRetractAll();
                myCardLayout.Evolve();
            }
            else
            {
                CardPool.Instance.PutCards(0, myCardLayout.TakeOutCards(result.pattern.pokers, transform), result.pattern.type);
            }
        }
        else
        {
            // A pass shows the pass marker in figure 0's pool and an unhappy face on the local
            // figure.
            CardPool.Instance.BuChu(0);
            FirstPersonClockPanel.Instance.HideClock();
            figures[0].Unhappy();
        }
    }

    public void ChuPaiFailed() { }

    #endregion

    #endregion

    #region 游戏结束 另一句话： 胜利结算
    /// <summary>
    /// Plays the Zhahei animation on the two figures next to whoseEnemy. For example, whoseEnemy 0
    /// gives (0+1)%4 = 1 and (0+3)%4 = 3, and whoseEnemy 2 gives 3 and 1.
    /// </summary>
    public void ZhaheiEnemies(int whoseEnemy)
    {
        int zhaheiEnemy = (whoseEnemy + 1) % 4;
        figures[zhaheiEnemy].Zhahei();
        zhaheiEnemy = (whoseEnemy + 3) % 4;
        figures[zhaheiEnemy].Zhahei();
    }
    /// <summary>
    /// Figures 0 and 2 react together against 1 and 3. The cheer sound plays only on a win.
    /// </summary>
    public void WinOrLose(bool win)
    {
        if (win)
        {
            AudioManager.PlayOneShot(AudioManager.Instance.胜利欢呼);
            this.figures[0].Laugh();
            this.figures[2].Laugh();
            this.figures[1].Unhappy();
            this.figures[3].Unhappy();
        }
        else
        {
            this.figures[1].Laugh();
            this.figures[3].Laugh();
            this.figures[0].Unhappy();
            this.figures[2].Unhappy();
        }
    }

    #endregion

    #region CleanUp
    /// <summary>
    /// The base cleanup runs first, then the clock is hidden and the hand layout is emptied.
    /// </summary>
    public override void CleanUp()
    {
        base.CleanUp();
        FirstPersonClockPanel.Instance.HideClock();

        _instance.myCardLayout.CleanUp();
    }

    #endregion

    #region 李承一裂 & 回复理牌

    /// <summary>
    /// With a selection, the Lichengyilie button shows. SelectedNoCard swaps in the restore-layout
    /// button instead.
    /// </summary>
    public void SelectedSomeCards()
    {
        NGUITools.SetActive(btnLichengyilie.gameObject, true);
        NGUITools.SetActive(btnHuifulipai.gameObject, false);
    }
    public void SelectedNoCard()
    {
        NGUITools.SetActive(btnHuifulipai.gameObject, true);
        NGUITools.SetActive(btnLichengyilie.gameObject, false);
    }

    /// <summary>
    /// Parses the chosen cards as a pattern. Lichengyilie gets 0 when the pattern is AAAA,
    /// SuperABCDE or XXDD, and -1 for anything else, including an unparsed selection.
    /// </summary>
    void OnLichengyilieBtnClick()
    {
        var pattern = PokerLogic.Instance.ParseToPattern(Poker.GetPokerListFromProto(myCardLayout.ChosenCards));
        if (pattern is AAAA || pattern is SuperABCDE ||  pattern is XXDD)
        {
            myCardLayout.Lichengyilie(0);
        }
        else
        {
            myCardLayout.Lichengyilie(-1);
        }
        
        myCardLayout.Evolve();
    }
    void OnHuifulipaiBtnClick()
    {
        // Restores the default arrangement and lays the hand out again.
        myCardLayout.LipaiAsDefault();
        myCardLayout.Evolve();
    }
    void OnClearSelectionBtnClick()
    {
        myCardLayout.DeselectAndRetractAll();
        myCardLayout.Evolve();
    }

    public GameObject btnLichengyilie, btnHuifulipai;

    public GameObject btnMatrix, btnVerticality; // 竖理/横理

    /// <summary>
    /// Switches to the matrix arrangement. It swaps which layout button is visible, then disables
    /// both rearrangement buttons and tints their sprites grey (0.5, 0.5, 0.5), so they cannot act
    /// on the matrix layout.
    /// </summary>
    void OnMatrixBtnClick()
    {
        NGUITools.SetActive(btnVerticality.gameObject, true);
        NGUITools.SetActive(btnMatrix.gameObject, false);
        UIButton lichengyilieButton = btnLichengyilie.GetComponent<UIButton>();
        lichengyilieButton.isEnabled = false;
        lichengyilieButton.tweenTarget.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        UIButton huifulipaiButton = btnHuifulipai.GetComponent<UIButton>();
        huifulipaiButton.isEnabled = false;
        huifulipaiButton.tweenTarget.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f, 1);
        myCardLayout.MatrixLipai();
        myCardLayout.Evolve();
    }
    /// <summary>
    /// Switches back to the vertical arrangement and re-enables both rearrangement buttons.
    /// DealCards also calls this to set the starting mode for each hand.
    /// </summary>
    void OnVerticalityBtnClick()
    {
        NGUITools.SetActive(btnMatrix.gameObject, true);
        NGUITools.SetActive(btnVerticality.gameObject, false);
        UIButton lichengyilieButton = btnLichengyilie.GetComponent<UIButton>();
        lichengyilieButton.isEnabled = true;
        UIButton huifulipaiButton = btnHuifulipai.GetComponent<UIButton>();
        huifulipaiButton.isEnabled = true;
        myCardLayout.VerticalityLipai();
        myCardLayout.Evolve();
    }

    #endregion
    #region 聊天&语音

    public UIButton btnZanLi, btnHuiFu;
    public UIButton btnJinGong, btnHuanGong, btnChuPai, btnBuChu;

    #region UI
    void OnLiaotianBtnClick()
    {
        ChatPanel.Instance.ShowLiaotianSubPanel();
    }
    #endregion
    #region 录音

    /// <summary>
    /// Forwards the remaining-speaker count to the yuyin button refresh, if a panel exists.
    /// </summary>
    static public void RefreshYuyinBtnInterface(int leftSpeakerCount)
    {
        if (Instance)
        {
            Instance.RefreshYuyinBtn(leftSpeakerCount);
        }
    }
    #endregion

    #endregion

    #region 暂离 && 历程一览

    public UICheckbox chkUsePokerRecorder;

    public void ShowPauseMask()
    {
        NGUITools.SetActive(pauseMask, true);
    }
    public void HidePauseMask()
    {
        NGUITools.SetActive(pauseMask, false);
    }

    #endregion

    #region 历程一览
    /// <summary>
    /// The checkbox state maps directly to a request: checked opens the poker recorder and
    /// unchecked closes it.
    /// </summary>
    void OnUsePokerRecorderChkChange(bool state)
    {
        if (state)
        {
            GameEventManager.Instance.RequestPokerRecoder(new UPokerRecorder());
        }
        else
        {
            GameEventManager.Instance.RequestClosePokerRecoder(new UClosePokerRecorder());
        }
    }
    public Transform peeperParent;
    /// <summary>
    /// Local positions of the peeper layouts, indexed by figure ID.
    /// </summary>
    public Vector2[] cardLayoutPositions;
    /// <summary>
    /// One lazily created layout per figure. Slot 0 stays empty because PeeperShown refuses figure
    /// 0.
    /// </summary>
    private CardLayout[] peeperCardLayouts = new CardLayout[4];
    /// <summary>
    /// Shows another figure's revealed cards in a small layout of its own. The layout is created on
    /// first use, then rebuilt from the given poker IDs on every call.
    /// </summary>
    public void PeeperShown(int figID, List<byte> pokers)
    {
        if (figID == 0)
        {
            Debug.LogError("我自己的牌应该走完了为什么还要让我看到，切");
            return;
        }

        CardLayout cardLayout;
        if (!peeperCardLayouts[figID])
        {
            GameObject clObj = new GameObject(string.Format("Peeper {0}", figID));
            clObj.transform.parent = peeperParent;
            TransformHelper.ResetTransform(clObj.transform);
            TransformHelper.SetLayer(clObj.transform, peeperParent.gameObject.layer);
            clObj.transform.localPosition = cardLayoutPositions[figID];
            // The peeper layout gets its own UIPanel and is scaled 1.2 in x and y. It is marked
            // small and bound to the figure's wind ID.
            clObj.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            clObj.AddComponent<UIPanel>();
            cardLayout = clObj.AddComponent<CardLayout>();
            peeperCardLayouts[figID] = cardLayout;
            cardLayout.figID = figID;
            cardLayout.windID = GameEventManager.FigID2WindID(figID);
            cardLayout.isSmall = true;
        }
        else
        {
            cardLayout = peeperCardLayouts[figID];
        }

        cardLayout.VerticalCardsLayout.Clear();
        foreach (byte id in pokers)
        {
            // The column comes from the card's number type and the host number. Empty columns are
            // appended until the index exists. For example, a first card in column 2 creates
            // columns 0, 1 and 2, and the empty ones are removed below.
            int col = MagicianCardLayout.GetColumnIndexWhenGameBegin(new Poker(id).NumType, GameEventManager.HostNum);
            while (cardLayout.VerticalCardsLayout.Count < col + 1)
            {
                cardLayout.VerticalCardsLayout.Add(new List<byte>());
            }
            cardLayout.VerticalCardsLayout[col].Add(id);
        }
        // Removing empty columns shifts the remaining columns left, so the view has no gaps.
        cardLayout.VerticalCardsLayout.RemoveAll(col => col == null || col.Count <= 0);

        foreach (List<byte> col in cardLayout.VerticalCardsLayout)
        {
            // Within a column, cards are ordered by ID modulo 54. For example, IDs 55 and 3
            // compare as 1 and 3, so 55 comes first.
            col.Sort((byte x, byte y) => ((x % 54).CompareTo(y % 54)));
        }

        cardLayout.Evolve();
    }

    /// <summary>
    /// Destroys the figure's peeper layout if one exists and clears the slot, so the next
    /// PeeperShown builds a new one.
    /// </summary>
    public void PeeperClosed(int figID)
    {
        if (peeperCardLayouts[figID])
        {
            Destroy(peeperCardLayouts[figID].gameObject);
        }
        peeperCardLayouts[figID] = null;
    }

    #endregion

    #region Utils
    public int WindID2FigID(int windID) { return GameEventManager.WindID2FigID(windID); }
    #endregion
    #region enum
    /// <summary>
    /// A result code for a play attempt. Values after SUCCESS count up from 0, so NOT_MATCH is 1,
    /// NOT_LARGER 2 and OTHER 3.
    /// </summary>
    public enum ChuPaiResult
    {
        SUCCESS = 0, // ok
        NOT_MATCH, // 你的牌型错误（跟上轮不一样的型）
        NOT_LARGER, // 你的牌不够大
        OTHER, // 错误信息服务器保存好了
    }
    #endregion


}
