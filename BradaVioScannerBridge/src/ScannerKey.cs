/*
 * Names scanner keys with explicit integer codes from 0 to 10.
 */
namespace BradaVio.ScannerBridge
{
	public enum ScannerKey
	{
		None = 0,
		No = 1,
		Yes = 2,
		Quit = 3,
		Down = 4,
		Up = 5,
		Sg = 6,
		AutoId = 7,
		UpNodeRun = 8,
		UpNode = 9,
		ForceNo = 10
	}
}
