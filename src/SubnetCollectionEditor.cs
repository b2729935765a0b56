/*
 * Edits a PetriNet's list of subnets inside a drop-down. SubnetCollectionEditor hands the current
 * list to the form, blocks in DropDownControl, and returns whatever EditorValue holds once
 * btnOk_Click closes the drop-down. The form copies the list into lbSubnetsListbox, where nets can
 * be added through Instance.AddSubnet, removed, or moved up and down. The Id and Name boxes write
 * straight into the selected PetriNet as they change, so those edits apply at once, even before
 * OK. The flags bArrowPressed and TextChangedByApp keep programmatic selection and text changes
 * from being handled as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace PetriNetBase
{
    internal class SubnetCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // With no editor service the value comes back untouched.
            if (edSvc == null)
            {
                return value;
            }
            SubnetCollectionEditorForm form = new SubnetCollectionEditorForm();
            form.Instance = (PetriNet)context.Instance;
            // A null value leaves the form's own empty list in place, so the editor then returns a
            // list rather than null.
            if (value != null)
            {
                form.EditorValue = (List<PetriNet>)value;
            }
            form._wfes = edSvc;
            edSvc.DropDownControl(form);
            // When btnOk_Click found no difference, this is the same list instance that came in.
            value = form.EditorValue;
            form.Dispose();
            return value;
        }
    }


    public partial class SubnetCollectionEditorForm : Form
    {
        public List<PetriNet> EditorValue = new List<PetriNet>();
        public IWindowsFormsEditorService _wfes;
        public PetriNet Instance;

        public SubnetCollectionEditorForm()
        {
            InitializeComponent();
            this.TopLevel = false;
        }

        private void GetNetNamesAndIds(PetriNet RootNet, List<string> Names, List<string> Ids)
        {
                Names.Add(RootNet.Name);
                Ids.Add(RootNet.Id);
                foreach (PetriNet net in RootNet.Subnets)
                {
                    GetNetNamesAndIds(net, Names, Ids);
                }
        }

        private void AppendNetNamesAndIds(List<string> Names, List<string> Ids)
        {
            for (int i = 0; i < lbSubnetsListbox.Items.Count; i++)
            {
                Names.Add(((PetriNet)lbSubnetsListbox.Items[i]).Name);
                Ids.Add(((PetriNet)lbSubnetsListbox.Items[i]).Id);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The new net is appended and selected; that selection change fills the Id and Name
            // boxes from it.
            PetriNet net = Instance.AddSubnet();
            lbSubnetsListbox.Items.Add(net);
            lbSubnetsListbox.SelectedIndex = lbSubnetsListbox.Items.Count - 1;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lbSubnetsListbox.SelectedIndex >= 0)
            {
                // Only the list box loses the net; EditorValue is rebuilt on OK from what the list
                // box then holds, if the comparison finds a difference.
                lbSubnetsListbox.Items.RemoveAt(lbSubnetsListbox.SelectedIndex);
                if (lbSubnetsListbox.Items.Count > 0)
                {
                    lbSubnetsListbox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Set by the arrow buttons so the next SelectedIndexChanged returns at once; the text
        /// boxes already show the moved net, which is still the selected item.
        /// </summary>
        bool bArrowPressed = false;
        private void btnUp_Click(object sender, EventArgs e)
        {
            int index = lbSubnetsListbox.SelectedIndex;
            // index > 0 rules out the first row and no selection. Example: index 2 swaps with 1,
            // and the selection follows to 1.
            if (index > 0)
            {
                bArrowPressed = true;
                ChangeItems(index, index - 1);
                lbSubnetsListbox.SelectedIndex--;
            }

        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            int index = lbSubnetsListbox.SelectedIndex;
            // With three items, index 1 swaps with 2 and the selection moves to 2; index 2 fails
            // the test.
            if (index < lbSubnetsListbox.Items.Count - 1)
            {
                bArrowPressed = true;
                ChangeItems(index, index + 1);
                lbSubnetsListbox.SelectedIndex++;
            }
        }

        private void ChangeItems(int index1, int index2)
        {
                // Swaps the two rows in place; the PetriNet objects themselves stay the same.
                PetriNet temp = (PetriNet)lbSubnetsListbox.Items[index1];
                lbSubnetsListbox.Items[index1] = lbSubnetsListbox.Items[index2];
                lbSubnetsListbox.Items[index2] = temp;
        }


        private void btnOk_Click(object sender, EventArgs e)
        {
            bool changed = false;
            // Compare EditorValue with the new list then decide whether it changed(need to be loaded back) or not.
            if (EditorValue.Count == lbSubnetsListbox.Items.Count)
            {
                // Compares names only, position by position: [A, B] against [B, A] differs at i =
                // 0. Renames typed into txName go into the same objects EditorValue holds, so a
                // rename alone compares equal here.
                for (int i = 0; i < EditorValue.Count; i++)
                {
                    if (EditorValue[i].Name != ((PetriNet)lbSubnetsListbox.Items[i]).Name)
                    {
                        changed = true;
                        break;
                    }
                }
            }
            else
                changed = true;
            if (changed)
            {
                // A fresh list gives the property a new reference, holding the nets in list-box
                // order.
                EditorValue = new List<PetriNet>();
                for (int i = 0; i < lbSubnetsListbox.Items.Count; i++)
                {
                    EditorValue.Add((PetriNet)lbSubnetsListbox.Items[i]);
                }
            }
            _wfes.CloseDropDown();
        }


        /// <summary>
        /// Set before every programmatic Text assignment. The next TextChanged handler clears it
        /// and returns without writing back, so each assignment needs its own set; it is cleared
        /// after the assignments as well.
        /// </summary>
        private bool TextChangedByApp;
        private void lbSubnetsListbox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bArrowPressed)
            {
                // The flag is consumed by this one event, so later clicks refresh the text boxes
                // again.
                bArrowPressed = false;
                return;
            }
            int i = lbSubnetsListbox.SelectedIndex;
            if (i >= 0)
            {
                TextChangedByApp = true;
                txId.Text = ((PetriNet)lbSubnetsListbox.Items[lbSubnetsListbox.SelectedIndex]).Id;
                TextChangedByApp = true;
                txName.Text = ((PetriNet)lbSubnetsListbox.Items[lbSubnetsListbox.SelectedIndex]).Name;
            }
            else
            {
                TextChangedByApp = true;
                txId.Text = "";
                TextChangedByApp = true;
                txName.Text = "";
            }
            // Text equal to what is shown raises no TextChanged, so the flag is cleared here too.
            TextChangedByApp = false;
        }

        private void SubnetCollectionEditorForm_Load(object sender, EventArgs e)
        {
            // Guards against a caller having set EditorValue to null.
            if (EditorValue == null)
                EditorValue = new List<PetriNet>();
            foreach (PetriNet net in EditorValue)
            {
                lbSubnetsListbox.Items.Add(net);
            }
            if (lbSubnetsListbox.Items.Count > 0)
            {
                // Selecting the first row already fills both boxes through
                // lbSubnetsListbox_SelectedIndexChanged; the assignments below repeat the same
                // values.
                lbSubnetsListbox.SelectedIndex = 0;
                txId.Text = ((PetriNet)lbSubnetsListbox.Items[0]).Id;
                txName.Text = ((PetriNet)lbSubnetsListbox.Items[0]).Name;
            }
        }

        private void txId_TextChanged(object sender, EventArgs e)
        {
            // Clearing the flag here lets the next keystroke reach the write below.
            if (TextChangedByApp)
            {
                TextChangedByApp = false;
                return;
            }
            // With no row selected the typed text has no net to go to and is dropped.
            if (lbSubnetsListbox.SelectedIndex < 0)
                return;
            ((PetriNet)lbSubnetsListbox.Items[lbSubnetsListbox.SelectedIndex]).Id = txId.Text;
        }

        private void txName_TextChanged(object sender, EventArgs e)
        {
            // Same pattern as txId_TextChanged, writing the Name of the selected net instead of
            // its Id.
            if (TextChangedByApp)
            {
                TextChangedByApp = false;
                return;
            }
            if (lbSubnetsListbox.SelectedIndex < 0)
                return;
            ((PetriNet)lbSubnetsListbox.Items[lbSubnetsListbox.SelectedIndex]).Name = txName.Text;
        }


    }
}
