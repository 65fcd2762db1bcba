// Part of the UI process block's replacement: the window that shows the wizard's steps.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ApplicationBlocks.UIProcess
{
    /// <summary>
    /// Shows one step at a time in the order given and calls WizardActivated on each step it
    /// shows. Back, Next, Finish and Cancel move or end only when the step's DoBack, DoNext,
    /// DoFinish or DoCancel returns true.
    /// </summary>
    public class Wizard : Form
    {
        private WindowsFormView[] _steps;
        private int _current = -1;
        private Panel _page = new Panel();
        public readonly Button BackButton = new Button();
        public readonly Button NextButton = new Button();
        public readonly Button FinishButton = new Button();
        public readonly Button CancelWizardButton = new Button();

        public Wizard(ControllerBase controller, WindowsFormView[] steps)
        {
            _steps = steps;
            Text = "Model Builder";
            ClientSize = new Size(800, 600);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 36;
            AddButton(buttons, CancelWizardButton, "Cancel", new EventHandler(OnCancel));
            AddButton(buttons, FinishButton, "Finish", new EventHandler(OnFinish));
            AddButton(buttons, NextButton, "Next >", new EventHandler(OnNext));
            AddButton(buttons, BackButton, "< Back", new EventHandler(OnBack));
            _page.Dock = DockStyle.Fill;
            Controls.Add(_page);
            Controls.Add(buttons);

            foreach (WindowsFormView step in steps)
            {
                step.Controller = controller;
                step.TopLevel = false;
                step.FormBorderStyle = FormBorderStyle.None;
                step.WindowState = FormWindowState.Normal;
                step.Dock = DockStyle.Fill;
                _page.Controls.Add(step);
            }
            controller.Navigator.Navigated += delegate(string value)
            {
                if (value == "next")
                {
                    OnNext(this, EventArgs.Empty);
                }
            };
            ShowStep(0);
        }

        public WindowsFormView CurrentStep
        {
            get { return _steps[_current]; }
        }

        private IWizardViewTransition Transition
        {
            get { return (IWizardViewTransition)CurrentStep; }
        }

        private void AddButton(FlowLayoutPanel panel, Button button, string text, EventHandler click)
        {
            button.Text = text;
            button.Click += click;
            panel.Controls.Add(button);
        }

        private void ShowStep(int index)
        {
            if (_current >= 0)
            {
                CurrentStep.Hide();
            }
            _current = index;
            CurrentStep.Show();
            CurrentStep.BringToFront();
            Transition.WizardActivated();
            BackButton.Enabled = _current > 0;
            NextButton.Enabled = _current < _steps.Length - 1;
            FinishButton.Enabled = Transition.SupportsFinish;
            CancelWizardButton.Enabled = Transition.SupportsCancel;
        }

        private void OnBack(object sender, EventArgs e)
        {
            if (_current > 0 && Transition.DoBack())
            {
                ShowStep(_current - 1);
            }
        }

        private void OnNext(object sender, EventArgs e)
        {
            if (_current < _steps.Length - 1 && Transition.DoNext())
            {
                ShowStep(_current + 1);
            }
        }

        private void OnFinish(object sender, EventArgs e)
        {
            if (Transition.SupportsFinish && Transition.DoFinish())
            {
                Close();
            }
        }

        private void OnCancel(object sender, EventArgs e)
        {
            if (Transition.SupportsCancel && Transition.DoCancel())
            {
                Close();
            }
        }
    }
}
