/*
 * Embedded editor panel that lets the user pick a Distribution type and type up to two numeric
 * parameters, and returns the result through EditorValue. On load, the combo box is filled with a
 * sentinel entry plus every DistributionType value, and it is primed from an existing EditorValue.
 * Choosing an item relabels and enables only the parameter boxes whose names
 * Distribution.GetParamName returns. Every text or selection change recomputes whether OK may be
 * pressed. OK parses the enabled boxes with the invariant culture, builds a new Distribution and
 * closes the drop-down through _wfes, which must be assigned before OK is clicked.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Windows.Forms.Design;    /* ReferenceS: System.Design.dll */
using System.Drawing.Design;

using System.Globalization;

namespace PetriNetBase
{
    public partial class DistributionEditorForm : Form
    {
        /// <summary>
        /// Serves as both input and output. It is read at load to prefill the controls. OK replaces
        /// it with a new Distribution, or sets it to null when the sentinel entry is chosen.
        /// </summary>
        public Distribution EditorValue;

        /// <summary>
        /// CloseDropDown on this service ends editing. bOK_Click dereferences it on every path that
        /// closes.
        /// </summary>
        public IWindowsFormsEditorService _wfes;

        /// <summary>
        /// Sentinel first combo entry. Choosing it makes OK store null instead of a Distribution.
        /// </summary>
        const string NoValue = "---";
        /// <summary>
        /// Keys accepted by the parameter boxes: digits, decimal point, exponent letters and signs.
        /// These are enough to type values such as 1.5E-3, which the invariant-culture parse in OK
        /// accepts.
        /// </summary>
        static string numericChars = "0123456789.Ee-+";

        public DistributionEditorForm()
        {
            this.InitializeComponent();

            // TopLevel is cleared so the form can be placed inside another control, such as the
            // editor service's drop-down. A top-level form cannot be added as a child control.
            this.TopLevel = false;
        }

        private void DistributionEditorForm_Load(object sender, EventArgs e)
        {
            // The sentinel sits at index 0, so SelectedIndex = 0 below means no distribution.
            this.cbDistributions.Items.Add(NoValue);

            foreach (Distribution.DistributionType type in Enum.GetValues(typeof(Distribution.DistributionType)))
            {
                this.cbDistributions.Items.Add(type);
            }

            if (EditorValue != null)
            {
                // The parameter texts are filled before the selection changes. Setting
                // SelectedItem raises the change handlers, which clear a box only when its
                // parameter has no name, so text for named parameters survives.
                this.tbParam1.Text = EditorValue.GetParam(1).ToString(CultureInfo.InvariantCulture);
                this.tbParam2.Text = EditorValue.GetParam(2).ToString(CultureInfo.InvariantCulture);
                // The items are boxed enum values, so the combo box matches them against
                // EditorValue.Type by value.
                this.cbDistributions.SelectedItem = EditorValue.Type;
            }
            else
            {
                this.cbDistributions.SelectedIndex = 0;
            }
        }

        private void cbDistributions_TextChanged(object sender, EventArgs e)
        {
            string param1Name = null;
            string param2Name = null;

            // With the sentinel selected, both names stay null, so both boxes are cleared and
            // disabled.
            if (this.cbDistributions.Text != NoValue)
            {
                // SelectedItem is a boxed DistributionType here, so the cast is valid. A null name
                // means the distribution has no such parameter.
                param1Name = Distribution.GetParamName((Distribution.DistributionType)this.cbDistributions.SelectedItem, 1);
                param2Name = Distribution.GetParamName((Distribution.DistributionType)this.cbDistributions.SelectedItem, 2);
            }

            if (param1Name == null)
            {
                this.lbParam1.Text = "";
                // The box is cleared as well as disabled. bOKEnabledRefresh and bOK_Click treat a
                // disabled box as an unused parameter.
                this.tbParam1.Text = "";
                this.tbParam1.Enabled = false;
            }
            else
            {
                this.lbParam1.Text = param1Name;
                this.tbParam1.Enabled = true;
            }

            if (param2Name == null)
            {
                this.lbParam2.Text = "";
                this.tbParam2.Text = "";
                this.tbParam2.Enabled = false;
            }
            else
            {
                this.lbParam2.Text = param2Name;
                this.tbParam2.Enabled = true;
            }

            this.bOKEnabledRefresh();
        }

        private void cbDistributions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mono raises no TextChanged when an item is chosen, so the boxes are set up here too.
            this.cbDistributions_TextChanged(sender, e);
        }

        private void bOKEnabledRefresh()
        {
            // OK stays disabled while any enabled box is empty, and disabled boxes never block it.
            // Non-empty text that does not parse is caught later, in bOK_Click.
            if ((this.tbParam1.Enabled && this.tbParam1.Text == "") || (this.tbParam2.Enabled && this.tbParam2.Text == ""))
            {
                this.bOK.Enabled = false;
            }
            else
            {
                this.bOK.Enabled = true;
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            if (this.cbDistributions.Text == NoValue)
            {
                this.EditorValue = null;
                this._wfes.CloseDropDown();
                return;
            }

            double param1;
            double param2;

            bool param1Ok;
            bool param2Ok;

            bool success = true;

            // Both boxes are parsed up front, but only the results for enabled boxes are used
            // below. NumberStyles.Any with the invariant culture takes '.' as the decimal point
            // and accepts exponents, so "2.5e1" gives 25.
            param1Ok = Double.TryParse(this.tbParam1.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out param1);
            param2Ok = Double.TryParse(this.tbParam2.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out param2);

            // Which constructor runs depends on which boxes are enabled. A disabled first box
            // selects the parameterless constructor, whatever the state of the second box.
            if (!this.tbParam1.Enabled)
            {
                this.EditorValue = new Distribution((Distribution.DistributionType)this.cbDistributions.SelectedItem);
            }
            else if (!this.tbParam2.Enabled)
            {
                if (param1Ok)
                {
                    this.EditorValue = new Distribution((Distribution.DistributionType)this.cbDistributions.SelectedItem, param1);
                    if (this.EditorValue.Type == Distribution.DistributionType.Exponential)
                    {
                        // For Exponential, the single parameter is also copied as
                        // invariant-culture text into RateLinearCombination; for example, 0.5
                        // becomes "0.5".
                        this.EditorValue.RateLinearCombination = this.EditorValue.GetParam(1).ToString(CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    // On a parse failure, EditorValue is left as it was and the drop-down stays
                    // open so the text can be corrected.
                    success = false;
                }
            }
            else // TwoParams
            {
                if (param1Ok && param2Ok)
                {
                    this.EditorValue = new Distribution((Distribution.DistributionType)this.cbDistributions.SelectedItem, param1, param2);
                }
                else
                {
                    success = false;
                }
            }

            if (success) this._wfes.CloseDropDown();
        }

        private void tbParam1_TextChanged(object sender, EventArgs e)
        {
            this.bOKEnabledRefresh();
        }

        private void tbParam2_TextChanged(object sender, EventArgs e)
        {
            this.bOKEnabledRefresh();
        }

        private void AllowOnlyNumericChars(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace are let through so editing still works. The
            // filter only checks single keystrokes, so text like "1-2" gets past it and is
            // rejected by the parse in OK.
            if (numericChars.IndexOf(e.KeyChar) < 0 && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }
    }
}
