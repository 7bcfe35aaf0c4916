/// <summary>
/// Callback signature that receives a YandexAppMetricaConfig instance.
/// </summary>
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);

/// <summary>
/// AppMetrica activation settings handed to ConfigUpdateHandler subscribers before activation.
/// </summary>
public class YandexAppMetricaConfig
{
    public string ApiKey;
    public bool Logs;

    public YandexAppMetricaConfig(string apiKey)
    {
        ApiKey = apiKey;
    }
}
