/*
 * Runs the ranked-match panel inside a room: it builds a leaderboard of rank, name and score rows
 * from three template labels, fills it from the current race's scores, and swaps the match and
 * cancel-match buttons while a match search is running. Initialize clones the templates once and
 * keeps the name and score labels in two arrays, which Refresh later writes into. Static wrappers
 * reach the single live panel through Instance and do nothing when no panel exists. StoppedPipei
 * is the one place that returns the buttons and animation to their idle state.
 */
using UnityEngine;

public class TiantiSubPanel : InsideRoomSubPanel
{
    protected override void Awake()
    {
        // Instance must be set first so that the static wrappers can reach this panel from the
        // moment it wakes.
        Instance = this;
        base.Awake();
    }

    void OnDestroy()
    {
        // Clears the backing field directly, so RefreshInterface and StoppedPipeiInterface become
        // no-ops once the panel is destroyed.
        instance = null;
    }

    private static TiantiSubPanel instance;
    public static TiantiSubPanel Instance
    {
        get { return instance; }
        private set
        {
            // A second panel only logs an error and then replaces the first as the instance.
            if (instance != null) Debug.LogError("more than 1 TiantiSubPanel instance now!");
            TiantiSubPanel.instance = value;
        }
    }

    public GameObject tiantiPipeiAnimationPrefab;
    public GameObject btnKuaisupipei, btnZhongzhipipei;
    public GameObject topRankLabel, topNameLabel, bottomScoreLabel;
    public int howManyNames = 11;
    public UIButton fanhuiBtn;

#region NGUI UILabels
    UILabel[] lblLeaderboardNames;
    UILabel[] lblLeaderboardScores;
#endregion
    public override void Reset()
    {
        Activate();
        ResetInfoGroup();

        // StoppedPipei stops the animation as well, so idle state is restored even if no search
        // was running.
        TiantiPipeiAnimation.StopInterface();
        StoppedPipei();
    }

    protected override void Initialize()
    {
        // The guard matters because the templates are destroyed below and could not be cloned a
        // second time.
        if (hasInitialized) return;
        base.Initialize();

        Vector3 rankPos = topRankLabel.transform.localPosition;
        Vector3 namePos = topNameLabel.transform.localPosition;
        // The score column takes its x from the bottom score label but its y from the top name
        // label, so score cells line up with the first row.
        Vector3 scorePos = VectorHelper.SetV3X(topNameLabel.transform.localPosition,
            bottomScoreLabel.transform.localPosition.x);

        // This spreads howManyNames rows evenly from the top name y to the bottom score y. For
        // example, a top y of 100, a bottom y of -100 and 11 rows give a step of -200 / 10 = -20,
        // so row i sits 20·i below the top. It assumes howManyNames is at least 2.
        Vector3 rowStep = new Vector3(0, (bottomScoreLabel.transform.localPosition.y - topNameLabel.transform.localPosition.y)
            / (howManyNames - 1), 0);

        lblLeaderboardNames = new UILabel[howManyNames];
        lblLeaderboardScores = new UILabel[howManyNames];

        for (int i = 0; i < howManyNames; i++)
        {
            GameObject go;

            go = Instantiate(topRankLabel) as GameObject;
            go.name = topRankLabel.name + " " + i;
            go.transform.parent = topRankLabel.transform.parent;
            go.transform.localPosition = rankPos + rowStep * i;
            UILabel lblRank = go.GetComponent<UILabel>();
            lblRank.MakePixelPerfect();
            // Rank labels are not kept; their numbers 1 to howManyNames are written here once and
            // never change.
            lblRank.text = string.Empty + (i + 1);

            go = Instantiate(topNameLabel) as GameObject;
            go.name = topNameLabel.name + " " + i;
            go.transform.parent = topNameLabel.transform.parent;
            go.transform.localPosition = namePos + rowStep * i;
            lblLeaderboardNames[i] = go.GetComponent<UILabel>();
            lblLeaderboardNames[i].MakePixelPerfect();

            go = Instantiate(bottomScoreLabel) as GameObject;
            go.name = bottomScoreLabel.name + " " + i;
            go.transform.parent = bottomScoreLabel.transform.parent;
            go.transform.localPosition = scorePos + rowStep * i;
            lblLeaderboardScores[i] = go.GetComponent<UILabel>();
            lblLeaderboardScores[i].MakePixelPerfect();
        }
        // The templates are removed so that only the cloned rows stay visible.
        Destroy(topRankLabel);
        Destroy(topNameLabel);
        Destroy(bottomScoreLabel);
    }

    public static void RefreshInterface()
    {
        if (Instance) Instance.Refresh();
    }

    protected override void Refresh()
    {
        lblRoomDispID.text = MyInfo.RoomInfo.DispInd.ToString();

        // Without race info the leaderboard keeps whatever text it last held, and
        // RefreshMyRaceInfo is skipped.
        if (MyInfo.Instance.curRaceInfo != null)
        {
            for (int i = 0; i < lblLeaderboardNames.Length; i++)
            {
                // Rows past the end of the score list, and rows whose entry is null, are blanked
                // so that no stale names remain.
                if (i < MyInfo.Instance.curRaceInfo.scores.Count && MyInfo.Instance.curRaceInfo.scores[i] != null)
                {
                    lblLeaderboardNames[i].text = string.Empty + MyInfo.Instance.curRaceInfo.scores[i].nickname;
                    lblLeaderboardScores[i].text = string.Empty + MyInfo.Instance.curRaceInfo.scores[i].score;
                }
                else
                {
                    lblLeaderboardNames[i].text = string.Empty;
                    lblLeaderboardScores[i].text = string.Empty;
                }
            }

            RefreshMyRaceInfo();
        }
    }

    void OnTiantiKuaisupipeiBtnClick()
    {
        GameEventManager.Instance.RequestMatch(new Proto.GUCmd.UMatch());

        // The search UI switches at once, without waiting for any reply, and the back button stays
        // disabled until StoppedPipei runs.
        fanhuiBtn.isEnabled = false;
        NGUITools.SetActive(btnKuaisupipei, false);
        NGUITools.SetActive(btnZhongzhipipei, true);

        TiantiPipeiAnimation.ShowWithClearOther();
    }

    void OnTiantiZhongzhipipeiBtnClick()
    {
        // Only sends the request; the buttons and animation stay in search mode until StoppedPipei
        // or StoppedPipeiInterface is called.
        GameEventManager.Instance.RequestCancelMatch(new Proto.GUCmd.UCancelMatch());
    }

    public static void StoppedPipeiInterface()
    {
        if (instance)
        {
            instance.StoppedPipei();
        }
    }

    public void StoppedPipei()
    {
        fanhuiBtn.isEnabled = true;
        NGUITools.SetActive(btnKuaisupipei, true);
        NGUITools.SetActive(btnZhongzhipipei, false);
        TiantiPipeiAnimation.StopInterface();
    }
}
