using UnityEngine;

/// <summary>
/// Promotes another game of ours: its menu offers a link to the download page.
/// </summary>
public class CrossPromoQuest : SpecialQuest
{
    private readonly string key;
    private readonly string link;

    public CrossPromoQuest(string key, string link)
    {
        this.key = key;
        this.link = link;
    }

    /// <summary>
    /// Set once the menu has been shown: the quest waits for a later session.
    /// </summary>
    public bool IsPutOff { get; private set; }

    public void MenuShowed()
    {
        base.RemoveNewState();
    }

    public void ShowLater()
    {
        this.IsPutOff = true;
    }

    public string GetTitle()
    {
        return LocalizationManager.Instance.Get("crossPromo." + this.key + ".title");
    }

    public string GetDescription()
    {
        return LocalizationManager.Instance.Get("crossPromo." + this.key + ".description");
    }

    public string GetButtonText()
    {
        return LocalizationManager.Instance.Get("crossPromo." + this.key + ".button");
    }

    public void OpenLink()
    {
        Application.OpenURL(this.link);
    }
}
