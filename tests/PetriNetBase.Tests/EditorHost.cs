using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PetriNetBase.Tests
{
    /// <summary>
    /// The part of a PropertyGrid that a UITypeEditor talks to: the context naming the edited
    /// object and the editor service. A drop-down is shown in a form of its own and handed to
    /// the test, which drives it; modal dialogs are driven through WhenShown.
    /// </summary>
    internal class EditorHost : ITypeDescriptorContext, IWindowsFormsEditorService
    {
        private readonly Action<Control> driveDropDown;
        private static Exception failure;

        public EditorHost(object instance, Action<Control> driveDropDown = null)
        {
            Instance = instance;
            this.driveDropDown = driveDropDown;
        }

        /// <summary>
        /// Opens the editor that the property's [Editor] attribute names, as a PropertyGrid does,
        /// and stores what it returns in the property.
        /// </summary>
        public object Edit(string property)
        {
            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(Instance)[property];
            UITypeEditor editor = (UITypeEditor)descriptor.GetEditor(typeof(UITypeEditor));
            object value = editor.EditValue(this, this, descriptor.GetValue(Instance));
            if (value != null && !descriptor.IsReadOnly)
                descriptor.SetValue(Instance, value);
            ThrowIfFailed();
            return value;
        }

        public bool DropDownClosed { get; private set; }

        public void DropDownControl(Control control)
        {
            using (Form holder = new Form())
            {
                holder.Controls.Add(control);
                control.Visible = true;
                holder.Show();
                driveDropDown(control);
            }
        }

        public void CloseDropDown()
        {
            DropDownClosed = true;
        }

        public DialogResult ShowDialog(Form dialog)
        {
            return dialog.ShowDialog();
        }

        /// <summary>
        /// Runs the action on the next form of type T that shows, inside the message loop of its
        /// ShowDialog. A failure closes the form and is thrown again by ThrowIfFailed.
        /// </summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer() { Interval = 20 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                    return;
                timer.Dispose();
                try
                {
                    action(form);
                }
                catch (Exception e)
                {
                    failure = failure ?? e;
                    form.Close();
                }
            };
            timer.Start();
        }

        public static void ThrowIfFailed()
        {
            Exception e = failure;
            failure = null;
            if (e != null)
                throw new Exception("A dialog's driver failed.", e);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, string button)
        {
            Find<Button>(parent, button).PerformClick();
        }

        public object Instance { get; private set; }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
        }

        public IContainer Container { get { return null; } }
        public PropertyDescriptor PropertyDescriptor { get { return null; } }
        public bool OnComponentChanging() { return true; }
        public void OnComponentChanged() { }
    }
}
