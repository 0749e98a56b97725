using System.ComponentModel;
using System.Windows;

namespace LCARS_Terminal
{
	/// <summary>
	/// Holds state shared by the terminal's controls.
	/// </summary>
	public static class DataContainer
	{
		/// <summary>
		/// True only while the controls are shown inside a designer.
		/// </summary>
		public static bool DesignMode
		{
			get
			{
				return DesignerProperties.GetIsInDesignMode(new DependencyObject());
			}
		}
	}
}
