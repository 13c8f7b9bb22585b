using System;
using BradaVio.Interfaces.Scanner;
using BradaVio.Interfaces.ActionSelectionSMK;

namespace BradaVio.ScannerBridge.LegacyDisplay
{
	/// <summary>
	/// Adapts between SMK LED management and the BradaVio tool UI.
	/// This class internally keeps track of which LEDs are lit
	/// or unlit.
	/// </summary>
	public class LEDAdaptor : UserInteractor
	{
		/// <summary>
		/// An index of 0xff addresses every LED at once, so a device with 255 or more LEDs could
		/// not address its last one individually.
		/// </summary>
		const byte ALL_LEDS = 0xff;

		bool[] m_ledStatusArray;

		/// <summary>
		/// Raised when an LED is lit or unlit.
		/// </summary>
		public event System.EventHandler<LEDUpdatedEventArgs> LEDUpdated;

		/// <summary>
		/// Constructs a default LED adaptor for a standard four LED as is found 
		/// on the standard PTD.
		/// </summary>
		public LEDAdaptor()
			: this(4)
		{
			// this is the default constructor and initialises the LED count to the PTD's 4 LED spec
		}

		/// <summary>
		/// Constructs an LED adaptor with the specified number of LEDs.
		/// </summary>
		/// <param name="numberOfLEDs">The number of LEDs in the array</param>
		public LEDAdaptor(int numberOfLEDs)
		{
			// The array length fixes which indexes LEDCommand accepts; all LEDs start unlit.
			m_ledStatusArray = new bool[numberOfLEDs];
		}

		// Initialises the bridge with the event sink
		internal void SetupEventSinkHandlers(ref IAssmkEventSink eventSink)
		{
			eventSink.LEDCommand = new LEDCommandCallback(LEDCommand);
		}

		//LED command call back
		private void LEDCommand(byte ledIndex, byte state)
		{
			// Any non-zero state counts as lit.
			bool ledState = (state != 0);

			// Anything other than the all-LEDs index must fall inside the array, otherwise the
			// command is rejected before any state changes.
			if ((ledIndex != ALL_LEDS) && (ledIndex >= m_ledStatusArray.Length))
			{
				throw new ArgumentException("ledIndex is out of bounds", "ledIndex");
			}

			if (ledIndex == ALL_LEDS)
			{//use all led command
				for (int i = 0; i < m_ledStatusArray.Length; i++)
				{//set all leds to the state in use all leds command
					m_ledStatusArray[i] = ledState;
				}
			}
			else
			{//set specified led to required state  
				m_ledStatusArray[ledIndex] = ledState;
			}

			// Raised once per command, even for the all-LEDs case or when the state did not
			// change.
			OnLEDUpdated();
		}

		#region events
		/// <summary>
		/// Raises the LEDUpdated event.
		/// </summary>
		protected virtual void OnLEDUpdated()
		{
			// The event args receive the live status array, which later commands keep updating.
			RaiseEvent(LEDUpdated, new LEDUpdatedEventArgs(m_ledStatusArray));
		}
		#endregion
	}
}
