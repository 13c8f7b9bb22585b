using BradaVio.ScannerBridge.Menus;
using BradaVioXt.ServiceInterfaces;

namespace BradaVio.ScannerApp.Navigation
{
    /// <summary>
    /// Gives the Scanner its menu adaptor: a DBSelectionMenuAdaptor.
    /// </summary>
    internal class DBSelectionMenuAdaptorFactory : IMenuAdaptorFactory
    {
        private readonly IVehicleSelectionHandler m_vehicleSelectionHandler;

        /// <summary>
        /// Creates the factory.
        /// </summary>
        /// <param name="vehicleSelectionHandler">The host's vehicle selection handler, or null.</param>
        public DBSelectionMenuAdaptorFactory(IVehicleSelectionHandler vehicleSelectionHandler)
        {
            m_vehicleSelectionHandler = vehicleSelectionHandler;
        }

        /// <summary>
        /// Creates the DBSelectionMenuAdaptor.
        /// </summary>
        public MenuAdaptor CreateMenuAdaptor()
        {
            return new DBSelectionMenuAdaptor(m_vehicleSelectionHandler);
        }
    }
}
