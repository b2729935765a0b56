namespace PetriNetBase
{
    partial class DistributionEditorForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cbDistributions = new System.Windows.Forms.ComboBox();
            this.lbDistrib = new System.Windows.Forms.Label();
            this.lbParam1 = new System.Windows.Forms.Label();
            this.lbParam2 = new System.Windows.Forms.Label();
            this.tbParam1 = new System.Windows.Forms.TextBox();
            this.tbParam2 = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbDistributions
            // 
            this.cbDistributions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDistributions.FormattingEnabled = true;
            this.cbDistributions.Location = new System.Drawing.Point(79, 12);
            this.cbDistributions.Name = "cbDistributions";
            this.cbDistributions.Size = new System.Drawing.Size(137, 21);
            this.cbDistributions.TabIndex = 0;
            this.cbDistributions.SelectedIndexChanged += new System.EventHandler(this.cbDistributions_SelectedIndexChanged);
            this.cbDistributions.TextChanged += new System.EventHandler(this.cbDistributions_TextChanged);
            // 
            // lbDistrib
            // 
            this.lbDistrib.AutoSize = true;
            this.lbDistrib.Location = new System.Drawing.Point(12, 15);
            this.lbDistrib.Name = "lbDistrib";
            this.lbDistrib.Size = new System.Drawing.Size(62, 13);
            this.lbDistrib.TabIndex = 1;
            this.lbDistrib.Text = "Distribution:";
            // 
            // lbParam1
            // 
            this.lbParam1.AutoSize = true;
            this.lbParam1.Location = new System.Drawing.Point(12, 42);
            this.lbParam1.Name = "lbParam1";
            this.lbParam1.Size = new System.Drawing.Size(42, 13);
            this.lbParam1.TabIndex = 1;
            this.lbParam1.Text = "param1";
            // 
            // lbParam2
            // 
            this.lbParam2.AutoSize = true;
            this.lbParam2.Location = new System.Drawing.Point(12, 68);
            this.lbParam2.Name = "lbParam2";
            this.lbParam2.Size = new System.Drawing.Size(42, 13);
            this.lbParam2.TabIndex = 1;
            this.lbParam2.Text = "param2";
            // 
            // tbParam1
            // 
            this.tbParam1.Enabled = false;
            this.tbParam1.Location = new System.Drawing.Point(98, 39);
            this.tbParam1.Name = "tbParam1";
            this.tbParam1.Size = new System.Drawing.Size(65, 20);
            this.tbParam1.TabIndex = 2;
            this.tbParam1.TextChanged += new System.EventHandler(this.tbParam1_TextChanged);
            this.tbParam1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AllowOnlyNumericChars);
            // 
            // tbParam2
            // 
            this.tbParam2.Enabled = false;
            this.tbParam2.Location = new System.Drawing.Point(98, 65);
            this.tbParam2.Name = "tbParam2";
            this.tbParam2.Size = new System.Drawing.Size(65, 20);
            this.tbParam2.TabIndex = 2;
            this.tbParam2.TextChanged += new System.EventHandler(this.tbParam2_TextChanged);
            this.tbParam2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.AllowOnlyNumericChars);
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(175, 62);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(41, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // DistributionEditorForm
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(229, 95);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.tbParam2);
            this.Controls.Add(this.tbParam1);
            this.Controls.Add(this.lbParam2);
            this.Controls.Add(this.lbParam1);
            this.Controls.Add(this.lbDistrib);
            this.Controls.Add(this.cbDistributions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DistributionEditorForm";
            this.Text = "DistributionEditorForm";
            this.Load += new System.EventHandler(this.DistributionEditorForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cbDistributions;
        private System.Windows.Forms.Label lbDistrib;
        private System.Windows.Forms.Label lbParam1;
        private System.Windows.Forms.Label lbParam2;
        private System.Windows.Forms.TextBox tbParam1;
        private System.Windows.Forms.TextBox tbParam2;
        private System.Windows.Forms.Button bOK;
    }
}
