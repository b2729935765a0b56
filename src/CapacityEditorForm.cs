/*
 * Holds the borderless drop-down form that edits a capacity, together with the CapacityInt value
 * it edits, where Int32.MaxValue stands for unlimited. On load the form shows the current value
 * and ticks Unlimited for Int32.MaxValue. OK turns the tick box and the number box back into a
 * value and closes the drop-down through the editor service its host assigned to _wfes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PetriNetBase {
    public class CapacityEditorForm : System.Windows.Forms.Form {
        private System.Windows.Forms.CheckBox cbUnlimited;
        private System.Windows.Forms.Label lbCapacityCaption;
        private System.Windows.Forms.NumericUpDown nudCapacity;
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Button btnOK;
        public IWindowsFormsEditorService _wfes;
        public CapacityInt EditorValue = new CapacityInt();

        public CapacityEditorForm() {
            InitializeComponent();
            // With TopLevel false the form can be hosted as a child control inside the property
            // grid's drop-down.
            TopLevel = false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent() {
            this.cbUnlimited = new System.Windows.Forms.CheckBox();
            this.nudCapacity = new System.Windows.Forms.NumericUpDown();
            this.lbCapacityCaption = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudCapacity)).BeginInit();
            this.SuspendLayout();
            // 
            // cbUnlimited
            // 
            this.cbUnlimited.Location = new System.Drawing.Point(8, 8);
            this.cbUnlimited.Name = "cbUnlimited";
            this.cbUnlimited.Size = new System.Drawing.Size(72, 24);
            this.cbUnlimited.TabIndex = 0;
            this.cbUnlimited.Text = "Unlimited";
            this.cbUnlimited.CheckedChanged += new System.EventHandler(this.cbUnlimited_CheckedChanged);
            // 
            // nudCapacity
            // 
            this.nudCapacity.Location = new System.Drawing.Point(64, 40);
            this.nudCapacity.Maximum = Int32.MaxValue;
            this.nudCapacity.Name = "nudCapacity";
            this.nudCapacity.Size = new System.Drawing.Size(48, 20);
            this.nudCapacity.TabIndex = 1;
            // 
            // lbCapacityCaption
            // 
            this.lbCapacityCaption.Location = new System.Drawing.Point(8, 40);
            this.lbCapacityCaption.Name = "lbCapacityCaption";
            this.lbCapacityCaption.Size = new System.Drawing.Size(56, 24);
            this.lbCapacityCaption.TabIndex = 2;
            this.lbCapacityCaption.Text = "Capacity:";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(80, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(32, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // CapacityEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(120, 70);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lbCapacityCaption);
            this.Controls.Add(this.cbUnlimited);
            this.Controls.Add(this.nudCapacity);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CapacityEditorForm";
            this.Text = "CapacityEditorForm";
            this.Load += new System.EventHandler(this.CapacityEditorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudCapacity)).EndInit();
            this.ResumeLayout(false);

        }

        private void cbUnlimited_CheckedChanged(object sender, System.EventArgs e) {
            lbCapacityCaption.Enabled = !cbUnlimited.Checked;
            nudCapacity.Enabled = !cbUnlimited.Checked;
        }

        private void CapacityEditorForm_Load(object sender, System.EventArgs e) {
            if (EditorValue == null) {
                EditorValue = new CapacityInt();
            }
            // Example: a default CapacityInt holds Int32.MaxValue, so the tick box is checked and
            // the number box stays disabled.
            if (EditorValue.Value == Int32.MaxValue) { 
                cbUnlimited.Checked = true;
                lbCapacityCaption.Enabled = false;
                nudCapacity.Enabled = false;
            }else {
                cbUnlimited.Checked = false;
                nudCapacity.Value = EditorValue.Value;
            }       
        }

        private void btnOK_Click(object sender, System.EventArgs e){
            int cap = EditorValue.Value;
            int newCap = 0;
            if (!cbUnlimited.Checked) {
                newCap = (int)nudCapacity.Value;
            } else { 
                newCap = Int32.MaxValue;
            }
            // A new CapacityInt is made only when the value changed, so an unchanged edit hands
            // back the same object the editor passed in.
            if (cap != newCap) {
                EditorValue = new CapacityInt(newCap);
            }
            _wfes.CloseDropDown();
        }
    }

    [Serializable()]
    public class CapacityInt {
        private int _Value;

        public CapacityInt() {
            _Value = Int32.MaxValue;
        }

        public CapacityInt(int Value) {
            _Value = Value;
        }

        public int Value {
            get {
                return _Value;
            }
            set {
                _Value = value;
            }
        }

        /// <summary>
        /// The property grid shows this text: "Unlimited" for Int32.MaxValue, otherwise the plain
        /// number.
        /// </summary>
        public override string ToString() {
            if (IsUnlimited) {
                return "Unlimited";
            }else{
                return _Value.ToString();
            }
            
        }

        public bool IsUnlimited {
            get {
                return _Value == Int32.MaxValue;
            }
        }
    } 
}
