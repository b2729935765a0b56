#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion
namespace PetriNetBase.CPN {
	/// <summary>
	/// Implements a form to edit cartesian token types.
	/// </summary>
	public partial class FormDescartesTokenTypeEditor : Form {
		#region Fields

		/// <summary>
		/// Current single token types.
		/// </summary>
		private ICollection<ColouredSingleTokenType> singleTypes;

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the FormDescartesTokenTypeEditor class.
		/// </summary>
		/// <param name="tokenType">The initial token type to edit.</param>
		/// <param name="singleTypes">All single token types.</param>
		public FormDescartesTokenTypeEditor (ColouredDescartesTokenType tokenType, ICollection<ColouredSingleTokenType> singleTypes) {
			InitializeComponent();

			// TokenType is assigned before the text boxes are filled because setting their Text
			// raises TextChanged, and those handlers write into TokenType and call
			// RefreshOKEnabled.
			TokenType = tokenType;
			this.singleTypes = singleTypes;

			if (tokenType == null) {
				// A null argument starts an empty type, so TokenType is never null after
				// construction and the caller always gets the edited object back.
				TokenType = new ColouredDescartesTokenType();
			}
			else {
				tbLongName.Text=tokenType.LongName;
				tbShortName.Text=tokenType.ShortName;
				pbColor.BackColor=tokenType.Color;
			}

			cbSingleTypes.DataSource = this.singleTypes;
			// The list box mirrors TokenType's dimensions index for index; the delete handler
			// depends on this alignment.
			for (int v = 0; v < TokenType.Dimension; v++) {
				lbDimensions.Items.Add(TokenType[v]);
			}

			RefreshOKEnabled();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the edited token type.
		/// </summary>
		public ColouredDescartesTokenType TokenType { get; private set; }

		#endregion

		#region Event Handlers

		/// <summary>
		/// Adds a new dimension to the complex type.
		/// </summary>
		private void btnAddDimension_Click (object sender, EventArgs e) {
			// With no selection, for example an empty list of single types, SelectedValue is null
			// and nothing is added.
			ColouredSingleTokenType selectedType = cbSingleTypes.SelectedValue as ColouredSingleTokenType;
			if (selectedType == null) {
				return;
			}

			TokenType.AddDimension(selectedType);
			lbDimensions.Items.Add(selectedType);
			RefreshOKEnabled();
		}

		/// <summary>
		/// Deletes the selected dimension of the complex type.
		/// </summary>
		private void btnDeleteSelected_Click (object sender, EventArgs e) {
			int selected = lbDimensions.SelectedIndex;
			if (selected < 0) {
				return;
			}
			// The same index is removed from the model and the list box, so they stay aligned.
			TokenType.RemoveDimension(selected);
			lbDimensions.Items.RemoveAt(selected);
			RefreshOKEnabled();
		}

		/// <summary>
		/// The long name has changed, so change the corresponding value in model, and refresh the OK button's state.
		/// </summary>
		private void tbLongName_TextChanged (object sender, EventArgs e) {
			TokenType.LongName = tbLongName.Text;
			RefreshOKEnabled();
		}

		/// <summary>
		/// Refreshes the state of the OK button.
		/// A name and at least one dimension must exist.
		/// </summary>
		public void RefreshOKEnabled() {
			// Names made only of whitespace count as missing.
			bool enabled = !string.IsNullOrWhiteSpace(TokenType.LongName) && !string.IsNullOrWhiteSpace(TokenType.ShortName) && TokenType.Dimension>=1;
			btnOK.Enabled=enabled;
		}

		/// <summary>
		/// The short name has changed, so change the corresponding value in model, and refresh the OK button's state.
		/// </summary>
		private void tbShortName_TextChanged (object sender, EventArgs e) {
			TokenType.ShortName = tbShortName.Text;
			RefreshOKEnabled();
		}

		/// <summary>
		/// Click event of the color box. Shows color dialog, and save color if the dialog closed by choosing a new color.
		/// </summary>
		private void pbColor_Click (object sender, EventArgs e) {
			colorDialog1.Color=pbColor.BackColor;
			// On Cancel, neither the picture box nor the model changes.
			bool changed = colorDialog1.ShowDialog() == DialogResult.OK;
			if (changed) {
				pbColor.BackColor=colorDialog1.Color;
				TokenType.Color=colorDialog1.Color;
			}
		}

		/// <summary>
		/// Click event of the OK button. Sets dialog result and closes dialog.
		/// </summary>
		private void btnOK_Click (object sender, EventArgs e) {
			// Setting DialogResult closes a form shown with ShowDialog.
			DialogResult=DialogResult.OK;
		}

		#endregion
	}
}
