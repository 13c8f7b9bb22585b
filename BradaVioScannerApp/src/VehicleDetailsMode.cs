namespace BradaVio.ScannerApp
{
    /// <summary>
    /// The file name does not match this type; look here for VehicleDetailsMode.
    /// </summary>
    internal enum VehicleDetailsMode { SelectVehicle, TreeView }
}
