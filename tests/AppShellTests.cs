using Xunit;

namespace Scanner.Tests
{
	public class AppShellTests
	{
		[Fact]
		public void WithoutALicenceTheModuleWarnsAndOffersOnlyEobd()
		{
			AppHarness.Run(h =>
			{
				Assert.Contains(h.Messages, m => m.StartsWith("Scanner Authentication: You do not have a valid license"));
				h.EnterWithVehicle("YEAR=2010");
				Assert.Equal(new[] { "EOBD / OBD II" }, h.WaitForMenu("Manufacturer").MenuItems.ConvertAll(i => i.OptionDescription));
			});
		}
	}
}
