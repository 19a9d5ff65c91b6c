/// <summary>
/// Holds one static switch, testingEnabled, which starts false.
/// </summary>
public class testDROID
{
	public static bool testingEnabled = false;
}
