/*
 * Starts the test database through BridgeHarness, chooses Sub in the first menu, and checks that
 * menu 11 follows with the selected id at 1.
 */
using System;
using System.Linq;
using BradaVio.ScannerBridge.Menus;
using Xunit;

namespace Scanner.Tests
{
	public class BridgeTests : IDisposable
	{
		private readonly BridgeHarness m_harness = new BridgeHarness();

		public void Dispose()
		{
			m_harness.Dispose();
		}

		[Fact]
		public void MenuAnsweredBySelectLeadsToSubMenuAndGoBackReturns()
		{
			Menu functions = m_harness.Start();
			Assert.Equal("Functions", functions.Title);
			Assert.True(functions.MenuItems.Single(item => item.OptionDescription == "Sub").HasChildren);

			m_harness.Choose(functions, "Sub");
			Menu sub = m_harness.Next<MenuAvailableEventArgs>().Menu;
			Assert.Equal(11, sub.Id);
			Assert.Equal(1, m_harness.Scanner.MenuAdaptor.SelectedId);

			// GoBack offers the same Functions menu again.
			m_harness.Scanner.MenuAdaptor.GoBack();
			Assert.Equal(functions, m_harness.Next<MenuAvailableEventArgs>().Menu);
		}
	}
}
