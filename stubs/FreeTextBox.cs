// Stand-in for FreeTextBoxControls.FreeTextBox, a third-party rich-text editor that no
// registry here serves: a multi-line text box whose posted HTML reads back through Text.
using System.Web.UI.WebControls;

namespace FreeTextBoxControls
{
	public class FreeTextBox : TextBox
	{
		public FreeTextBox()
		{
			TextMode = TextBoxMode.MultiLine;
			Rows = 15;
		}
	}
}
