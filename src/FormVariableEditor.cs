using System;
using System.Windows.Forms;
using PetriNetBase.CPN;
using PetriNetBase.CPN.Binding;

namespace PetriNetBase
{
    /// <summary>
    /// Dialog for one variable. A variable's name and type are read-only, so OK makes a new
    /// Variable that the caller puts in place of the old one.
    /// </summary>
    public partial class FormVariableEditor : Form
    {
        private Variable editedVariable;

        /// <param name="variable">The variable to edit, or null for a new one.</param>
        public FormVariableEditor(Variable variable)
        {
            InitializeComponent();
            editedVariable = variable;
            if (variable != null)
            {
                tbName.Text = variable.Name;
            }
        }

        /// <summary>
        /// The net data whose single token types are offered; set before the form is shown.
        /// </summary>
        public ColouredNetData NetData { get; set; }

        /// <summary>
        /// The variable made on OK; null before that.
        /// </summary>
        public Variable Variable { get; private set; }

        private void FormVariableEditor_Load(object sender, EventArgs e)
        {
            foreach (ColouredSingleTokenType type in NetData.SingleTokenTypes)
            {
                cbType.Items.Add(type);
            }
            if (editedVariable != null)
            {
                cbType.SelectedItem = editedVariable.Type;
            }
            RefreshOKEnabled();
        }

        private void RefreshOKEnabled()
        {
            btnOK.Enabled = !string.IsNullOrWhiteSpace(tbName.Text) && cbType.SelectedItem != null;
        }

        private void Input_Changed(object sender, EventArgs e)
        {
            RefreshOKEnabled();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Variable = new Variable(tbName.Text.Trim(), (ColouredSingleTokenType)cbType.SelectedItem);
            DialogResult = DialogResult.OK;
        }
    }
}
