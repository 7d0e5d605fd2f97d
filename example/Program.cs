// The engine's part: builds the map scene, puts the outside world in the stand-ins, then taps and
// ticks as a player and the engine would, printing what a player would see.
using System;
using System.Linq;
using System.Reflection;
using Facebook;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // LoadInbox parses each request's Data into a RequestMode by name, so Data must be
        // SendFuel or AskFuel; only Cleo's request asks for fuel.
        FB.Received.Add(new AppRequest { Id = "r1", FromId = "anna", FromName = "Anna", Data = "SendFuel" });
        FB.Received.Add(new AppRequest { Id = "r2", FromId = "ben", FromName = "Ben", Data = "SendFuel" });
        FB.Received.Add(new AppRequest { Id = "r3", FromId = "cleo", FromName = "Cleo", Data = "AskFuel" });
        CloudSaveServer.Put("player-1", "coins", "1200");
        // Synchronize returns without doing anything while RequestInfo is null, so the player is
        // signed in here, before any sync.
        SyncManager.Instance.RequestInfo = SyncRequestInfo.CreateForAndroid("player-1", "id-token");
        SyncManager.Instance.SyncSuccess += (sender, args) => Console.WriteLine("Synced, updated: " + string.Join(", ", args.UpdatedRecords.Select(r => r.Key + "=" + r.Value)));

        QuestsPanel panel = BuildScene();
        Step("Map", panel, null);

        InboxMenu inbox = panel.GetComponentInChildren<InboxMenu>();
        Tap(QuestButton(panel, QuestType.Inbox).Button);
        Step("Inbox button", panel, inbox);

        // Stamina starts at 50 of 50; adding -13 leaves 37, so the tank is not full when Accept
        // All is tapped.
        StaminaManager.Instance.AddStamina(-13);
        Tap(Field<Button>(inbox, "buttonAcceptAll"));
        Step("Accept All, tank at 37 of 50", panel, inbox);

        // The only AskFuel request is r3, so this picks Cleo's panel.
        Tap(inbox.GetComponentsInChildren<InboxMenuPanelFuel>().First(p => p.RequestMode == FbRequests.RequestMode.AskFuel).Button);
        Step("Cleo's panel (she asked for fuel)", panel, inbox);
        // Lists what FB.Sent holds after the tap, as data and recipient id.
        Console.WriteLine("  sent: " + string.Join(", ", FB.Sent.Select(r => r.Data + " to " + r.ToId)));

        TraderMenu trader = panel.GetComponentInChildren<TraderMenu>();
        Tap(QuestButton(panel, QuestType.Trader).Button);
        Step("Trader button", panel, trader);
        Tap(Field<Button>(trader, "fullscreenCloseButton"));
        Step("Trader fullscreen close", panel, trader);

        CrossPromoMenu promo = panel.GetComponentInChildren<CrossPromoMenu>();
        Tap(QuestButton(panel, QuestType.DownloadDA).Button);
        Step("Promotion button", panel, promo);
        Tap(Field<Button>(promo, "buttonOpenLink"));
        Step("Promotion link button", panel, promo);

        // The timer text is read by field name because BaseQuestButton exposes no property for it.
        TextV2 timer = Field<TextV2>(QuestButton(panel, QuestType.WeeklyEvent), "timerText");
        // Ticks at 2 days 5 h 30 min left, at 4 min 10 s left, and at zero. Tick keeps the event
        // Running for the first two and turns it to Finished on the zero tick, because it was
        // Running before.
        foreach (TimeSpan left in new[] { new TimeSpan(2, 5, 30, 0), new TimeSpan(0, 0, 4, 10), TimeSpan.Zero })
        {
            WeeklyEventManager.Instance.Tick(left);
            Step("Weekly event tick, " + left + " left: timer '" + timer.text + "', anchor x " + timer.rectTransform.anchorMin.x, panel, null);
        }

        // CanClaim starts false, so this change raises CanClaimStateChanged; a call with the same
        // value would raise nothing.
        TimeBoxes.Instance.SetCanClaim(true);
        Step("A box can be claimed", panel, null);
        TimeBoxes.Instance.View();
        Step("Boxes viewed", panel, null);

        // VideoWatched only sets IsWaitingForClaim; the later Claim clears it and raises Claimed.
        SpecialQuestManager.Instance.GetVideoQuest(QuestType.StaminaVideo).VideoWatched();
        Tap(QuestButton(panel, QuestType.StaminaVideo).Button);
        Step("Stamina video watched, button tapped", panel, null);
        SpecialQuestManager.Instance.GetVideoQuest(QuestType.StaminaVideo).Claim();
        Step("Stamina video reward claimed", panel, null);
    }

    /// <summary>
    /// A QuestsPanel on an inactive root, with the scene data that AddComponent cannot know, then
    /// activated: Awake, then Start.
    /// </summary>
    public static QuestsPanel BuildScene()
    {
        GameObject root = new GameObject("Map");
        // The root stays inactive while the trader prefab and the Accept All label are filled in,
        // so the components wake only once these exist.
        root.SetActive(false);
        QuestsPanel panel = root.AddComponent<QuestsPanel>();
        // This inactive object becomes the prefab that PrefabInstance clones on first use; the
        // prefab field is set by reflection.
        GameObject traderContent = new GameObject("TraderContent");
        traderContent.SetActive(false);
        traderContent.AddComponent<TraderContent>();
        PrefabInstance instance = Field<PrefabInstance>(Field<TraderMenu>(panel, "traderMenu"), "instanceTraderContent");
        FindField(instance, "prefab").SetValue(instance, traderContent);
        GameObject label = new GameObject("Label");
        // Gives the Accept All button a TextV2 child, so the button has a label.
        label.transform.SetParent(Field<Button>(Field<InboxMenu>(panel, "inboxMenu"), "buttonAcceptAll").transform, false);
        label.AddComponent<TextV2>();
        root.SetActive(true);
        return panel;
    }

    public static BaseQuestButton QuestButton(QuestsPanel panel, QuestType type)
    {
        // First throws InvalidOperationException when no button has the type, e.g. DownloadDA
        // after Start skipped it because the quest was put off.
        return panel.GetComponentsInChildren<BaseQuestButton>().First(b => b.Type == type);
    }

    public static void Tap(Button button)
    {
        // Clicks the button as a pointer would; Button.OnPointerClick invokes onClick only while
        // the button is active and interactable.
        button.OnPointerClick(new PointerEventData());
    }

    public static T Field<T>(object target, string name)
    {
        return (T)FindField(target, name).GetValue(target);
    }

    private static FieldInfo FindField(object target, string name)
    {
        FieldInfo field = null;
        // Walks up from the runtime type through its base types, because GetField does not return
        // private fields declared on a base class. If no type declares the name, the loop moves
        // past object to a null type and the next GetField call throws NullReferenceException.
        for (Type type = target.GetType(); field == null; type = type.BaseType)
        {
            field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }
        return field;
    }

    private static void Step(string step, QuestsPanel panel, CommonMenu menu)
    {
        Console.WriteLine("== " + step + " (stamina " + StaminaManager.Instance.Stamina + "/" + StaminaManager.Instance.MaxStamina + ")");
        Console.WriteLine("  buttons: " + string.Join(", ", panel.GetComponentsInChildren<BaseQuestButton>().Select(Describe)));
        if (menu != null)
        {
            // Open or closed comes from the menu's own activeSelf, and the texts listed are only
            // those active in the hierarchy and not empty, joined by " | ".
            Console.WriteLine("  " + menu.GetType().Name + (menu.gameObject.activeSelf ? " open: " : " closed: ")
                + string.Join(" | ", menu.GetComponentsInChildren<TextV2>().Where(t => t.gameObject.activeInHierarchy && t.text != "").Select(t => t.text)));
        }
    }

    private static string Describe(BaseQuestButton button)
    {
        string text = button.Type.ToString();
        // Each flag is added only while its image object is active, and the sprite name and any
        // balloon text follow, e.g. "Inbox (red) [name]".
        text += Field<Image>(button, "redMark").gameObject.activeSelf ? " (red)" : "";
        text += Field<Image>(button, "completed").gameObject.activeSelf ? " (completed)" : "";
        text += button.Button.image.sprite != null ? " " + button.Button.image.sprite.name : "";
        BalloonMessage balloon = button.Button.GetComponentInChildren<BalloonMessage>();
        return text + (balloon != null ? " [" + balloon.GetComponent<TextV2>().text + "]" : "");
    }
}
