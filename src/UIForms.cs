/*
 * Shows three modal WinForms dialogs built entirely in code: one picks a single parameter name,
 * and two take a new value plus a multi-selection of instance or type names. The list contents
 * come from the keys of the dictionary passed in. Each dialog sets the shared Globals.isCancelled
 * flag to true before it opens. Only the Start_Click handler, wired to the dialog's single button,
 * sets that flag back to false. So after the blocking ShowDialog returns, the method's bool result
 * tells whether the user confirmed with the button or with Enter, rather than closing the window
 * some other way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace UI
{
    //GUI CODE
    internal class UIForms
    {
        #region Parameter Change

        /// <summary>
        /// Returns true only if the user pressed Continue or Enter, and false if the window was
        /// closed any other way; selectedParameter is filled in either case.
        /// </summary>
        public static bool ParameterSelection(Dictionary<string, ArrayList> parameterDict, out string selectedParameter)
        {
            // Defaults to cancelled so that closing with the title-bar X, Alt+F4 or Esc leaves the
            // flag true; only Start_Click clears it.
            Globals.isCancelled = true;
            Form parameterForm = new Form();

            #region Form setup

            Label parameterLabel = new Label();


            ComboBox parameterCombo = new ComboBox();

            Button continueButton = new Button();

            parameterLabel.AutoSize = true;
            parameterLabel.Location = new Point(32, 25);
            parameterLabel.Name = "paramSelectLabel";
            parameterLabel.Size = new Size(233, 13);
            parameterLabel.TabIndex = 0;
            //Form 1 label
            parameterLabel.Text = "Choose the parameter you want to be Changed:";


            //combobox for Selection1st
            parameterCombo.FormattingEnabled = true;
            parameterCombo.Location = new Point(35, 57);
            parameterCombo.Name = "paramSelectCombo";
            parameterCombo.Size = new Size(533, 21);
            parameterCombo.TabIndex = 1;

            // Only the keys are shown; the ArrayList values are not read here. Sorted is set after
            // the items are added, which still sorts them, so the keys appear alphabetically
            // whatever the dictionary's order.
            foreach (string param in parameterDict.Keys)
            {
                parameterCombo.Items.Add(param);
            }

            //Sorting the parameters in Alphabetical order
            parameterCombo.Sorted = true;


            continueButton.Location = new Point(407, 99);
            continueButton.Name = "paramSelectButton";
            continueButton.Size = new Size(161, 41);
            continueButton.TabIndex = 2;
            continueButton.Text = "Continue";
            continueButton.UseVisualStyleBackColor = true;
            // Clicking the button does not itself close the form; Start_Click sets DialogResult,
            // clears the cancel flag and closes it.
            continueButton.Click += (sender, e) => { Start_Click(sender, e); };
            // Pressing Enter anywhere in the dialog acts like a click on Continue and goes through
            // the same Start_Click path.
            parameterForm.AcceptButton = continueButton;


            parameterForm.AutoScaleDimensions = new SizeF(6F, 13F);
            parameterForm.AutoScaleMode = AutoScaleMode.Font;
            parameterForm.ClientSize = new Size(602, 167);
            // The button must stay a direct child of the form, because Start_Click finds the form
            // through the button's Parent.
            parameterForm.Controls.Add(continueButton);
            parameterForm.Controls.Add(parameterCombo);
            parameterForm.Controls.Add(parameterLabel);
            parameterForm.Icon = BraviTix.Properties.Resources.logo;
            parameterForm.Name = "Form1stSelection";
            parameterForm.Text = "Parameter Change";

            #endregion

            #region Button Mouse Enter & Mouse Leave

            continueButton.MouseEnter += (sender, e) => OnMouseEnterButton(sender, e, continueButton);
            continueButton.MouseLeave += (sender, e) => OnMouseExitButton(sender, e, continueButton);

            #endregion


            parameterForm.ResumeLayout(false);
            parameterForm.PerformLayout();
            // Blocks until the form closes; the control values below are read after closing but
            // before Dispose, while the controls still exist.
            parameterForm.ShowDialog();

            // Text is read instead of SelectedItem. With the default drop-down style the user can
            // type a string that is not among the keys, and it comes back unchanged; if nothing
            // was chosen, the string is empty.
            selectedParameter = parameterCombo.Text;
            parameterForm.Dispose();

            // Inverts the flag, so a confirmed dialog returns true.
            return !Globals.isCancelled;
        }

        /// <summary>
        /// Same flow as ParameterSelection, but it collects free text from the text box and zero or
        /// more names from a multi-select list, which are returned in selectedTypes.
        /// </summary>
        public static bool InstanceSelection(Dictionary<string, ArrayList> instanceDict, out ArrayList selectedTypes,
            out string InputValue)
        {
            // Reset on every call, because the flag is shared with the other dialogs and may still
            // be false from an earlier confirmed one.
            Globals.isCancelled = true;
            Form addValueForm = new Form();

            #region Form setup

            #region Form 2 Components

            //form2 components
            Button finishButton = new Button();
            Label newValueLabel = new Label();
            Label namesLabel = new Label();

            TextBox newValueBox = new TextBox();

            // 
            // instTextValueLabel
            // 
            newValueLabel.AutoSize = true;
            newValueLabel.Location = new Point(33, 26);
            newValueLabel.Name = "instTextValueLabel";
            newValueLabel.Size = new Size(208, 13);
            newValueLabel.TabIndex = 3;
            newValueLabel.Text = "Enter the new value for the parameter:";
            // 
            // instTextValueBox
            // 
            newValueBox.Location = new Point(36, 59);
            newValueBox.Name = "instTextValueBox";
            newValueBox.Size = new Size(533, 20);
            newValueBox.TabIndex = 6;
            // 
            // instTextParamsLabel
            // 
            namesLabel.AutoSize = true;
            namesLabel.Location = new Point(33, 109);
            namesLabel.Name = "instTextParamsLabel";
            namesLabel.Size = new Size(246, 13);
            namesLabel.TabIndex = 7;
            namesLabel.Text = "Select the family instances you want updated:";
            ListBox namesListBox = new ListBox();
            namesListBox.FormattingEnabled = true;
            namesListBox.Location = new Point(36, 153);
            namesListBox.Name = "instTextParamsCombo";
            namesListBox.Size = new Size(533, 316);
            namesListBox.TabIndex = 8;

            // MultiExtended allows Shift and Ctrl ranges, so any number of names can be chosen,
            // including none.
            namesListBox.SelectionMode = SelectionMode.MultiExtended;
            // Fills the list from the dictionary keys only; they are sorted alphabetically by the
            // Sorted setting that follows.
            foreach (string instance in instanceDict.Keys)
            {
                namesListBox.Items.Add(instance);
            }

            //Sorting the parameters in Alphabetical order
            namesListBox.Sorted = true;

            // 
            // instTextButton
            // 
            finishButton.Location = new Point(408, 504);
            finishButton.Name = "instTextButton";
            finishButton.Size = new Size(161, 41);
            finishButton.TabIndex = 5;
            finishButton.Text = "Finish";
            finishButton.UseVisualStyleBackColor = true;
            finishButton.Click += (sender, e) => { Start_Click(sender, e); };
            // Enter confirms the dialog; the text box is single-line, so Enter there also triggers
            // Finish.
            addValueForm.AcceptButton = finishButton;

            #endregion

            #region Setup Form 2

            addValueForm.AutoScaleDimensions = new SizeF(6F, 13F);
            addValueForm.AutoScaleMode = AutoScaleMode.Font;
            addValueForm.ClientSize = new Size(602, 581);
            // All controls are added straight to the form, which Start_Click relies on when it
            // casts the button's Parent to Form.
            addValueForm.Controls.Add(namesListBox);
            addValueForm.Controls.Add(namesLabel);
            addValueForm.Controls.Add(newValueBox);
            addValueForm.Controls.Add(finishButton);
            addValueForm.Controls.Add(newValueLabel);
            addValueForm.Icon = BraviTix.Properties.Resources.logo;
            addValueForm.Name = "Form2ndInstanceString";
            addValueForm.Text = "Parameter Change";

            #endregion

            #endregion

            #region Button Mouse Enter & Mouse Leave

            finishButton.MouseEnter += (sender, e) => OnMouseEnterButton(sender, e, finishButton);
            finishButton.MouseLeave += (sender, e) => OnMouseExitButton(sender, e, finishButton);

            #endregion


            addValueForm.ResumeLayout(false);
            addValueForm.PerformLayout();
            // Modal and blocking; outputs are gathered only after it returns.
            addValueForm.ShowDialog();

            //Form 2 output

            selectedTypes = new ArrayList();
            // SelectedItems are cast to string, which holds because only string keys were added.
            // Example: selecting "A" and "C" yields an ArrayList of two strings in list (sorted)
            // order; with no selection it is empty, not null.
            selectedTypes.AddRange(namesListBox.SelectedItems.Cast<string>().ToArray());
            InputValue = newValueBox.Text;
            addValueForm.Dispose();

            // The outputs are filled even when this returns false, so callers must check the
            // result before using them.
            return !Globals.isCancelled;
        }

        /// <summary>
        /// Identical to InstanceSelection apart from the label text asking for family types, with
        /// the same cancel flag, outputs and return rule.
        /// </summary>
        public static bool typeSelection(Dictionary<string, ArrayList> typeDict, out ArrayList selectedTypes,
            out string InputValue)
        {
            // Same cancel-by-default reset as the other two dialogs.
            Globals.isCancelled = true;
            Form addValueForm = new Form();

            #region Form setup

            #region Form 2 Components

            //form2 components
            Button finishButton = new Button();
            Label newValueLabel = new Label();
            Label namesLabel = new Label();

            TextBox newValueBox = new TextBox();

            // 
            // instTextValueLabel
            // 
            newValueLabel.AutoSize = true;
            newValueLabel.Location = new Point(33, 26);
            newValueLabel.Name = "instTextValueLabel";
            newValueLabel.Size = new Size(208, 13);
            newValueLabel.TabIndex = 3;
            newValueLabel.Text = "Enter the new value for the parameter:";
            // 
            // instTextValueBox
            // 
            newValueBox.Location = new Point(36, 59);
            newValueBox.Name = "instTextValueBox";
            newValueBox.Size = new Size(533, 20);
            newValueBox.TabIndex = 6;
            // 
            // instTextParamsLabel
            // 
            namesLabel.AutoSize = true;
            namesLabel.Location = new Point(33, 109);
            namesLabel.Name = "instTextParamsLabel";
            namesLabel.Size = new Size(246, 13);
            namesLabel.TabIndex = 7;
            namesLabel.Text = "Select the family types you want updated:";
            ListBox namesListBox = new ListBox();
            namesListBox.FormattingEnabled = true;
            namesListBox.Location = new Point(36, 153);
            namesListBox.Name = "instTextParamsCombo";
            namesListBox.Size = new Size(533, 316);
            namesListBox.TabIndex = 8;

            namesListBox.SelectionMode = SelectionMode.MultiExtended;
            // Keys of typeDict populate the list; the values are not used.
            foreach (string instance in typeDict.Keys)
            {
                namesListBox.Items.Add(instance);
            }

            //Sorting the parameters in Alphabetical order
            namesListBox.Sorted = true;

            // 
            // instTextButton
            // 
            finishButton.Location = new Point(408, 504);
            finishButton.Name = "instTextButton";
            finishButton.Size = new Size(161, 41);
            finishButton.TabIndex = 5;
            finishButton.Text = "Finish";
            finishButton.UseVisualStyleBackColor = true;
            finishButton.Click += (sender, e) => { Start_Click(sender, e); };
            addValueForm.AcceptButton = finishButton;

            #endregion

            #region Setup Form 2

            addValueForm.AutoScaleDimensions = new SizeF(6F, 13F);
            addValueForm.AutoScaleMode = AutoScaleMode.Font;
            addValueForm.ClientSize = new Size(602, 581);
            addValueForm.Controls.Add(namesListBox);
            addValueForm.Controls.Add(namesLabel);
            addValueForm.Controls.Add(newValueBox);
            addValueForm.Controls.Add(finishButton);
            addValueForm.Controls.Add(newValueLabel);
            addValueForm.Icon = BraviTix.Properties.Resources.logo;
            addValueForm.Name = "Form2ndInstanceString";
            addValueForm.Text = "Parameter Change";

            #endregion

            #endregion

            #region Button Mouse Enter & Mouse Leave

            finishButton.MouseEnter += (sender, e) => OnMouseEnterButton(sender, e, finishButton);
            finishButton.MouseLeave += (sender, e) => OnMouseExitButton(sender, e, finishButton);

            #endregion

            addValueForm.ResumeLayout(false);
            addValueForm.PerformLayout();
            addValueForm.ShowDialog();

            //Form 2 output

            selectedTypes = new ArrayList();
            // Yields the chosen names as strings, empty if none were selected.
            selectedTypes.AddRange(namesListBox.SelectedItems.Cast<string>().ToArray());
            InputValue = newValueBox.Text;
            addValueForm.Dispose();

            return !Globals.isCancelled;
        }

        #endregion

        #region Form Buttons Animation

        //Buttons Enter and Exit Animation
        private static void Start_Click(object sender, EventArgs e)
        {
            // Requires the sender to be a control whose direct Parent is a Form; otherwise form is
            // null and the next line throws.
            var form = (sender as Control).Parent as Form;
            form.DialogResult = DialogResult.OK;
            // This is the only place the shared flag becomes false, which is what makes the
            // calling dialog method return true.
            Globals.isCancelled = false;
            // Closing ends ShowDialog in the caller, which then reads the controls.
            form.Close();
        }

        /// <summary>
        /// Hover styling shared by all three dialogs' buttons; the button is passed in through the
        /// lambda instead of being taken from sender.
        /// </summary>
        private static void OnMouseEnterButton(object sender, EventArgs e, Button button)
        {
            button.BackColor = Color.RoyalBlue;
            button.ForeColor = Color.White;
            button.FlatAppearance.BorderColor = Color.Green;
        }

        /// <summary>
        /// Resets the back and fore colours on leave; the border colour set on enter is not changed
        /// here.
        /// </summary>
        private static void OnMouseExitButton(object sender, EventArgs e, Button button)
        {
            button.BackColor = Color.SkyBlue;
            button.ForeColor = Color.Black;
        }

        #endregion

        /// <summary>
        /// Static state shared by all dialogs, so only one of these dialogs can track its result at
        /// a time.
        /// </summary>
        public static class Globals
        {
            /// <summary>
            /// True means the last dialog was closed without its button; each dialog method
            /// overwrites it on entry.
            /// </summary>
            public static bool isCancelled { get; set; }
        }
    }
}
