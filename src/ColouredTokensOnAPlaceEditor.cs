/*
 * Edits the tokens on one coloured place from the property grid. EditValue opens
 * ColouredTokensEditorForm over the place and over the complex token types of the net that
 * contains it. After the modal dialog closes, it calls the place's modification hook only if the
 * form reports a change, and it hands null back to the grid.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using PetriNetBase.CPN;

namespace PetriNetBase {
    public class ColouredTokensOnAPlaceEditor : UITypeEditor {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value){
            IWindowsFormsEditorService edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

            if (edSvc == null) {
                return value;
            }
            ColouredPlace place = null;
            try {
                place = context.Instance as ColouredPlace;
            } catch { 
                return null;
            }
            // Several selected objects, or one that is not a coloured place, have no tokens to
            // edit here.
            if (place == null) {
                return value;
            }

            ColouredTokensEditorForm frmEditor = new ColouredTokensEditorForm();
            // The complex types come from the place's own net, so ContainingNet must be set before
            // this editor runs.
            frmEditor.Initialize(place, place.ContainingNet.ColouredNetData.ComplexTokenTypes);
            frmEditor.ShowDialog();
            if (frmEditor.IsModified) {
                place.OnInitialTokensMofification();
            }
            frmEditor.Dispose();
            return null;
        }
    }
}
