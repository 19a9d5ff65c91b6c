// Stand-in for Unibill's UnibillState: how the biller started.
namespace Unibill
{
	public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
}
