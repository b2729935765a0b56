using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using PetriNetBase.CPN;

namespace PetriNetBase {
    public class VariableCollectionEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value){
            IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (edSvc == null) {
                return value;
            }

            ColouredNetData netData = null;
            try {
                // A null context, or an instance that is not a PetriNet, throws here, and the edit
                // ends with the value unchanged.
                netData = (context.Instance as PetriNet).ColouredNetData;
            } catch { 
                return value;
            }

            VariablesEditorForm frmEditor = new VariablesEditorForm(netData);
            frmEditor.ShowDialog();
            frmEditor.Dispose();
            // Variables are changed in netData directly by the form, so the edited list itself is
            // returned.
            return value;
        }
    }
}
