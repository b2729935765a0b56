using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace PetriNetBase
{
    /// <summary>
    /// Drop-down editor for a List&lt;Point&gt; property. Any other non-null value type fails the
    /// cast in EditValue.
    /// </summary>
    public class PointCollectionEditor : UITypeEditor
    {
        // OK, this is a quite simple editor class using a Form
        // as the GUI for editing PointCollection



        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// DropDownControl blocks until OK calls CloseDropDown or the drop-down is dismissed.
        /// Unless OK found a change, the list passed in is returned unchanged, the very same
        /// instance.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // We use the IWindowsFormEditorService to show our custom Form as a kind of a DropDown
            // control.  It automatically looks up our control and does the right thing.
            IWindowsFormsEditorService service =
                provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            // If for some reason our special edit service is not available we just pass back.
            if (service == null)
                return value;

            // OK, here we create our Ui.  It is just a form.  It
            // is shown as a dropdown control.  All interaction with the property
            // grid are through the editors GetEditStyle and EditValue methods.
            PointCollectionEditorForm form = new PointCollectionEditorForm();
            

            // If a list is already there, we use that list
            if (value != null)
            {
                // The form never edits this list in place. It only replaces EditorValue on OK.
                form.EditorValue = (List<Point>)value;
            }

            form._wfes = service;
            // And finally we show the dropdown.
            service.DropDownControl(form);

            // And set the value.
            value = form.EditorValue;
            form.Dispose();

            return value;
        }
    }
}
