/*
 * Lets a property grid edit a Distribution in a drop-down. EditValue opens a
 * DistributionEditorForm through the editor service, hands it the current value and returns
 * whatever the form holds once the drop-down closes. An exponential whose rate text is not a plain
 * number is refused with a message and returned unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;

namespace PetriNetBase
{
    public class DistributionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService wfes = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (value != null)
            {
                Distribution d =(Distribution) value;
                double v;
                // Rate text that parses as an invariant-culture number, such as "0.5", is still
                // edited here; text like "2*x" fails TryParse and blocks the drop-down.
                if (d.Type == Distribution.DistributionType.Exponential && !string.IsNullOrWhiteSpace(d.RateLinearCombination)
                    && !double.TryParse(d.RateLinearCombination,NumberStyles.Any, CultureInfo.InvariantCulture, out v))
                {
                    MessageBox.Show("A custom exponential rate function is set. Use the advanced editor to modify it.", "Custom rate function", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);                    
                    return value;
                }
            }

            // Without the editor service no drop-down can be shown, so the value is returned
            // unchanged.
            if (wfes == null)
                return value;

            DistributionEditorForm form = new DistributionEditorForm();
            if (value != null)
            {
                form.EditorValue = (Distribution)value;
            }
            form._wfes = wfes;
            // Blocks until the drop-down closes, so EditorValue is read only after the user is
            // done; the form is disposed after that read.
            wfes.DropDownControl(form);

            value = form.EditorValue;
            form.Dispose();

            return value;

        }
    }
}
