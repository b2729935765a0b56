/*
 * Class-level attribute holding one menu item name string, given to the constructor and exposed
 * through a read-write property.
 */
using System;

namespace PetriNetBase
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class MenuItemNameAttribute : Attribute 
	{
		private string menuItemName;
		public string MenuItemName
		{
			get { return this.menuItemName; }
			set { this.menuItemName = value; }
		}

		public MenuItemNameAttribute(string _menuItemName)
		{
			this.menuItemName = _menuItemName;
		}
	}
}
