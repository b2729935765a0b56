/*
 * Class-level attribute holding a single menu group name, set through the constructor and readable
 * or replaceable through its property.
 */
using System;

namespace PetriNetBase
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class MenuGroupNameAttribute : Attribute 
	{
		private string menuGroupName;
		public string MenuGroupName
		{
			get { return this.menuGroupName; }
			set { this.menuGroupName = value; }
		}

		public MenuGroupNameAttribute(string _menuGroupName)
		{
			this.menuGroupName = _menuGroupName;
		}
	}
}
