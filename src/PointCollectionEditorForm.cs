/*
 * Drop-down editor for a list of points: the list box holds a working copy of EditorValue, and the
 * PropertyGrid edits one PointWrapper bound to the selected entry. Selecting an entry copies it
 * into the wrapper, and a grid edit writes the wrapper back into that entry, so the list box items
 * are the working state. OK copies the items into a new EditorValue list only when they differ
 * from the original, then closes the drop-down through _wfes, which the caller must set before OK
 * is pressed. Up and down swap neighbouring items and use bArrowPressed to skip one selection
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace PetriNetBase
{
    public class PointCollectionEditorForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components;
        private System.Windows.Forms.PropertyGrid pgPointPropertyGrid;
        private System.Windows.Forms.ListBox lbPointsListbox;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnOk;
        // The Editor controls us with the IWindowsFormsEditorService
        public System.Windows.Forms.Design.IWindowsFormsEditorService _wfes;
        private System.Windows.Forms.ListBox listBox1;
        private Label lbPointsCaption;
        private Label lbSelectedPointCaption;
        /// <summary>
        /// Set by the up and down buttons so the next SelectedIndexChanged returns without
        /// reloading the grid; the wrapper already holds the moved point.
        /// </summary>
        private bool bArrowPressed;
        /// <summary>
        /// Set by the caller before Load. OK replaces it with a new list only on change, so after
        /// an unchanged edit the caller gets its own list instance back.
        /// </summary>
        public List<Point> EditorValue = new List<Point>();
        /// <summary>
        /// One wrapper is reused for every selection, so the grid keeps editing the same object.
        /// </summary>
        private PointWrapper pw = new PointWrapper();

        public PointCollectionEditorForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // A form can be hosted inside another control, as DropDownControl does, only when it
            // is not top level.
            TopLevel = false; //we're a UITyeEditor so make us popup
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code



        /// <summary>
        /// Lays out the caption and list at the left with the up and down buttons beside them, the
        /// point grid at the right, Add and Remove below the list and OK below the grid, on a
        /// borderless 320 by 144 client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbPointsListbox = new System.Windows.Forms.ListBox();
            this.pgPointPropertyGrid = new System.Windows.Forms.PropertyGrid();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.lbPointsCaption = new System.Windows.Forms.Label();
            this.lbSelectedPointCaption = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbPointsListbox
            // 
            this.lbPointsListbox.Location = new System.Drawing.Point(8, 32);
            this.lbPointsListbox.Name = "lbPointsListbox";
            this.lbPointsListbox.Size = new System.Drawing.Size(120, 69);
            this.lbPointsListbox.TabIndex = 0;
            this.lbPointsListbox.SelectedIndexChanged += new System.EventHandler(this.lbPointsListbox_SelectedIndexChanged);
            // 
            // pgPointPropertyGrid
            // 
            this.pgPointPropertyGrid.CommandsVisibleIfAvailable = true;
            this.pgPointPropertyGrid.HelpVisible = false;
            this.pgPointPropertyGrid.LargeButtons = false;
            this.pgPointPropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.pgPointPropertyGrid.Location = new System.Drawing.Point(176, 32);
            this.pgPointPropertyGrid.Name = "pgPointPropertyGrid";
            this.pgPointPropertyGrid.Size = new System.Drawing.Size(136, 69);
            this.pgPointPropertyGrid.TabIndex = 1;
            this.pgPointPropertyGrid.Text = "propertyGrid1";
            this.pgPointPropertyGrid.ToolbarVisible = false;
            this.pgPointPropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
            this.pgPointPropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
            this.pgPointPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.pgPointPropertyGrid_PropertyValueChanged);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(136, 72);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(24, 23);
            this.btnDown.TabIndex = 5;
            this.btnDown.Text = "V";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(8, 112);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(56, 24);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(72, 112);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(56, 24);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(136, 40);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(24, 23);
            this.btnUp.TabIndex = 4;
            this.btnUp.Text = "Λ";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(240, 112);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // listBox1
            // 
            this.listBox1.Location = new System.Drawing.Point(8, 40);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(120, 30);
            this.listBox1.TabIndex = 0;
            // 
            // lbPointsCaption
            // 
            this.lbPointsCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbPointsCaption.Location = new System.Drawing.Point(8, 8);
            this.lbPointsCaption.Name = "lbPointsCaption";
            this.lbPointsCaption.TabIndex = 7;
            this.lbPointsCaption.Text = "Edge points:";
            // 
            // lbSelectedPointCaption
            // 
            this.lbSelectedPointCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbSelectedPointCaption.Location = new System.Drawing.Point(176, 8);
            this.lbSelectedPointCaption.Name = "lbSelectedPointCaption";
            this.lbSelectedPointCaption.TabIndex = 8;
            this.lbSelectedPointCaption.Text = "Selected point:";
            // 
            // PointCollectionEditorForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(320, 144);
            this.Controls.Add(this.lbSelectedPointCaption);
            this.Controls.Add(this.lbPointsCaption);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.pgPointPropertyGrid);
            this.Controls.Add(this.lbPointsListbox);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "PointCollectionEditorForm";
            this.Text = "PointCollectionEditorForm";
            this.Load += new System.EventHandler(this.PointCollectionEditorForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void PointCollectionEditorForm_Load(object sender, System.EventArgs e)
        {
            // MS made the gridView internal to the PropertyGrid instead of protected.
            // As such, we have to obtain it via reflection when the Load event fires.
            // Mono names the field otherwise; there the splitter stays where it is.
            FieldInfo gridViewField = typeof(System.Windows.Forms.PropertyGrid).GetField("gridView", BindingFlags.Instance | BindingFlags.NonPublic);
            if (gridViewField != null)
            {
                object gridView = gridViewField.GetValue(pgPointPropertyGrid);
                // Once we have it, shrink the first column
                gridView.GetType().InvokeMember("MoveSplitterTo",
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, gridView, new object[] { 75 });
            }

            // If the user is editing a null list, then we build an empty one
            // To start off with.            
            if (this.EditorValue == null)
            {
                this.EditorValue = new List<Point>();
            }

            // We populate our list box with the list we were given to
            // edit.
            foreach (Point p in this.EditorValue)
            {
                lbPointsListbox.Items.Add(p);
            }

            // If we have at least one item in our list,
            // we'll select the first element by default so that
            // its coordinates can be edited.
            if (lbPointsListbox.Items.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which binds the same first
                // point to the grid.
                lbPointsListbox.SelectedIndex = 0;
                this.pw.Coordinate = (Point)lbPointsListbox.Items[0];
                this.pgPointPropertyGrid.SelectedObject = pw;
            }
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // New points start at (0, 0); selecting the new last item raises SelectedIndexChanged,
            // which shows it in the grid.
            Point p = new Point(0, 0);
            lbPointsListbox.Items.Add(p);
            //now select it, so it will appear in propertyGrid
            lbPointsListbox.SelectedIndex = lbPointsListbox.Items.Count - 1;
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            if (lbPointsListbox.SelectedIndex >= 0)
            {
                // After removal the first remaining item is selected; when none remain, nothing is
                // selected.
                lbPointsListbox.Items.RemoveAt(lbPointsListbox.SelectedIndex);
                if (lbPointsListbox.Items.Count > 0)
                    lbPointsListbox.SelectedIndex = 0; //select the first item
            }
        }

        private void lbPointsListbox_SelectedIndexChanged(object sender,System.EventArgs e)
        {
            // Clears the flag set by the arrow buttons, so only the one selection change they
            // cause is skipped.
            if (this.bArrowPressed)
            {
                this.bArrowPressed = false;
                return;
            }

            int index=lbPointsListbox.SelectedIndex;
            if(index>=0)
            {
                this.pw.Coordinate=(Point)lbPointsListbox.Items[index];
                this.pgPointPropertyGrid.SelectedObject = pw;
            }else
            { //no selection, clear it in propertyGrid
                pgPointPropertyGrid.SelectedObject = null;
            }
        }

        private void btnUp_Click(object sender, System.EventArgs e)
        {
            int index = lbPointsListbox.SelectedIndex;
            // The first item cannot move up, and with no selection the index is -1, so nothing
            // happens.
            if (index > 0)
            {
                this.bArrowPressed = true;

                ChangeItems(index, index - 1);
                lbPointsListbox.SelectedIndex--;
            }
        }

        private void btnDown_Click(object sender, System.EventArgs e)
        {
            int index = lbPointsListbox.SelectedIndex;
            // The last item cannot move down.
            if (index < lbPointsListbox.Items.Count-1)
            {
                this.bArrowPressed = true;

                ChangeItems(index, index + 1);
                lbPointsListbox.SelectedIndex++;
            }
        }

        /// <summary>
        /// Swaps two entries in place through the item indexer.
        /// </summary>
        private void ChangeItems(int index1,int index2)
        {
            Point tmp = (Point)lbPointsListbox.Items[index1];
            lbPointsListbox.Items[index1] = lbPointsListbox.Items[index2];
            lbPointsListbox.Items[index2] = tmp;
        }

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // A different count always means a change; with equal counts the points are compared
            // one by one on X and Y. Example: original [(1,2),(3,4)] and items [(3,4),(1,2)]
            // differ at index 0, so a new list is built.
            bool bchange = false;
            //check whether there were changed
            if (EditorValue.Count == lbPointsListbox.Items.Count)
            {
                for (int i = 0; i < EditorValue.Count; i++)
                {
                    if (EditorValue[i].X != ((Point)lbPointsListbox.Items[i]).X ||
                        EditorValue[i].Y != ((Point)lbPointsListbox.Items[i]).Y)
                    {
                        bchange = true;
                        break;
                    }
                }
            }else
            {
                bchange = true;
            }


            if (bchange)
            {
                this.EditorValue = new List<Point>();
                for (int i = 0; i < lbPointsListbox.Items.Count; i++)
                {
                    this.EditorValue.Add((Point)lbPointsListbox.Items[i]);
                }
            }

            // The drop-down closes whether or not anything changed.
            this._wfes.CloseDropDown();
        }


        private void pgPointPropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Writes the edited coordinate into the selected entry; Refresh redraws the list so
            // the new text shows.
            lbPointsListbox.Items[lbPointsListbox.SelectedIndex] = pw.Coordinate;
            lbPointsListbox.Refresh();
        }

        
        
    }

    //PointWrapper is an help class for the PointCollectionEditorForm
    //it can add the properties to the PropertyGrid
    public class PointWrapper
    {
        /// <summary>
        /// Point is a value type, so the grid's edits land in this field and reach the list only
        /// through the form's PropertyValueChanged handler.
        /// </summary>
        private Point innerPoint;

        public PointWrapper()
        {

        }

        [Category("Edge point")]
        public Point Coordinate
        {
            get { return innerPoint; }
            set { innerPoint = value; }
        }
    }
}
