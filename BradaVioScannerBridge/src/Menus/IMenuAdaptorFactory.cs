namespace BradaVio.ScannerBridge.Menus
{
	/// <summary>
	/// Simple interface that can be used to allow the client application into
	/// the creation of any menu adaptor.  This is mostly used by the Mocking framework.
	/// </summary>
	public interface IMenuAdaptorFactory
	{
		/// <summary>
		/// Returns an IMenuAdaptor
		/// </summary>
		/// <returns></returns>
		MenuAdaptor CreateMenuAdaptor();
	}
}
