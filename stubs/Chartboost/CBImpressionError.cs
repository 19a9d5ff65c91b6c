// Stand-in for the Chartboost SDK's CBImpressionError: why an ad could not be shown.
namespace ChartboostSDK
{
	public enum CBImpressionError { Internal, InternetUnavailable, NoAdFound }
}
