/// <summary>
/// The values of the game's web config, here as settings.
/// </summary>
public class WebConfigParams
{
    public static WebConfigParams Instance { get; private set; } = new WebConfigParams();

    public int StaminaPerFacebookRequest { get; private set; } = 5;
}
