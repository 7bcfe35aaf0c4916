// Stand-in for AppLovin MAX: the data the SDK's callbacks carry (ad info, errors, rewards, the SDK configuration) and the banner positions.
public class MaxSdkBase
{
    public enum BannerPosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        Centered,
        CenterLeft,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum ErrorCode
    {
        Unspecified = -1,
        FullscreenAdNotReady = -24
    }

    public class SdkConfiguration
    {
        public bool IsSuccessfullyInitialized { get; internal set; }
    }

    /// <summary>An ad of the stand-in network, which earns nothing.</summary>
    public class AdInfo
    {
        internal AdInfo(string adUnitIdentifier, string placement)
        {
            AdUnitIdentifier = adUnitIdentifier;
            Placement = placement;
        }

        public string AdUnitIdentifier { get; }
        public string Placement { get; }
        public string NetworkName => "StandIn";
        public double Revenue => 0;
    }

    public class ErrorInfo
    {
        internal ErrorInfo(ErrorCode code, string message)
        {
            Code = code;
            Message = message;
        }

        public ErrorCode Code { get; }
        public string Message { get; }
    }

    public class Reward
    {
        public string Label;
        public int Amount;
    }
}
