/*
 * Dialog that lists the variables of a ColouredNetData and lets the user add, edit or remove them.
 * Each change is written into netData as soon as its button succeeds, so OK only closes the form
 * and commits nothing. After an edit the list box is rebuilt from netData, while add and remove
 * update the list and netData side by side.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PetriNetBase.CPN.Binding;

namespace PetriNetBase
{
    public partial class VariablesEditorForm : Form
    {
        private PetriNetBase.CPN.ColouredNetData netData;

        public List<Variable> EditorValue = new List<Variable>();
        /// <summary>
        /// Wraps a Variable so the list box, which displays items through ToString, shows "name :
        /// type long name"; the handlers get the variable back through the Variable property.
        /// </summary>
        private class VariableDescriptor
        {
            private Variable variable;

            public VariableDescriptor(Variable variable)
            {
                this.variable = variable;
            }

            public Variable Variable
            {
                get
                {
                    return variable;
                }
            }
            public override string ToString()
            {
                return string.Format("{0} : {1}", variable.Name, variable.Type.LongName);
            }
        }

        public VariablesEditorForm(PetriNetBase.CPN.ColouredNetData netData)
            : base()
        {
            InitializeComponent();
            this.netData = netData;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            VariableDescriptor vd = lbVariables.SelectedItem as VariableDescriptor;
            // The confirmation defaults to No (Button2), so pressing Enter does not delete; on Yes
            // the entry is removed from the list and the variable from netData.
            if (vd != null && MessageBox.Show(this, string.Format("Do you really want to delete: {0}", vd.Variable.Name),"Delete confirmation",MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                lbVariables.Items.Remove(vd);
                netData.RemoveVariable(vd.Variable);
            }
        }

        private void VariablesEditorForm_Load(object sender, EventArgs e)
        {
            if (EditorValue == null)
                EditorValue = new List<Variable>();
            FillListBox();
            // Nothing is selected right after filling, so Edit and Remove start disabled until
            // SelectedIndexChanged enables them.
            SetEditButtonsEnabled(false);
        }
        private void FillListBox()
        {
            lbVariables.Items.Clear();
            foreach (Variable v in netData.Variables)
            {
                lbVariables.Items.Add(new VariableDescriptor(v));
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            VariableDescriptor vd = lbVariables.SelectedItem as VariableDescriptor;
            if (vd == null)
                return;
            using (FormVariableEditor editor = new FormVariableEditor(vd.Variable))
            {
                editor.NetData = netData;
                if (editor.ShowDialog(this) != DialogResult.OK)
                    return;

                // The old variable is replaced by remove-then-add only when the editor returned
                // one; either way, once the dialog ends with OK, the list is rebuilt from netData.
                if (editor.Variable != null)
                {
                    netData.RemoveVariable(vd.Variable);
                    netData.AddVariable(editor.Variable);

                }
                FillListBox();
            }
        }

        private void btnAddNewType_Click(object sender, EventArgs e)
        {
            // A null variable asks the editor for a new one; on OK it is added to netData and
            // appended to the list without rebuilding the list.
            using (FormVariableEditor editor = new FormVariableEditor(null))
            {
                editor.NetData = netData;
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    netData.AddVariable(editor.Variable);
                    lbVariables.Items.Add(new VariableDescriptor(editor.Variable));
                    lbVariables.Refresh();
                }
            }
        }

        private void lbVariables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The buttons are enabled only when the selection is a descriptor, so a cleared
            // selection disables both of them.
            SetEditButtonsEnabled(lbVariables.SelectedItem is VariableDescriptor);
        }

        private void SetEditButtonsEnabled(bool enabled)
        {
            btnEdit.Enabled = enabled;
            btnDeleteSelected.Enabled = enabled;
        }


    }
}
