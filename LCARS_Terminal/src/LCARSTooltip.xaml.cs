/*
 * A Popup whose Cursor, FontSize and Text pass straight through to its tblContent element.
 */
using System.Windows;
using System.Windows.Input;

namespace LCARS_Terminal
{
	/// <summary>
	/// Interaktionslogik für LCARSTooltip.xaml
	/// </summary>
	public partial class LCARSTooltip : System.Windows.Controls.Primitives.Popup
	{
		public LCARSTooltip()
		{
			InitializeComponent();
		}

		/// <summary>
		/// This hides Popup's Cursor, so the text block receives the cursor only when it is set
		/// through an LCARSTooltip reference.
		/// </summary>
		public new Cursor Cursor
		{
			get
			{
				return tblContent.Cursor;
			}
			
			set
			{
				tblContent.Cursor = value;
			}
		}
		
		public double FontSize
		{
			get
			{
				return tblContent.FontSize;
			}
			
			set
			{
				tblContent.FontSize = value;
			}
		}
		
		public string Text
		{
			get
			{
				return tblContent.Text;
			}
			
			set
			{
				tblContent.Text = value;
			}
		}
	}
}
