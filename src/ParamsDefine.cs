/// <summary>
/// Supplies the parameter endpoint, which the DGPARAMS_URL environment variable can override, and
/// the PlayerPrefs cache key.
/// </summary>
public class ParamsDefine
{
    public static string DGPARAMS_URL
    {
        get { return System.Environment.GetEnvironmentVariable("DGPARAMS_URL") ?? "http://gameparams.example:7070/gameserver/app/v1/gameParam/YOUR_APP_ID"; }
    }

    public const string DGPARAMS_SAVE_STRING = "DGParams";
}
