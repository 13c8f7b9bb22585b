namespace BradaVio.ScannerBridge.Menus
{
	/// <summary>
	/// One item of a menu.
	/// </summary>
	public class MenuItem
	{
		private readonly string m_optionDescription;
		private readonly int m_id;
		private readonly string m_text;
		private readonly bool m_hasChildren;

		/// <summary>
		/// Creates an item.
		/// </summary>
		/// <param name="optionDescription">The text shown for the item.</param>
		/// <param name="id">Its index in the menu; -1 for an item no menu holds.</param>
		/// <param name="text">Further text of the item, such as the value it stands for.</param>
		/// <param name="hasChildren">Whether choosing it leads to another menu.</param>
		public MenuItem(string optionDescription, int id, string text, bool hasChildren)
		{
			m_optionDescription = optionDescription;
			m_id = id;
			m_text = text;
			m_hasChildren = hasChildren;
		}

		/// <summary>
		/// The text shown for the item.
		/// </summary>
		public string OptionDescription
		{
			get { return m_optionDescription; }
		}

		/// <summary>
		/// Its index in the menu; -1 for an item no menu holds.
		/// </summary>
		public int Id
		{
			get { return m_id; }
		}

		/// <summary>
		/// Further text of the item, such as the value it stands for.
		/// </summary>
		public string Text
		{
			get { return m_text; }
		}

		/// <summary>
		/// Whether choosing it leads to another menu.
		/// </summary>
		public bool HasChildren
		{
			get { return m_hasChildren; }
		}
	}
}
