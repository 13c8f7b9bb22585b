namespace BradaVio.ScannerApp
{
    /// <summary>
    /// What the vehicle details control shows: SelectVehicle while a vehicle is chosen, TreeView once it is confirmed.
    /// </summary>
    internal enum VehicleDetailsMode { SelectVehicle, TreeView }
}
