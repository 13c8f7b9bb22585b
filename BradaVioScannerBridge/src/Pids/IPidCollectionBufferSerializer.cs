using System.Linq;

namespace BradaVio.ScannerBridge.Pids
{
	/// <summary>
	/// Interface definition for serializing PID buffer objects to and from
	/// some storage such as disk, database or XML file.
	/// </summary>
	public interface IPidCollectionBufferSerializer
	{
		/// <summary>
		/// Loads a pid buffer collection into a PidsData structure.
		/// </summary>
		/// <param name="pidsData">The object to store the data in.</param>
		void Load(PidsData pidsData);

		/// <summary>
		/// Saves a Pid collection.
		/// </summary>
		/// <param name="pidsData">The object containing the data to save.</param>
		void Save(PidsData pidsData);
	}
}
