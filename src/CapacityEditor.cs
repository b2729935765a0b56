/*
 * Supplies a drop-down property-grid editor for capacity values. It shows a CapacityEditorForm
 * under the grid, seeds it with the current CapacityInt and returns whatever value the form holds
 * when the drop-down closes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace PetriNetBase {
    public class CapacityEditor : UITypeEditor {

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.DropDown;
        }
        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context,  IServiceProvider provider, object value) {
      
            IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (edSvc == null){
                return value;
            }

            CapacityEditorForm form = new CapacityEditorForm();

            if (value != null) {
                form.EditorValue = (CapacityInt)value;
            }
            // The form needs the service so its OK button can close the drop-down; DropDownControl
            // does not return until the drop-down is closed.
            form._wfes = edSvc;
            edSvc.DropDownControl(form);
            value = form.EditorValue;
            form.Dispose();

            return value;            
        }
    }


}
