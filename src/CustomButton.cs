/*
 * A button that never draws the dotted keyboard focus rectangle.
 */
using System.Windows.Forms;

namespace prireVan
{
	class CustomButton : System.Windows.Forms.Button
	{
		protected override bool ShowFocusCues
		{
			get
			{
				return false;
			}
		}

	}
}
