// Stand-in for the Chartboost SDK's CBLocation: a named ad location.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation GameScreen = new CBLocation("GameScreen");
		readonly string name;

		public CBLocation(string name) { this.name = name; }
		public override string ToString() { return name; }
	}
}
