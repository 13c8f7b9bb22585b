using System.Collections.Generic;

namespace BradaVio.ScannerBridge.Menus
{
	/// <summary>
	/// A menu offered to the user: its title, instruction and items. Two menus are equal when
	/// their Id, title and item descriptions are.
	/// </summary>
	public class Menu
	{
		private readonly long m_id;
		private readonly string m_type;
		private readonly string m_title;
		private readonly string m_instruction;
		private readonly List<MenuItem> m_menuItems;

		/// <summary>
		/// Creates a menu.
		/// </summary>
		/// <param name="id">The menu's id.</param>
		/// <param name="type">The selection level it offers (a BINOptionType), or empty.</param>
		/// <param name="title">The title.</param>
		/// <param name="instruction">What the user is asked to do.</param>
		/// <param name="menuItems">The items, in display order.</param>
		public Menu(long id, string type, string title, string instruction, List<MenuItem> menuItems)
		{
			m_id = id;
			m_type = type;
			m_title = title;
			m_instruction = instruction;
			m_menuItems = menuItems;
		}

		/// <summary>
		/// The menu's id.
		/// </summary>
		public long Id
		{
			get { return m_id; }
		}

		/// <summary>
		/// The selection level the menu offers (a BINOptionType), or empty.
		/// </summary>
		public string Type
		{
			get { return m_type; }
		}

		/// <summary>
		/// The title.
		/// </summary>
		public string Title
		{
			get { return m_title; }
		}

		/// <summary>
		/// What the user is asked to do.
		/// </summary>
		public string Instruction
		{
			get { return m_instruction; }
		}

		/// <summary>
		/// The items, in display order.
		/// </summary>
		public List<MenuItem> MenuItems
		{
			get { return m_menuItems; }
		}

		public override bool Equals(object obj)
		{
			Menu other = obj as Menu;
			if (other == null || other.m_id != m_id || other.m_title != m_title || other.m_menuItems.Count != m_menuItems.Count)
			{
				return false;
			}

			for (int i = 0; i < m_menuItems.Count; i++)
			{
				if (other.m_menuItems[i].OptionDescription != m_menuItems[i].OptionDescription)
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			return m_id.GetHashCode();
		}
	}
}
