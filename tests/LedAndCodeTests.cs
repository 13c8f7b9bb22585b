/*
 * Checks that the sink LEDAdaptor wires up rejects LED index 4 with ArgumentException.
 */
using System;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge.LegacyDisplay;
using Xunit;

namespace Scanner.Tests
{
	public class LedAndCodeTests
	{
		[Fact]
		public void AnLedIndexOutOfRangeIsRejected()
		{
			IAssmkEventSink sink = new AssmkEventSink();
			new LEDAdaptor().SetupEventSinkHandlers(ref sink);
			Assert.Throws<ArgumentException>(() => sink.LEDCommand(4, 1));
		}
	}
}
