/*
 * Opens the wizard through Program.CreateWizard and moves it with the Next button to the step
 * under test. Each step is then worked as a user would: selecting tree nodes, clicking private
 * menu items found by reflection, and editing rows of the PropertyBag on the step's grid. Checks
 * read the Equipment model held by the controller. Message boxes are closed by a timer that ticks
 * on the UI thread during the action. Context menus are closed by a thread-pool timer that
 * deactivates the menu tracker. Most tests start from Support.ModelFile(null), and one starts from
 * a file that does not exist.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Talratix.SecsToTool.Application;
using Talratix.SecsToTool.Common;
using Talratix.SecsToTool.ComponentModel;
using Talratix.SecsToTool.Editor;
using Talratix.SecsToTool.Editor.Controller;
using Xunit;

namespace Talratix.SecsToTool.Tests
{
    /// <summary>
    /// The model builder's wizard, driven through its buttons, the steps' menu
    /// items and the rows of the PropertyBag each step gives its grid.
    /// </summary>
    public class EditorTests
    {
        /// <summary>
        /// Reads a private instance field by name. If a step's control or menu item is renamed,
        /// GetField returns null and the test throws here instead of failing an assertion.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Click(object step, string menuItem)
        {
            // PerformClick raises the item's Click event, as choosing it in the menu would.
            Field<MenuItem>(step, menuItem).PerformClick();
        }

        /// <summary>
        /// Presses and releases the right mouse button on the node, as a user does to open the
        /// step's menu, and closes that menu (through Mono's menu tracker) once it shows. A menu
        /// shown on the press takes the release, as it does under the mouse.
        /// </summary>
        private static void RightClick(TreeView tree, TreeNode node)
        {
            // Set on the UI thread when the close callback finds an active menu tracker.
            bool menuShown = false;
            // Runs on a thread-pool thread, so it posts the work to the UI thread. There it walks
            // from the tree up through its parents and deactivates any menu tracker it finds. If
            // the menu opened on the press, the posted work runs inside the menu's own message
            // loop.
            System.Threading.TimerCallback close = delegate
            {
                tree.BeginInvoke((MethodInvoker)delegate
                {
                    for (Control control = tree; control != null; control = control.Parent)
                    {
                        object tracker = typeof(Control).GetProperty("ActiveTracker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control, null);
                        if (tracker != null)
                        {
                            menuShown = true;
                            tracker.GetType().GetMethod("Deactivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tracker, null);
                        }
                    }
                });
            };
            // Fires once, 200 ms after it is made. Leaving the using block disposes it.
            using (new System.Threading.Timer(close, null, 200, System.Threading.Timeout.Infinite))
            {
                // The point is two pixels inside the node's top-left corner, so the tree's hit
                // test finds that node.
                MouseEventArgs press = new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { press });
                // If the press already showed the menu, closing it used up the release, so no
                // OnMouseUp is sent. Otherwise the release is the event that opens the menu.
                if (!menuShown)
                {
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { press });
                }
            }
        }

        private static void Edit(object step, string row, string text)
        {
            // Finds the row by its display name, such as "(Name)" or "Logical Name". The text is
            // converted with the converter for the row's type, so "U4" becomes the enum value and
            // "12" a number. SetValue then raises the bag's SetValue event, the same path an edit
            // made in the grid takes.
            PropertyBag bag = (PropertyBag)Field<PropertyGrid>(step, "propertyGrid").SelectedObject;
            PropertyDescriptor descriptor = bag.GetProperties()[row];
            descriptor.SetValue(bag, descriptor.Converter.ConvertFromString(text));
        }

        /// <summary>
        /// Runs the action and closes each message box it shows; returns how many there were.
        /// </summary>
        private static int MessageBoxes(Action action)
        {
            // A Windows Forms timer ticks on the UI thread, so it runs only while the action pumps
            // messages, as a modal message box does. Every 50 ms it closes each open form with the
            // builder's message-box title and counts it. An action that shows no box returns 0.
            int closed = 0;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                FormCollection open = System.Windows.Forms.Application.OpenForms;
                // Copied to an array first because closing a form removes it from OpenForms during
                // the loop.
                Form[] forms = new Form[open.Count];
                ((System.Collections.ICollection)open).CopyTo(forms, 0);
                foreach (Form form in forms)
                {
                    if (form.Text == "Talratix SecsHost Model Builder")
                    {
                        form.Close();
                        closed++;
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return closed;
        }

        /// <summary>
        /// Steps are numbered from 3, as the wizard counts them. For step 5 the loop runs for i = 3
        /// and 4, giving two Next clicks from RemoteCommand. If a step refuses Next, the wizard
        /// stays put, and the caller's assertion on the step type shows it.
        /// </summary>
        private static Wizard Open(string path, int step)
        {
            Wizard wizard = Program.CreateWizard(path);
            wizard.Show();
            for (int i = 3; i < step; i++)
            {
                wizard.NextButton.PerformClick();
            }
            return wizard;
        }

        private static Equipment Model(Wizard wizard)
        {
            // Every step was given the same controller, so the current step's controller gives the
            // model being edited.
            return ((GenericController)wizard.CurrentStep.Controller).EquipmentModel;
        }

        [Fact]
        public void TheWizardOpensAtStepThreeAndFinishSavesTheModelForTheHost()
        {
            string path = Support.ModelFile(null);
            Wizard wizard = Open(path, 3);
            Assert.IsType<Talratix.SecsToTool.Editor.RemoteCommand>(wizard.CurrentStep);

            wizard.NextButton.PerformClick();
            wizard.NextButton.PerformClick();
            wizard.NextButton.PerformClick();
            wizard.NextButton.PerformClick();
            // Four Next clicks take the wizard from step 3 (RemoteCommand) to step 7 (Alarm).
            Assert.IsType<Talratix.SecsToTool.Editor.Alarm>(wizard.CurrentStep);
            // The alarm step's tree, like those of the report and event steps, is the field
            // treeReport.
            Field<TreeView>(wizard.CurrentStep, "treeReport").SelectedNode = Field<TreeView>(wizard.CurrentStep, "treeReport").Nodes[0];
            Click(wizard.CurrentStep, "mnuAddAlarm");

            // Finish shows exactly one message box. The helper closes it so that PerformClick can
            // return.
            Assert.Equal(1, MessageBoxes(delegate { wizard.FinishButton.PerformClick(); }));

            Assert.False(wizard.Visible);
            // The saved file is read back twice: by the serializer, and by the host's Initialize.
            // The added alarm sits at index 1 under its default name.
            Equipment saved = new SECsSerializer().Deserialize(File.ReadAllText(path));
            Assert.Equal("NEW_ALARM_8", saved.Alarms[1].logicalName);
            SECsFactory host = SECsFactory.CreateInstance();
            host.Initialize(path);
            Assert.Equal("EQ1", host.EquipmentId);
        }

        [Fact]
        public void BackNextAndCancelMoveAsTheStepsAllowAndANewModelStartsEmpty()
        {
            // A fresh temporary name means no file exists, so CreateWizard starts from a new
            // Equipment.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            Wizard wizard = Open(path, 4);
            Assert.IsType<Variable>(wizard.CurrentStep);
            Assert.Equal(0, Model(wizard).StatusVariables.Count);
            wizard.BackButton.PerformClick();
            Assert.IsType<Talratix.SecsToTool.Editor.RemoteCommand>(wizard.CurrentStep);
            // Back is disabled on the first step.
            Assert.False(wizard.BackButton.Enabled);

            wizard.CancelWizardButton.PerformClick();

            Assert.False(wizard.Visible);
            // Cancel closes the wizard without writing the model file.
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void StepThreeAddsEditsAndDeletesCommandsAndParameters()
        {
            Wizard wizard = Open(Support.ModelFile(null), 3);
            object step = wizard.CurrentStep;
            TreeView tree = Field<TreeView>(step, "treeCommand");
            // Fetched before the edits and read again after them, so the assertions expect the
            // step to change the controller's model in place.
            Talratix.SecsToTool.ComponentModel.RemoteCommand commands = Model(wizard).RemoteCommand;

            // Under the root, the first node holds the S2F21 commands and the second the S2F41
            // commands. Commands hang under those, and parameters under the commands.
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Click(step, "mnuAddCommand");
            Edit(step, "(Name)", "STOP");
            Edit(step, "Logical Name", "Stop");
            Assert.Equal("STOP", commands.S2F21[1].name);
            Assert.Equal("Stop", commands.S2F21[1].logicalName);

            PropertyGrid grid = Field<PropertyGrid>(step, "propertyGrid");
            string read = null;
            // Selecting a tree node puts a new PropertyBag on the grid. On each such change this
            // handler reads the two rows through the same GetValue path the grid uses.
            EventHandler readRows = delegate
            {
                PropertyDescriptorCollection rows = ((PropertyBag)grid.SelectedObject).GetProperties();
                read = rows["(Name)"].GetValue(grid.SelectedObject) + " " + rows["Logical Name"].GetValue(grid.SelectedObject);
            };
            grid.SelectedObjectsChanged += readRows;
            // The starting model's first S2F21 command is START, with the logical name Start.
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Assert.Equal("START Start", read);
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[1];
            Assert.Equal("STOP Stop", read);
            grid.SelectedObjectsChanged -= readRows;

            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            Click(step, "mnuAddCommand");
            // The S2F41 command just added is the second under its node, after the starting one.
            tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[1];
            Click(step, "mnuAddParameter");
            Edit(step, "Type", "U4");
            // A new S2F41 command is expected to carry this default logical name.
            Assert.Equal("NEW_S2F41_COMMAND", commands.S2F41[1].logicalName);
            Assert.Equal(SECSFormats.U4, commands.S2F41[1].CommandParameterCollection[0].parameterType);

            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[1];
            // The selection is on STOP while the right-click lands on START. The delete that
            // follows is expected to remove START, the node under the mouse.
            RightClick(tree, tree.Nodes[0].Nodes[0].Nodes[0]);
            Click(step, "mnuDelete");
            tree.SelectedNode = tree.Nodes[0].Nodes[1].Nodes[1].Nodes[0];
            Click(step, "mnuDelete");
            // With START gone, Stop moves to index 0.
            Assert.Equal("Stop", commands.S2F21[0].logicalName);
            Assert.Equal(1, commands.S2F21.Count);
            Assert.Empty(commands.S2F41[1].CommandParameterCollection);
        }

        [Fact]
        public void StepFourAddsEditsAndDeletesVariablesAndTheirMappings()
        {
            Wizard wizard = Open(Support.ModelFile(null), 4);
            object step = wizard.CurrentStep;
            TreeView tree = Field<TreeView>(step, "treeCommand");
            Equipment model = Model(wizard);

            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Click(step, "mnuAddSV");
            Edit(step, "Logical Name", "Pressure");
            Edit(step, "Type", "F8");
            // The added status variable is the third in the list and is expected to get id 3.
            Assert.Equal(3, model.StatusVariables[2].id);
            Assert.Equal("Pressure", model.StatusVariables[2].logicalName);
            Assert.Equal(SECSFormats.F8, model.StatusVariables[2].valueType);

            // Nodes[2] is the variable just added, and mnuMappingValue gives it its first mapping.
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[2];
            Click(step, "mnuMappingValue");
            Edit(step, "Equipment Value", "9");
            Edit(step, "Logical Value", "High");
            Assert.Equal("9", model.StatusVariables[2].MappingValueCollection[0].toolValue);
            Assert.Equal("High", model.StatusVariables[2].MappingValueCollection[0].logicalValue);

            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            Click(step, "mnuAddEC");
            Edit(step, "Logical Name", "MinPressure");
            tree.SelectedNode = tree.Nodes[0].Nodes[2];
            Click(step, "mnuAddDV");
            // New entries take ids from their own lists: the added constant gets 11 and the second
            // data variable 21.
            Assert.Equal(11, model.EquipmentConstants[1].id);
            Assert.Equal("MinPressure", model.EquipmentConstants[1].logicalName);
            Assert.Equal(21, model.DataVariables[1].id);

            // With nothing selected, the delete can act only on the node the right-click marked:
            // the first mapping of the first status variable.
            tree.SelectedNode = null;
            RightClick(tree, tree.Nodes[0].Nodes[0].Nodes[0].Nodes[0]);
            Click(step, "mnuDelete");
            tree.SelectedNode = tree.Nodes[0].Nodes[2].Nodes[1];
            Click(step, "mnuDelete");
            // After that mapping is deleted, the next one, Online, moves to the front.
            Assert.Equal("Online", model.StatusVariables[0].MappingValueCollection[0].logicalValue);
            Assert.Single(model.StatusVariables[0].MappingValueCollection);
            Assert.Equal(1, model.DataVariables.Count);
        }

        [Fact]
        public void StepFiveAddsReportsAndTheVariablesTheyCarry()
        {
            Wizard wizard = Open(Support.ModelFile(null), 5);
            object step = wizard.CurrentStep;
            TreeView tree = Field<TreeView>(step, "treeReport");
            RPTIDs reports = Model(wizard).DataCollections.RPTIDs;
            int treeHeight = tree.Height;
            wizard.Height += 40;
            // The tree is expected to grow by the same 40 pixels as the window.
            Assert.Equal(treeHeight + 40, tree.Height);

            tree.SelectedNode = tree.Nodes[0];
            Click(step, "mnuAddReport");
            Edit(step, "Logical Name", "PressureReport");
            // The added report is expected to get id 101, the next after the starting report's
            // 100.
            Assert.Equal(101, reports[1].id);
            Assert.Equal("PressureReport", reports[1].logicalName);

            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            // These submenus list the status variables and the equipment constants. Item 1 of the
            // first is Temperature, and item 0 of the second is the constant with id 10. The
            // report takes them in click order.
            Field<MenuItem>(step, "mnuSV").MenuItems[1].PerformClick();
            Field<MenuItem>(step, "mnuEC").MenuItems[0].PerformClick();
            Assert.Equal(2, reports[1].ReportVariableCollection.Count);
            Assert.Equal("Temperature", reports[1][0].logicalName);
            Assert.Equal(SecsVariableType.StatusVariable, reports[1][0].varType);
            Assert.Equal(10, reports[1][1].id);
            Assert.Equal(SecsVariableType.EquipmentConstant, reports[1][1].varType);

            tree.SelectedNode = null;
            // Right-clicking the new report's first variable deletes Temperature from it. The
            // delete after that removes the starting report, which is selected.
            RightClick(tree, tree.Nodes[0].Nodes[1].Nodes[0]);
            Click(step, "mnuDelReport");
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Click(step, "mnuDelReport");
            Assert.Equal(1, reports.Count);
            // Only the added report is left, and the constant with id 10 is now its first
            // variable.
            Assert.Equal("MaxPressure", reports[0][0].logicalName);
        }

        [Fact]
        public void StepSixAddsEventsAndLinksTheirReports()
        {
            Wizard wizard = Open(Support.ModelFile(null), 6);
            object step = wizard.CurrentStep;
            TreeView tree = Field<TreeView>(step, "treeReport");
            CEIDs events = Model(wizard).DataCollections.CEIDs;

            tree.SelectedNode = tree.Nodes[0];
            Click(step, "mnuAddEvent");
            Edit(step, "Logical Name", "LotEnded");
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            // In the event step, this submenu lists the reports. Item 0 links report 100 to the
            // selected event.
            Field<MenuItem>(step, "mnuAddReport").MenuItems[0].PerformClick();
            Assert.Equal(201, events[1].id);
            Assert.Equal("LotEnded", events[1].logicalName);
            Assert.Equal(100, events[1].RPTIDCollection[0].id);

            tree.SelectedNode = null;
            // The right-click marks the first event's report link and the delete removes it. The
            // delete after that removes the new event, which is selected.
            RightClick(tree, tree.Nodes[0].Nodes[0].Nodes[0]);
            Click(step, "mnuDel");
            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            Click(step, "mnuDel");
            Assert.Equal(1, events.Count);
            Assert.Empty(events[0].RPTIDCollection);
        }

        [Fact]
        public void StepSevenAddsEditsAndDeletesAlarms()
        {
            Wizard wizard = Open(Support.ModelFile(null), 7);
            object step = wizard.CurrentStep;
            TreeView tree = Field<TreeView>(step, "treeReport");
            Alarms alarms = Model(wizard).Alarms;

            tree.SelectedNode = tree.Nodes[0];
            Click(step, "mnuAddAlarm");
            // The new alarm's id is changed to 12.
            Edit(step, "(Id)", "12");
            Edit(step, "Description", "Vacuum lost");
            Assert.Equal(12, alarms[1].id);
            Assert.Equal("Vacuum lost", alarms[1].description);

            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            // The starting alarm is deleted through the right-click while the new alarm stays
            // selected, so the alarm with id 12 remains.
            RightClick(tree, tree.Nodes[0].Nodes[0]);
            Click(step, "mnuDel");
            // The tree takes a mouse move after the delete, away from where it was pressed.
            MouseEventArgs move = new MouseEventArgs(MouseButtons.None, 0, tree.Width - 5, tree.Height - 5, 0);
            // Raised through the non-public OnMouseMove, the same way RightClick sends its press.
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { move });
            Assert.Equal(1, alarms.Count);
            Assert.Equal(12, alarms[0].id);
        }

        [Fact]
        public void EmptyValuesAndDuplicateIdsAreRefusedAndLeaveTheModelAlone()
        {
            Wizard wizard = Open(Support.ModelFile(null), 4);
            object step = wizard.CurrentStep;
            TreeView tree = Field<TreeView>(step, "treeCommand");
            Equipment model = Model(wizard);
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];

            // Id 2 already belongs to another status variable, and an empty logical name is not
            // taken either. Each edit shows one box and leaves the variable as it was.
            Assert.Equal(1, MessageBoxes(delegate { Edit(step, "(Id)", "2"); }));
            Assert.Equal(1, MessageBoxes(delegate { Edit(step, "Logical Name", ""); }));
            Assert.Equal(1, model.StatusVariables[0].id);
            Assert.Equal("ControlState", model.StatusVariables[0].logicalName);

            // Three Next clicks take the wizard from step 4 to the alarm step.
            wizard.NextButton.PerformClick();
            wizard.NextButton.PerformClick();
            wizard.NextButton.PerformClick();
            step = wizard.CurrentStep;
            tree = Field<TreeView>(step, "treeReport");
            tree.SelectedNode = tree.Nodes[0];
            Click(step, "mnuAddAlarm");

            Assert.Equal(1, MessageBoxes(delegate { Edit(step, "(Id)", "7"); }));
            // Id 7 belongs to the starting alarm, so the new alarm keeps id 8.
            Assert.Equal(8, model.Alarms[1].id);
        }
    }
}
