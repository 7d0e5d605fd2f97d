/*
 * Drives a freshly built scene with taps and manager calls, then checks inbox fuel requests, quest
 * buttons, the trader and cross-promo menus, timer text and cloud sync. The singletons, the FB
 * request lists and CloudSaveServer are static and outlive each test, so tests reset the parts
 * they assert on before building the scene, and the sync tests remove the handlers they add.
 * Console output is read by swapping Console.Out, and the assembly attribute turns off parallel
 * runs because all of this state is shared.
 */
using System;
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scene is built as the example builds it; taps go through Button.OnPointerClick.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Sets stamina, replaces the received requests with one per mode (ids r0, r1…, senders f0,
    /// f1…), builds the scene, taps the inbox quest button and returns the InboxMenu found under
    /// the panel.
    /// </summary>
    private static InboxMenu OpenInbox(int stamina, params string[] modes)
    {
        // Adds the difference to reach the wanted value: from 42 to 30 this passes -12.
        StaminaManager.Instance.AddStamina(stamina - StaminaManager.Instance.Stamina);
        FB.Received.Clear();
        for (int i = 0; i < modes.Length; i++)
        {
            FB.Received.Add(new AppRequest { Id = "r" + i, FromId = "f" + i, FromName = "Friend " + i, Data = modes[i] });
        }
        QuestsPanel panel = BuildScene();
        Tap(QuestButton(panel, QuestType.Inbox).Button);
        return panel.GetComponentInChildren<InboxMenu>();
    }

    private static InboxMenuPanelFuel[] Panels(InboxMenu inbox)
    {
        // Panels come back in child order, so index 0 is the first request still listed.
        return inbox.GetComponentsInChildren<InboxMenuPanelFuel>();
    }

    /// <summary>
    /// Everything written through Console during the action is returned; Debug.Log and
    /// Application.OpenURL both write there.
    /// </summary>
    private static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>
    /// Reads the mark's own active flag, so the result does not depend on whether the button itself
    /// is shown.
    /// </summary>
    private static bool RedMark(BaseQuestButton button)
    {
        return Field<Image>(button, "redMark").gameObject.activeSelf;
    }

    [Fact]
    public void InboxAcceptsFuelAndSendsFuelBackThenCloses()
    {
        // From 30, accepting the SendFuel request gives 35, leaving only the AskFuel panel;
        // answering it sends fuel to f1, empties the inbox and closes the window.
        InboxMenu inbox = OpenInbox(30, "SendFuel", "AskFuel");
        Assert.True(inbox.gameObject.activeSelf);
        Assert.False(Field<RectTransform>(inbox, "activityIndicator").gameObject.activeSelf);
        Tap(Panels(inbox)[0].Button);
        Assert.Equal(35, StaminaManager.Instance.Stamina);
        Assert.Equal(FbRequests.RequestMode.AskFuel, Panels(inbox).Single().RequestMode);
        // Cleared so that Single counts only the request sent by the next tap.
        FB.Sent.Clear();
        Tap(Panels(inbox)[0].Button);
        Assert.Equal("f1", FB.Sent.Single().ToId);
        Assert.Empty(FB.Received);
        Assert.False(inbox.gameObject.activeSelf);
    }

    [Fact]
    public void AcceptAllTakesOnlyTheRequestsNeededRoundedUp()
    {
        // From 37, reaching 50 (full, as the next test shows) needs 13, which is 2.6 requests of
        // 5, rounded up to 3: 37 + 15 = 52, leaving the AskFuel and one SendFuel.
        InboxMenu inbox = OpenInbox(37, "AskFuel", "SendFuel", "SendFuel", "SendFuel", "SendFuel");
        Tap(Field<Button>(inbox, "buttonAcceptAll"));
        Assert.Equal(52, StaminaManager.Instance.Stamina);
        Assert.Equal(new[] { "AskFuel", "SendFuel" }, Panels(inbox).Select(p => p.RequestMode.ToString()));
    }

    [Fact]
    public void FullTankWarnsOnBothAcceptPathsAndGreysTheButtons()
    {
        InboxMenu inbox = OpenInbox(50, "SendFuel");
        Button acceptAll = Field<Button>(inbox, "buttonAcceptAll");
        Assert.Equal(Color.gray, acceptAll.image.color);
        Assert.Equal(Color.gray, Panels(inbox)[0].Button.image.color);
        // At 50 both buttons are already grey; each accept path must log the warning once, so two
        // occurrences in total and nothing accepted.
        string output = Output(() => Tap(acceptAll)) + Output(() => Tap(Panels(inbox)[0].Button));
        // Splitting on a phrase gives one more piece than it has occurrences.
        Assert.Equal(2, output.Split("Warning: Your fuel tank is full!").Length - 1);
        Assert.Equal(50, StaminaManager.Instance.Stamina);
        Assert.Single(Panels(inbox));
    }

    [Fact]
    public void AChangeThatEmptiesTheInboxClosesTheWindow()
    {
        InboxMenu inbox = OpenInbox(30, "AskFuel");
        // Removing the last request through FbRequests, not through the menu, must still close the
        // open window.
        FacebookManager.FbRequests.RemoveInboxRequest("f0", FbRequests.RequestMode.AskFuel);
        Assert.False(inbox.gameObject.activeSelf);
    }

    [Fact]
    public void SpecialButtonsFollowTheirQuestsAndTellThePanel()
    {
        // Cleared first so that the later SetIsNew(true) is a change the button has to follow
        // without a rebuild.
        SellerManager.Instance.SetIsNew(false);
        QuestsPanel panel = BuildScene();
        QuestButton trader = (QuestButton)QuestButton(panel, QuestType.Trader);
        Assert.Equal("heads/seller", Field<Image>(trader, "imageHead").sprite.name);
        SellerManager.Instance.SetIsNew(true);
        Assert.True(RedMark(trader));
        Transform head = Field<Transform>(trader, "headHolder");
        // Pressing moves the head holder down by 3, releasing brings it back to 0.
        trader.OnPointerDown(new PointerEventData());
        Assert.Equal(-3f, head.localPosition.y);
        trader.OnPointerUp(new PointerEventData());
        Assert.Equal(0f, head.localPosition.y);

        QuestButton video = (QuestButton)QuestButton(panel, QuestType.CoinsVideo);
        // After preparing the completed animation, claiming the video quest must clear the red
        // mark.
        video.PrepareToAnimateAsCompleted();
        SpecialQuestManager.Instance.GetVideoQuest(QuestType.CoinsVideo).Claim();
        Assert.False(RedMark(video));

        BaseQuestButton inboxButton = QuestButton(panel, QuestType.Inbox);
        FB.Received.Clear();
        FB.Received.Add(new AppRequest { Id = "r", FromId = "f", FromName = "Friend", Data = "SendFuel" });
        // Opening the inbox clears both the button's red mark and the quest's IsNew flag.
        Tap(inboxButton.Button);
        Assert.False(RedMark(inboxButton));
        Assert.False(SpecialQuestManager.Instance.Inbox.IsNew);
        Assert.True(panel.GetComponentInChildren<InboxMenu>().gameObject.activeSelf);
    }

    [Fact]
    public void UnsubscribeStopsTheTraderAndVideoUpdates()
    {
        SellerManager.Instance.SetIsNew(true);
        QuestsPanel panel = BuildScene();
        QuestButton trader = (QuestButton)QuestButton(panel, QuestType.Trader);
        QuestButton video = (QuestButton)QuestButton(panel, QuestType.StaminaVideo);
        // After Unsubscribe, later manager changes must leave both red marks as they were, true.
        trader.Unsubscribe();
        video.Unsubscribe();
        video.PrepareToAnimateAsCompleted();
        SellerManager.Instance.SetIsNew(false);
        SpecialQuestManager.Instance.GetVideoQuest(QuestType.StaminaVideo).Claim();
        Assert.True(RedMark(trader));
        Assert.True(RedMark(video));
    }

    [Fact]
    public void SetCompletedPicksTheTapColourOfEachGroupAndOtherTypesThrow()
    {
        QuestsPanel panel = BuildScene();
        // CrashSupport and Inbox show quest_red from the start.
        Assert.Equal("quest_red", QuestButton(panel, QuestType.CrashSupport).Button.image.sprite.name);
        Assert.Equal("quest_red", QuestButton(panel, QuestType.Inbox).Button.image.sprite.name);
        // Roulette completed gives green, DailyQuest completed gives gold, StaminaVideo not
        // completed gives green.
        foreach (Tuple<QuestType, bool, string> c in new[] { Tuple.Create(QuestType.Roulette, true, "quest_green"), Tuple.Create(QuestType.DailyQuest, true, "quest_gold"), Tuple.Create(QuestType.StaminaVideo, false, "quest_green") })
        {
            BaseQuestButton button = QuestButton(panel, c.Item1);
            button.SetCompleted(c.Item2);
            Assert.Equal(c.Item3, button.Button.image.sprite.name);
        }
        QuestButton other = (QuestButton)QuestButton(panel, QuestType.DailyQuest);
        // TimeBoxes and the undefined value 99 are both refused; after these calls, SetCompleted
        // on the same button throws as well.
        Assert.Throws<InvalidOperationException>(() => other.InitSpecial(QuestType.TimeBoxes));
        Assert.Throws<InvalidOperationException>(() => other.InitSpecial((QuestType)99));
        Assert.Throws<InvalidOperationException>(() => other.SetCompleted(true));
    }

    [Fact]
    public void TimedBoxesButtonShowsTheTutorialUntilViewedAndAnimatesClaims()
    {
        TimeBoxes.Instance.SetCanClaim(false);
        BaseQuestButton boxes = QuestButton(BuildScene(), QuestType.TimeBoxes);
        // The balloon reads "Open a box!" until TimeBoxes.View is called, then it is removed.
        Assert.Equal("Open a box!", boxes.Button.GetComponentInChildren<BalloonMessage>().GetComponent<TextV2>().text);
        TimeBoxes.Instance.SetCanClaim(true);
        // The completed image follows SetCanClaim.
        Assert.True(Field<Image>(boxes, "completed").gameObject.activeSelf);
        TimeBoxes.Instance.View();
        Assert.Null(boxes.Button.GetComponentInChildren<BalloonMessage>());
        // Once viewed and claimable the red mark shows; turning claim off hides it and the
        // completed image.
        Assert.True(RedMark(boxes));
        TimeBoxes.Instance.SetCanClaim(false);
        Assert.False(RedMark(boxes));
        Assert.False(Field<Image>(boxes, "completed").gameObject.activeSelf);
    }

    [Fact]
    public void WeeklyEventButtonShowsTheTimerWhileRunningAndUpgradesWhenItEnds()
    {
        BaseQuestButton weekly = QuestButton(BuildScene(), QuestType.WeeklyEvent);
        TextV2 timer = Field<TextV2>(weekly, "timerText");
        // 2 days 5 h 30 min 15 s shows "2d 5h": the two largest units, with the remaining 30
        // minutes dropped, not rounded up.
        WeeklyEventManager.Instance.Tick(new TimeSpan(2, 5, 30, 15));
        Assert.Equal("2d 5h", timer.text);
        // At zero the timer text empties and the button shows as completed with its red mark.
        WeeklyEventManager.Instance.Tick(TimeSpan.Zero);
        Assert.Equal(string.Empty, timer.text);
        Assert.True(RedMark(weekly));
        Assert.True(Field<Image>(weekly, "completed").gameObject.activeSelf);
    }

    [Fact]
    public void TimerTextIsCentredWhenNarrowerThan56AndRightAnchoredOtherwise()
    {
        RectTransform timer = Field<TextV2>(QuestButton(BuildScene(), QuestType.WeeklyEvent), "timerText").rectTransform;
        // A width of 55 centres the timer (anchor 0.5, x 0); 56 anchors it right with x 10, so 56
        // already counts as wide.
        timer.sizeDelta = new Vector2(55f, 20f);
        // A Tick is needed after each resize to apply the new layout.
        WeeklyEventManager.Instance.Tick(TimeSpan.FromMinutes(1));
        Assert.Equal(0.5f, timer.anchorMin.x);
        Assert.Equal(0f, timer.anchoredPosition.x);
        timer.sizeDelta = new Vector2(56f, 20f);
        WeeklyEventManager.Instance.Tick(TimeSpan.FromMinutes(1));
        Assert.Equal(1f, timer.anchorMin.x);
        Assert.Equal(10f, timer.anchoredPosition.x);
    }

    [Fact]
    public void DurationTextGivesTheLargestUnitsFirstUpToTheCountAsked()
    {
        // Seconds past the second unit are dropped, while a zero minutes unit is still written
        // ("3h 0m"); with three units asked, 4 min 10 s still gives "4m 10s" without a leading
        // "0h".
        Assert.Equal("3h 0m", TimeUtils.GetDurationText(new TimeSpan(0, 3, 0, 5), 2));
        Assert.Equal("4m 10s", TimeUtils.GetDurationText(new TimeSpan(0, 0, 4, 10), 3));
    }

    [Fact]
    public void TraderShowsItsContentAndSyncsAfterHidingOnlyWhenSeeingItChangedTheSave()
    {
        SellerManager.Instance.SetIsNew(true);
        // Without RequestInfo no sync happens at all, as the last test shows.
        SyncManager.Instance.RequestInfo = SyncRequestInfo.CreateForAndroid("trader-player", "token");
        int syncs = 0;
        EventHandler<Amazon.CognitoSync.SyncManager.MySyncSuccessEventArgs> count = (sender, args) => syncs++;
        SyncManager.Instance.SyncSuccess += count;
        QuestsPanel panel = BuildScene();
        TraderMenu trader = panel.GetComponentInChildren<TraderMenu>();
        // Two show-and-close rounds give one sync in total: only the first close, after the trader
        // was new, syncs.
        for (int i = 0; i < 2; i++)
        {
            Tap(QuestButton(panel, QuestType.Trader).Button);
            Assert.True(Field<RectTransform>(trader.TraderContent, "buyView").gameObject.activeSelf);
            Tap(Field<Button>(trader, "fullscreenCloseButton"));
            Assert.False(trader.gameObject.activeSelf);
            Assert.Equal(1, syncs);
        }
        // Removed so that later syncs do not change this counter.
        SyncManager.Instance.SyncSuccess -= count;
        Action<CommonMenu> initializer;
        Action<CommonMenu> actionAfterPresent;
        bool stopSavingState;
        // Restoring the saved state on a re-init and then showing keeps the sell view hidden and
        // reports that saving stops.
        trader.Init(true);
        trader.SaveState(out initializer, out actionAfterPresent, out stopSavingState);
        initializer(trader);
        trader.Show();
        Assert.False(Field<RectTransform>(trader.TraderContent, "sellView").gameObject.activeSelf);
        Assert.True(stopSavingState);
    }

    [Fact]
    public void CrossPromoOpensTheLinkAfterHidingAndNeverOnTheFullscreenClose()
    {
        QuestsPanel panel = BuildScene();
        CrossPromoMenu promo = panel.GetComponentInChildren<CrossPromoMenu>();
        Tap(QuestButton(panel, QuestType.DownloadDA).Button);
        Assert.Equal("Try our other game", Field<TextV2>(promo, "labelTitle").text);
        // The fullscreen close must not open the link, so nothing is printed.
        Assert.Equal(string.Empty, Output(() => Tap(Field<Button>(promo, "fullscreenCloseButton"))));
        Assert.False(promo.gameObject.activeSelf);
        Tap(QuestButton(panel, QuestType.DownloadDA).Button);
        // The handler asserts that the menu is already hidden when HideFinished fires, so the link
        // opens only after hiding.
        promo.HideFinished += menu => Assert.False(menu.gameObject.activeSelf);
        Assert.Equal("OpenURL: https://example.com/download", Output(() => Tap(Field<Button>(promo, "buttonOpenLink"))).Trim());
        Assert.False(promo.gameObject.activeSelf);
    }

    [Fact]
    public void SyncNeedsASignedInPlayerAndCarriesTheRecordsTheServerUpdated()
    {
        Amazon.CognitoSync.SyncManager.MySyncSuccessEventArgs received = null;
        EventHandler<Amazon.CognitoSync.SyncManager.MySyncSuccessEventArgs> handler = (sender, args) => received = args;
        SyncManager.Instance.SyncSuccess += handler;
        SyncManager.Instance.RequestInfo = null;
        // With RequestInfo null the call returns without raising SyncSuccess.
        SyncManager.Instance.Synchronize(false);
        Assert.Null(received);
        SyncManager.Instance.RequestInfo = SyncRequestInfo.CreateForIOS("gc-player", "fb-user", "fb-token");
        // The record is stored under the id passed to CreateForIOS; this is that player's first
        // sync, so every stored record counts as updated.
        CloudSaveServer.Put("gc-player", "coins", "900");
        SyncManager.Instance.Synchronize(false);
        SyncManager.Instance.SyncSuccess -= handler;
        Assert.Equal("coins=900", string.Join(",", received.UpdatedRecords.Select(r => r.Key + "=" + r.Value)));
    }
}
