using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Alnotor.CompactForms
{
    /// <summary>
    /// The client's stack of screens. Two kinds are shown: windows of their own (Alnotor.CompactForms.Form:
    /// the splash, login and main forms of the Windows CE client), and FormControls, which fill the owner
    /// window (OwnerForm) one over the other. Show puts a new one on top; when it closes, the one below gets
    /// UpdateOnRestore with it. Session carries values between the screens ("currentUser", "EndApp"...).
    /// Invoke runs work on the owner window's thread. Written from its callers.
    /// </summary>
    public static class FormStack
    {
        private static readonly List<object> stack = new List<object>();
        private static readonly Hashtable session = new Hashtable();
        private static System.Windows.Forms.Form ownerForm;
        private static System.Windows.Forms.Control suspendedForm;

        /// <summary>Values the screens hand each other; a missing key reads null.</summary>
        public static Hashtable Session
        {
            get { return session; }
        }

        /// <summary>The window the FormControls are shown in and work is marshalled to: the first window shown.</summary>
        public static System.Windows.Forms.Form OwnerForm
        {
            get { return ownerForm; }
            set { ownerForm = value; }
        }

        /// <summary>The FormControl on top of the stack, or null.</summary>
        public static FormControl Current
        {
            get
            {
                lock (stack)
                    return stack.Count > 0 ? stack[stack.Count - 1] as FormControl : null;
            }
        }

        /// <summary>"CE" on Windows CE; the platform name elsewhere.</summary>
        public static string OSVersion
        {
            get { return System.Environment.OSVersion.Platform == PlatformID.WinCE ? "CE" : System.Environment.OSVersion.Platform.ToString(); }
        }

        /// <summary>Full-screen kiosk mode on Windows CE.</summary>
        public static bool Kiosk { get; set; }

        /// <summary>True while a modal wait locks the user's input out.</summary>
        public static bool UserInputLocked { get; set; }

        public static Size OwnerFormClientSizeSafe
        {
            get
            {
                System.Windows.Forms.Form owner = ownerForm;
                if (owner == null || owner.IsDisposed)
                    return Screen.PrimaryScreen.WorkingArea.Size;
                return owner.ClientSize;
            }
        }

        public static int CurrentClientHeight
        {
            get
            {
                FormControl current = Current;
                return current != null ? current.ClientSize.Height : OwnerFormClientSizeSafe.Height;
            }
        }

        /// <summary>Creates a screen of the given type, puts it on top and shows it; returns it.</summary>
        private static System.Windows.Forms.Control formStackHeader;

        /// <summary>The strip shown above the stacked screens of the owner window (the open documents' tabs).</summary>
        public static System.Windows.Forms.Control FormStackHeader
        {
            get { return formStackHeader; }
            set
            {
                if (formStackHeader != null && formStackHeader.Parent != null)
                    formStackHeader.Parent.Controls.Remove(formStackHeader);
                formStackHeader = value;
                if (value != null && ownerForm != null)
                {
                    value.Dock = DockStyle.Top;
                    ownerForm.Controls.Add(value);
                }
            }
        }

        public static object Show(Type formType)
        {
            object screen = Activator.CreateInstance(formType);
            Push(screen);
            return screen;
        }

        /// <summary>
        /// Shows a screen made by the caller; one already on the stack comes back to the top.
        /// </summary>
        public static void Show(FormControl screen)
        {
            lock (stack)
            {
                if (stack.Remove(screen))
                {
                    stack.Add(screen);
                    screen.BringToFront();
                    screen.UpdateOnShow();
                    return;
                }
            }
            Push(screen);
        }

        private static void Push(object screen)
        {
            object previous;
            lock (stack)
            {
                previous = stack.Count > 0 ? stack[stack.Count - 1] : null;
                stack.Add(screen);
            }
            System.Windows.Forms.Form window = screen as System.Windows.Forms.Form;
            if (window != null)
            {
                if (ownerForm == null || ownerForm.IsDisposed)
                {
                    ownerForm = window;
                    // The keys the owner window takes (a keyboard-wedge scan, the operation's keys; its own controls hand theirs to
                    // it) are the screen's on top of it.
                    window.KeyDown += delegate(object sender, KeyEventArgs e) { FormControl top = Current; if (top != null && top.Parent == sender) top.int_Form_KeyDown(e); };
                    window.KeyPress += delegate(object sender, KeyPressEventArgs e) { FormControl top = Current; if (top != null && top.Parent == sender) top.int_Form_KeyPress(e); };
                }
                window.FormClosed += delegate { Pop(window); };
                IFormStackable stackable = window as IFormStackable;
                if (stackable != null)
                    stackable.InitUI();
                window.Show();
                if (stackable != null)
                    stackable.UpdateOnShow();
                return;
            }
            FormControl control = (FormControl)screen;
            FormControl previousControl = previous as FormControl;
            control.FormStackDiagnoseAddingToStack();
            control.Closing += delegate { Pop(control); };
            control.KeyDown += delegate(object sender, KeyEventArgs e) { control.int_Form_KeyDown(e); };
            control.KeyPress += delegate(object sender, KeyPressEventArgs e) { control.int_Form_KeyPress(e); };
            control.Dock = DockStyle.Fill;
            control.InitUI();
            control.BeforeShow();
            if (ownerForm != null)
            {
                ownerForm.Controls.Add(control);
                control.BringToFront();
                // The owner window comes over the windows shown since (the main menu), as the screen fills it.
                ownerForm.Activate();
            }
            if (previousControl != null)
                previousControl.UpdateOnHide(control);
            control.UpdateOnShow();
            control.Focus();
        }

        private static void Pop(object screen)
        {
            object below;
            lock (stack)
            {
                int index = stack.LastIndexOf(screen);
                if (index < 0)
                    return;
                stack.RemoveAt(index);
                below = stack.Count > 0 ? stack[stack.Count - 1] : null;
            }
            FormControl control = screen as FormControl;
            if (control != null && control.Parent != null)
            {
                control.Parent.Controls.Remove(control);
                control.Dispose();
            }
            System.Windows.Forms.Form window = screen as System.Windows.Forms.Form;
            Alnotor.CompactForms.Form belowForm = below as Alnotor.CompactForms.Form;
            if (window != null && belowForm != null)
                belowForm.UpdateOnRestore(window);
            else if (control != null && below is IFormStackable)
            {
                // A window below the closed screen (the main menu) comes back over the owner window.
                if (below is System.Windows.Forms.Form && below != ownerForm)
                    ((System.Windows.Forms.Form)below).Activate();
                ((IFormStackable)below).UpdateOnRestore(control);
            }
        }

        /// <summary>Remembers the window an opening document is shown over, to bring it back afterwards.</summary>
        public static void SetSuspendedForm(System.Windows.Forms.Control form)
        {
            suspendedForm = form;
        }

        public static void ResumeSuspendedForm()
        {
            if (suspendedForm != null && !suspendedForm.IsDisposed)
                suspendedForm.Show();
            suspendedForm = null;
        }

        public static void ResetSuspendedForm()
        {
            suspendedForm = null;
        }

        /// <summary>A window shown as a dialog over the stack: it becomes the owner while no other is.</summary>
        public static void RegisterDialogForm(System.Windows.Forms.Form form)
        {
            if (ownerForm == null || ownerForm.IsDisposed)
                ownerForm = form;
        }

        private static System.Windows.Forms.Control InvokeTarget
        {
            get
            {
                System.Windows.Forms.Form owner = ownerForm;
                return owner != null && !owner.IsDisposed && owner.IsHandleCreated ? owner : null;
            }
        }

        /// <summary>Runs the delegate on the owner window's thread and waits for it (at once when there is no window).</summary>
        public static object Invoke(Delegate method)
        {
            System.Windows.Forms.Control target = InvokeTarget;
            if (target != null && target.InvokeRequired)
                return target.Invoke(method);
            return method.DynamicInvoke();
        }

        public static void Invoke(ThreadStart method)
        {
            Invoke((Delegate)method);
        }

        public static void InvokeIfNeeded(System.Action method)
        {
            Invoke((Delegate)method);
        }

        /// <summary>Queues the delegate on the owner window's thread without waiting.</summary>
        public static void BeginInvoke(Delegate method)
        {
            BeginInvoke(method, null);
        }

        /// <summary>Queues the delegate with its arguments on the owner window's thread without waiting.</summary>
        public static void BeginInvoke(Delegate method, object[] args)
        {
            System.Windows.Forms.Control target = InvokeTarget;
            if (target != null)
                target.BeginInvoke(method, args);
            else
                ThreadPool.QueueUserWorkItem(delegate { method.DynamicInvoke(args); });
        }

        /// <summary>Runs the delegate on the owner window's thread: waits for it, or (wait false, as the Android
        /// drivers call it) only queues it.</summary>
        public static void InvokeIfNeeded(ThreadStart method, bool wait)
        {
            if (wait)
                Invoke(method);
            else
                BeginInvoke(method);
        }

        /// <summary>The Android forms' form of Invoke (SystemUIHelper's): the same as InvokeIfNeeded(method, wait).</summary>
        public static void Invoke(ThreadStart method, bool wait)
        {
            InvokeIfNeeded(method, wait);
        }
    }

    /// <summary>The Android activity's members, which the code calls on FormStack.OwnerForm (the activity there, the main
    /// window here): its application control, where as the activity's base the WinForms client does nothing of its own,
    /// and its application id (the statistics senders read it), where the WinForms client's windows all belong to the
    /// one application it runs, MainApp.CurrentApp.</summary>
    public static class OwnerFormExtensions
    {
        public static void FinishApplication(this System.Windows.Forms.Form form, int errorCode = 0)
        {
        }

        extension(System.Windows.Forms.Form form)
        {
            public string CurrentAppId => Alnotor.Warehouse.Compact.MainApp.CurrentApp?.Id;
        }
    }
}
