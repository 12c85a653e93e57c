/*
 * Tests each UIForms dialog by opening it modally while a Windows Forms timer, ticking inside that
 * dialog's message loop, looks up the form by name in Application.OpenForms. The timer then runs a
 * person action that reads and fills controls and presses a button or closes the form. After the
 * call returns, the tests check its result and out values. Any failure inside the action is
 * carried back to the test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The dialogs share the static UIForms.Globals.isCancelled, so they must open one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UI.Tests
{
    /// <summary>
    /// Drives the modal dialogs the way a person does: a timer, started before the call, finds the
    /// open form and its controls by the names the code gives them, fills them in and presses a button.
    /// </summary>
    public class UIFormsTests
    {
        /// <summary>
        /// These are the names the dialogs' forms carry. The second is shared by InstanceSelection
        /// and typeSelection.
        /// </summary>
        const string First = "Form1stSelection";
        const string Second = "Form2ndInstanceString";

        static readonly Dictionary<string, ArrayList> Names = new Dictionary<string, ArrayList>
        {
            { "Width", new ArrayList() }, { "Comments", new ArrayList() }, { "Height", new ArrayList() }
        };

        /// <summary>
        /// These are the keys of Names in sorted order, which both dialogs are expected to list.
        /// </summary>
        static readonly string[] Sorted = { "Comments", "Height", "Width" };

        static bool Open(string formName, Action<Form> person, Func<bool> dialog)
        {
            Exception failure = null;
            // Its ticks run on the UI thread through the modal loop, so they fire while dialog()
            // blocks.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms[formName];
                // Ticks that come before the form exists find nothing and wait for the next one.
                if (form == null) return;
                // The timer is stopped before acting, so no later tick runs the person a second
                // time.
                timer.Stop();
                // The exception is stored rather than thrown from the tick handler, so it surfaces
                // in the test after the dialog has returned.
                try { person(form); }
                catch (Exception ex) { failure = ex; }
                // Whatever the person left open is closed, so that a broken dialog fails rather than hangs.
                if (form.Visible) form.Close();
            };
            timer.Start();
            // This call blocks until the form closes, and every tick happens inside it.
            bool result = dialog();
            timer.Dispose();
            if (failure != null) throw new Exception("The person could not use the dialog", failure);
            return result;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // The lookup searches only the form's direct children by Name, and a control of
            // another type throws InvalidCastException on the cast.
            return (T)form.Controls[name];
        }

        static string[] Fill(Form form, string value, params string[] names)
        {
            Find<TextBox>(form, "instTextValueBox").Text = value;
            var list = Find<ListBox>(form, "instTextParamsCombo");
            // IndexOf gives -1 for a name that is not listed, and SetSelected then throws. The
            // method returns the items in the order the dialog shows them.
            foreach (string name in names) list.SetSelected(list.Items.IndexOf(name), true);
            return list.Items.Cast<string>().ToArray();
        }

        /// <summary>Calls the protected method through which a control handles the mouse or a key.</summary>
        static void Call(Control control, string method, object argument)
        {
            // Invoke dispatches virtually, so a form's own override of ProcessDialogKey runs even
            // though the method is looked up on Control.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new[] { argument });
        }

        /// <summary>Presses Enter while typing in the field, as a person does, not on the focused button.</summary>
        static void PressEnter(Control field)
        {
            field.Focus();
            Call(field.FindForm(), "ProcessDialogKey", Keys.Enter);
        }

        [Fact]
        public void ParameterSelection_ContinueReturnsTheChosenKeyFromTheSortedKeys()
        {
            string[] listed = null;
            string parameter = null;
            bool confirmed = Open(First, form =>
            {
                var combo = Find<ComboBox>(form, "paramSelectCombo");
                listed = combo.Items.Cast<string>().ToArray();
                // The selection counts only because "Height" is one of the listed items.
                combo.SelectedItem = "Height";
                Find<Button>(form, "paramSelectButton").PerformClick();
            }, () => UIForms.ParameterSelection(Names, out parameter));

            Assert.True(confirmed);
            Assert.Equal("Height", parameter);
            Assert.Equal(Sorted, listed);
        }

        delegate bool SecondDialog(Dictionary<string, ArrayList> dict, out ArrayList selectedTypes, out string InputValue);

        [Theory]
        [InlineData(nameof(UIForms.InstanceSelection))]
        [InlineData(nameof(UIForms.typeSelection))]
        public void FinishReturnsTheTypedValueAndTheSelectedNames(string dialogName)
        {
            // Both dialogs take a dictionary and hand back two out values, so either static method
            // binds by the name given in the theory data.
            var dialog = (SecondDialog)Delegate.CreateDelegate(typeof(SecondDialog), typeof(UIForms), dialogName);
            string[] listed = null;
            ArrayList selected = null;
            string value = null;
            bool confirmed = Open(Second, form =>
            {
                listed = Fill(form, "3000", "Width", "Comments");
                Find<Button>(form, "instTextButton").PerformClick();
            }, () => dialog(Names, out selected, out value));

            Assert.True(confirmed);
            Assert.Equal("3000", value);
            // Width was chosen before Comments, yet the result follows the list's sorted order,
            // not the order of clicking.
            Assert.Equal(new[] { "Comments", "Width" }, selected.Cast<string>());
            Assert.Equal(Sorted, listed);
        }

        [Fact]
        public void Button_ChangesColourOnMouseEnterAndLeave()
        {
            Color[] entered = null, left = null;
            Open(First, form =>
            {
                var button = Find<Button>(form, "paramSelectButton");
                // These calls raise the button's mouse handlers without moving the real pointer.
                Call(button, "OnMouseEnter", EventArgs.Empty);
                entered = new[] { button.BackColor, button.ForeColor };
                Call(button, "OnMouseLeave", EventArgs.Empty);
                left = new[] { button.BackColor, button.ForeColor };
                // The click ends the dialog, so Open returns before its result is used.
                button.PerformClick();
            }, () => UIForms.ParameterSelection(Names, out _));

            Assert.Equal(new[] { Color.RoyalBlue, Color.White }, entered);
            Assert.Equal(new[] { Color.SkyBlue, Color.Black }, left);
        }

        [Fact]
        public void Enter_ConfirmsEachDialog()
        {
            // Both second-dialog calls share this action, which presses Enter in the value box
            // with nothing filled in.
            Action<Form> inValueBox = form => PressEnter(Find<TextBox>(form, "instTextValueBox"));
            Assert.True(Open(First, form => PressEnter(Find<ComboBox>(form, "paramSelectCombo")),
                () => UIForms.ParameterSelection(Names, out _)));
            Assert.True(Open(Second, inValueBox, () => UIForms.InstanceSelection(Names, out _, out _)));
            Assert.True(Open(Second, inValueBox, () => UIForms.typeSelection(Names, out _, out _)));
        }

        [Fact]
        public void ClosingWithoutTheButton_ReturnsFalseRightAfterAConfirm_AndStillHandsBackTheInput()
        {
            Action<Form> confirm = form => Find<Button>(form, "paramSelectButton").PerformClick();
            string parameter = null, value = null;
            ArrayList selected = null;

            // Each close below follows a confirm, so the false result is checked right after a
            // true one left the shared static state set.
            Assert.True(Open(First, confirm, () => UIForms.ParameterSelection(Names, out _)));
            Assert.False(Open(First, form =>
            {
                // Text that matches no listed key is still handed back after a plain close.
                Find<ComboBox>(form, "paramSelectCombo").Text = "Typed";
                form.Close();
            }, () => UIForms.ParameterSelection(Names, out parameter)));
            Assert.Equal("Typed", parameter);

            Assert.True(Open(First, confirm, () => UIForms.ParameterSelection(Names, out _)));
            // Closing without the button still returns the filled value and selection alongside
            // false.
            Assert.False(Open(Second, form =>
            {
                Fill(form, "3000", "Width");
                form.Close();
            }, () => UIForms.InstanceSelection(Names, out selected, out value)));
            Assert.Equal("3000", value);
            Assert.Equal(new[] { "Width" }, selected.Cast<string>());

            Assert.True(Open(First, confirm, () => UIForms.ParameterSelection(Names, out _)));
            // Closing with nothing filled in checks only that the result is false.
            Assert.False(Open(Second, form => form.Close(), () => UIForms.typeSelection(Names, out _, out _)));
        }
    }
}
