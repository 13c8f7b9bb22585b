using System;
using BradaVio.Interfaces.ActionSelectionSMK;
using BradaVio.ScannerBridge.Codes;
using BradaVio.ScannerBridge.LegacyDisplay;
using Xunit;

namespace Scanner.Tests
{
	public class LedAndCodeTests
	{
		private static bool[] Command(LEDAdaptor leds, params byte[] indexAndState)
		{
			bool[] status = null;
			leds.LEDUpdated += (s, e) => status = (bool[])e.LEDStatus.Clone();
			IAssmkEventSink sink = new AssmkEventSink();
			leds.SetupEventSinkHandlers(ref sink);
			for (int i = 0; i < indexAndState.Length; i += 2)
			{
				sink.LEDCommand(indexAndState[i], indexAndState[i + 1]);
			}
			return status;
		}

		[Fact]
		public void OneLedChangesAloneAndTheAllIndexChangesEvery()
		{
			Assert.Equal(new[] { false, true, false, false }, Command(new LEDAdaptor(), 1, 7));
			Assert.Equal(new[] { false, false, false }, Command(new LEDAdaptor(3), 255, 1, 255, 0));
		}

		[Fact]
		public void AnLedIndexOutOfRangeIsRejected()
		{
			LEDAdaptor leds = new LEDAdaptor();
			Assert.Throws<ArgumentException>(() => Command(leds, 4, 1));
		}

		private static CodeListItem Code(string number, int id, string description)
		{
			CodeListItem item = new CodeListItem(number, id);
			item.CodeListAttributeList[(int)CodeAttributeType.Description].AttributeValue = description;
			return item;
		}

		[Fact]
		public void CodesAreEqualByNumberAndAttributesNotById()
		{
			Assert.Equal(Code("P0300", 1, "Misfire"), Code("P0300", 2, "Misfire"));
			Assert.NotEqual(Code("P0300", 1, "Misfire"), Code("P0300", 1, "Lean"));
			Assert.NotEqual(Code("P0300", 1, "Misfire"), Code("P0171", 1, "Misfire"));
			Assert.False(Code("P0300", 1, null).Equals("P0300"));
			Assert.True((CodeListItem)null == null);
		}

		[Fact]
		public void AttributesAreEqualByTypeAndValue()
		{
			CodeListAttribute description = new CodeListAttribute(CodeAttributeType.Description);
			Assert.Equal(description, new CodeListAttribute(CodeAttributeType.Description));
			Assert.NotEqual(description, new CodeListAttribute(CodeAttributeType.Status));
			description.AttributeValue = "Misfire";
			Assert.NotEqual(description, new CodeListAttribute(CodeAttributeType.Description));
			Assert.False(description == null);
		}
	}
}
