/*
 * Three scanner operating modes, with explicit values zero to two.
 */
namespace BradaVio.ScannerApp.Navigation
{
    public enum ScannerOperatingMode
    {
        Unrestricted = 0,
        Restricted = 1,
        Deactivated = 2
    }
}
