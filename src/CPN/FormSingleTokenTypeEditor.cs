#region

using System;
using System.Windows.Forms;

#endregion
namespace PetriNetBase.CPN {
	/// <summary>
	/// Implements a form to edit single token types. The edits reach the type only on OK.
	/// </summary>
	public partial class FormSingleTokenTypeEditor : Form {
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the FormSingleTokenTypeEditor class.
		/// </summary>
		/// <param name="tokenType">The token type to edit in place, or null to create one.</param>
		public FormSingleTokenTypeEditor (ColouredSingleTokenType tokenType) {
			InitializeComponent();

			TokenType = tokenType;
			if (tokenType != null) {
				tbLongName.Text = tokenType.LongName;
				tbShortName.Text = tokenType.ShortName;
				pbColor.BackColor = tokenType.Color;
				nudMinValue.Value = tokenType.MinValue;
				nudMaxValue.Value = tokenType.MaxValue;
				cbOrdered.Checked = tokenType.Ordered;
				string[] names = new string[tokenType.ValueIntervalLength];
				for (int i = 0; i < names.Length; i++) {
					names[i] = tokenType[tokenType.MinValue + i];
				}
				tbValueNames.Lines = names;
			}

			RefreshOKEnabled();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the edited token type; for a new type it is made on OK.
		/// </summary>
		public ColouredSingleTokenType TokenType { get; private set; }

		#endregion

		#region Event Handlers

		/// <summary>
		/// Refreshes the state of the OK button: both names must be given and the minimum may not
		/// exceed the maximum.
		/// </summary>
		public void RefreshOKEnabled () {
			btnOK.Enabled = !string.IsNullOrWhiteSpace(tbLongName.Text) && !string.IsNullOrWhiteSpace(tbShortName.Text)
				&& nudMinValue.Value <= nudMaxValue.Value;
		}

		private void Input_Changed (object sender, EventArgs e) {
			RefreshOKEnabled();
		}

		/// <summary>
		/// Click event of the color box. Shows color dialog, and keeps the color chosen with OK.
		/// </summary>
		private void pbColor_Click (object sender, EventArgs e) {
			colorDialog1.Color = pbColor.BackColor;
			if (colorDialog1.ShowDialog() == DialogResult.OK) {
				pbColor.BackColor = colorDialog1.Color;
			}
		}

		/// <summary>
		/// Click event of the OK button. Writes the edits into the type, sets dialog result and
		/// closes dialog. Line i of the value names names the value MinValue + i; an empty line
		/// leaves that value's name as it is.
		/// </summary>
		private void btnOK_Click (object sender, EventArgs e) {
			int min = (int)nudMinValue.Value;
			int max = (int)nudMaxValue.Value;
			if (TokenType == null) {
				TokenType = new ColouredSingleTokenType(min, max);
			}
			else if (min > TokenType.MaxValue) {
				// The setters keep MinValue <= MaxValue at every step, so the order matters.
				TokenType.MaxValue = max;
				TokenType.MinValue = min;
			}
			else {
				TokenType.MinValue = min;
				TokenType.MaxValue = max;
			}
			TokenType.LongName = tbLongName.Text.Trim();
			TokenType.ShortName = tbShortName.Text.Trim();
			TokenType.Color = pbColor.BackColor;
			TokenType.Ordered = cbOrdered.Checked;

			string[] names = tbValueNames.Lines;
			for (int i = 0; i < names.Length && min + i <= max; i++) {
				if (!string.IsNullOrWhiteSpace(names[i])) {
					TokenType[min + i] = names[i].Trim();
				}
			}

			DialogResult = DialogResult.OK;
		}

		#endregion
	}
}
