/*
 * Offers a drop-down for choosing a node from the nets registered in
 * ReferenceNodeHelper.ReferenceNodes, or no node at all. ReferenceNodeEditor passes the current
 * value in through EditorValue and blocks in DropDownControl until btnOK_Click closes the
 * drop-down, then reads EditorValue back. Inside the form, choosing a net refills the node list,
 * choosing a node sets NewValue, and the check box clears NewValue and disables the lists.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace PetriNetBase
{
    public class ReferenceNodeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // Without the editor service there is nowhere to host the drop-down, so the value is
            // returned unchanged.
            if (edSvc == null)
            {
                return value;
            }
            ReferenceNodeEditorForm form = new ReferenceNodeEditorForm();
            form.Instance = (Node)context.Instance;
            if (value != null)
            {
                form.EditorValue = (Node)value;
            }
            else
            {
                form.EditorValue = null;
            }
            // The form keeps the service so its OK handler can close the drop-down and end the
            // DropDownControl call below.
            form._wfes = edSvc;
            edSvc.DropDownControl(form);
            value = form.EditorValue;
            form.Dispose();
            return value;
        }
    }

    public partial class ReferenceNodeEditorForm : Form
    {
        public Node EditorValue;
        public Node OldValue;
        public Node NewValue;
        public IWindowsFormsEditorService _wfes;

        public Node Instance;

        public ReferenceNodeEditorForm()
        {
            InitializeComponent();
            // A Form must not be top-level to be hosted as the drop-down control.
            this.TopLevel = false;
        }

        private void ReferenceNodeEditorForm_Load(object sender, EventArgs e)
        {
            // OldValue keeps the incoming value for the comparison in btnOK_Click.
            OldValue = EditorValue;
            // Fill Petri nets.
            if (ReferenceNodeHelper.ReferenceNodes.Count > 0)
                FillPetriNets();

            if (EditorValue != null)
            {
                foreach (PetriNet net in ReferenceNodeHelper.ReferenceNodes.Keys)
                {
                    if (net.Elements.Contains(EditorValue))
                    {
                        // Selecting the net fires lbPetriNets_SelectedIndexChanged, which fills
                        // lbNodes; only after that can the next line find the node, and that
                        // selection also sets NewValue to the incoming value. If no registered net
                        // contains the value, nothing is selected.
                        lbPetriNets.SelectedItem = net;
                        lbNodes.SelectedItem = EditorValue;
                        return;
                    }
                }
            }
            else
            {
                // Setting Checked raises cbNoReference_CheckedChanged, which already disables the
                // same controls.
                cbNoReference.Checked = true;
                lbContainingNetCaption.Enabled = false;
                lbNodeCaption.Enabled = false;
                lbPetriNets.Enabled = false;
                lbNodes.Enabled = false;
            }
        }

        private void FillPetriNets()
        {
            foreach (PetriNet net in ReferenceNodeHelper.ReferenceNodes.Keys)
            {
                lbPetriNets.Items.Add(net);
            }
        }


        private void cbNoReference_CheckedChanged(object sender, EventArgs e)
        {
            // Any toggle, unchecking included, clears NewValue, so a node must be picked again for
            // one to be returned.
            NewValue = null;
            lbContainingNetCaption.Enabled = !cbNoReference.Checked;
            lbNodeCaption.Enabled = !cbNoReference.Checked;
            lbPetriNets.Enabled = !cbNoReference.Checked;
            lbNodes.Enabled = !cbNoReference.Checked;
        }

        private void lbPetriNets_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbNodes.Items.Clear();
            foreach (Node node in ReferenceNodeHelper.ReferenceNodes[(PetriNet)lbPetriNets.SelectedItem])
            {
                lbNodes.Items.Add(node);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Entered when a node is selected, or when NewValue is null while the incoming value
            // was set; otherwise EditorValue keeps the incoming value.
            if (lbNodes.SelectedItem != null || (NewValue == null && OldValue != null))
            {
                EditorValue = NewValue;
                if (OldValue != EditorValue)
                {
                    if (OldValue != null)
                        throw new Exception("Ez már elavult és borzalmas, nem használandó!");
                    if (EditorValue != null)
                        throw new Exception("Ez már elavult és borzalmas, nem használandó!");
                }
            }
            _wfes.CloseDropDown();
        }

        private void lbNodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            NewValue = (Node)lbNodes.SelectedItem;
        }
    }
}
