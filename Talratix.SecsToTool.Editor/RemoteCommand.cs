/*
 * Edits the remote-command part of the equipment model as one wizard step. A tree on the left
 * lists the S2F21 and S2F41 sections with their commands and, under each S2F41 command, its
 * parameters; a property grid on the right edits the selected item. Selecting a node builds a
 * PropertyBag whose get and set handlers read and write the model object kept in propertyGrid.Tag.
 * A right-click shows one shared context menu whose items are enabled by the node's kind. Every
 * add, edit or delete changes the model through the controller and then rebuilds the affected
 * section of the tree, which WizardActivated must first have built, since the handlers reach
 * sections by fixed positions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Talratix.SecsToTool.Editor
{
	public class RemoteCommand :
	  Microsoft.ApplicationBlocks.UIProcess.WindowsFormView,
	  Microsoft.ApplicationBlocks.UIProcess.IWizardViewTransition
    {
		private System.Windows.Forms.Label lblTitle;
		/// <summary>
		/// Each node's Tag holds either a section marker string ("Root", "S2F21", "S2F41") or the
		/// model object the node shows, and the menu and selection handlers branch on
		/// Tag.ToString().
		/// </summary>
		private System.Windows.Forms.TreeView treeCommand;
		/// <summary>
		/// Its Tag holds the model object being edited, which the GetValue and SetValue handlers
		/// cast back, so it must match the handlers bound to the current bag.
		/// </summary>
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.ContextMenu ctxS2F21Command;
		private System.Windows.Forms.MenuItem mnuAddS2F21Cmd;
		private System.Windows.Forms.MenuItem mnuDelS2F21Cmd;
		private System.Windows.Forms.ContextMenu ctxS2F41Command;
		private System.Windows.Forms.MenuItem mnuAddS2F41Cmd;
		private System.Windows.Forms.MenuItem mnuDelS2F41Cmd;
		private System.Windows.Forms.ContextMenu ctxS2F41Parameter;
		private System.Windows.Forms.MenuItem mnuAddS2F41Param;
		private System.Windows.Forms.MenuItem mnuDelS2F41Param;
		/// <summary>
		/// The only context menu the tree shows: item 0 is Add, with Command and Parameter
		/// subitems, and item 1 is Delete.
		/// </summary>
		private System.Windows.Forms.ContextMenu ctxCommand;
		private System.Windows.Forms.MenuItem mnuAddCommand;
		private System.Windows.Forms.MenuItem mnuAddParameter;
		private System.Windows.Forms.ImageList tvImage;
		private System.Windows.Forms.MenuItem mnuAdd;
		private System.Windows.Forms.MenuItem mnuDelete;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public RemoteCommand()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer components, such as the image list.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Rebuilds the whole tree from the model: a root with the S2F21 section at index 0 and the
		/// S2F41 section at index 1. Other methods address the sections as Nodes[0].Nodes[0] and
		/// Nodes[0].Nodes[1], so this order must stay.
		/// </summary>
		private void InitTree()
		{
			treeCommand.BeginUpdate();

			treeCommand.Nodes.Clear();
			treeCommand.Nodes.Add(new TreeNode("Command"));
			treeCommand.Nodes[0].Tag = "Root";
			treeCommand.Nodes[0].ImageIndex = 0;
			treeCommand.Nodes[0].SelectedImageIndex = 0;
			
			treeCommand.Nodes[0].Expand();

			//S2F21
			treeCommand.Nodes[0].Nodes.Add(new TreeNode("S2F21"));
			treeCommand.Nodes[0].Nodes[0].Tag = "S2F21";
			treeCommand.Nodes[0].Nodes[0].ImageIndex = 1;
			treeCommand.Nodes[0].Nodes[0].SelectedImageIndex = 1;
			InitS2F21Command(treeCommand.Nodes[0].Nodes[0]);
			//S2F41
			treeCommand.Nodes[0].Nodes.Add(new TreeNode("S2F41"));
			treeCommand.Nodes[0].Nodes[1].Tag    = "S2F41";
			treeCommand.Nodes[0].Nodes[0].SelectedImageIndex = 1;
			InitS2F41Command(treeCommand.Nodes[0].Nodes[1]);
		
			
			treeCommand.Nodes[0].ExpandAll();
			treeCommand.EndUpdate();
		}

		/// <summary>
		/// Clears and refills the given section node with one child per S2F21 command in model
		/// order, so child i holds s2f21[i]; an empty collection leaves the section with no
		/// children.
		/// </summary>
		private void InitS2F21Command(TreeNode parent)
		{
			treeCommand.BeginUpdate();

			parent.Nodes.Clear();
			parent.ImageIndex = 1;
			parent.SelectedImageIndex = 1;

			ComponentModel.S2F21 s2f21 = MyController.EquipmentModel.RemoteCommand.S2F21;
			for (int i = 0; i < s2f21.Count; i ++)
			{
				ComponentModel.S2F21Command cmd = s2f21[i];
				// The new node is then reached by index i, which matches only because the children
				// were cleared first.
				parent.Nodes.Add(cmd.logicalName);
				parent.Nodes[i].Tag = cmd;
				parent.Nodes[i].ImageIndex = 2;
				parent.Nodes[i].SelectedImageIndex = 2;
			}

			parent.ExpandAll();
			treeCommand.EndUpdate();
				}

		/// <summary>
		/// Same rebuild for S2F41 with a third level: each command node gets one child per
		/// parameter, tagged with the parameter and using image 3. For example, two commands with 1
		/// and 0 parameters give two command nodes, the first with one child.
		/// </summary>
		private void InitS2F41Command(TreeNode parent)
		{
			treeCommand.BeginUpdate();

			parent.Nodes.Clear();
			parent.ImageIndex = 1;
			parent.SelectedImageIndex = 1;

			ComponentModel.S2F41 s2f41 = MyController.EquipmentModel.RemoteCommand.S2F41;
			for (int i = 0; i < s2f41.Count; i ++)
			{
				ComponentModel.S2F41Command cmd = s2f41[i];
				parent.Nodes.Add(cmd.logicalName);
				parent.Nodes[i].ImageIndex = 2;
				parent.Nodes[i].SelectedImageIndex = 2;
				parent.Nodes[i].Tag = cmd;

				for (int j = 0; j < s2f41[i].CommandParameterCollection.Count; j ++)
				{
					ComponentModel.CommandParameter prm =
						s2f41[i].CommandParameterCollection[j];
					parent.Nodes[i].Nodes.Add(new TreeNode(prm.logicalName));
					parent.Nodes[i].Nodes[j].Tag = prm;
					parent.Nodes[i].Nodes[j].ImageIndex = 3;
					parent.Nodes[i].Nodes[j].SelectedImageIndex = 3;
				}
			}

			parent.ExpandAll();
			treeCommand.EndUpdate();     
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemoteCommand));
			this.lblTitle = new System.Windows.Forms.Label();
			this.treeCommand = new System.Windows.Forms.TreeView();
			this.tvImage = new System.Windows.Forms.ImageList(this.components);
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.ctxS2F21Command = new System.Windows.Forms.ContextMenu();
			this.mnuAddS2F21Cmd = new System.Windows.Forms.MenuItem();
			this.mnuDelS2F21Cmd = new System.Windows.Forms.MenuItem();
			this.ctxS2F41Command = new System.Windows.Forms.ContextMenu();
			this.mnuAddS2F41Cmd = new System.Windows.Forms.MenuItem();
			this.mnuDelS2F41Cmd = new System.Windows.Forms.MenuItem();
			this.ctxS2F41Parameter = new System.Windows.Forms.ContextMenu();
			this.mnuAddS2F41Param = new System.Windows.Forms.MenuItem();
			this.mnuDelS2F41Param = new System.Windows.Forms.MenuItem();
			this.ctxCommand = new System.Windows.Forms.ContextMenu();
			this.mnuAdd = new System.Windows.Forms.MenuItem();
			this.mnuAddCommand = new System.Windows.Forms.MenuItem();
			this.mnuAddParameter = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(0, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(792, 72);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "Step 3 - Remote Command Definition";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// treeCommand
			// 
			this.treeCommand.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.treeCommand.ImageList = this.tvImage;
			this.treeCommand.Location = new System.Drawing.Point(0, 72);
			this.treeCommand.Name = "treeCommand";
			this.treeCommand.Size = new System.Drawing.Size(328, 488);
			this.treeCommand.TabIndex = 2;
			this.treeCommand.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeCommand_MouseUp);
			this.treeCommand.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeCommand_AfterSelect);
			// 
			// tvImage
			// 
			this.tvImage.ImageSize = new System.Drawing.Size(16, 16);
			this.tvImage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tvImage.ImageStream")));
			this.tvImage.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// propertyGrid
			// 
			this.propertyGrid.CommandsVisibleIfAvailable = true;
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Right;
			this.propertyGrid.LargeButtons = false;
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid.Location = new System.Drawing.Point(328, 72);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(464, 488);
			this.propertyGrid.TabIndex = 3;
			this.propertyGrid.Text = "propertyGrid1";
			this.propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// ctxS2F21Command
			// 
			this.ctxS2F21Command.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.mnuAddS2F21Cmd,
																							 this.mnuDelS2F21Cmd});
			// 
			// mnuAddS2F21Cmd
			// 
			this.mnuAddS2F21Cmd.Index = 0;
			this.mnuAddS2F21Cmd.Text = "&Add Command";
			// 
			// mnuDelS2F21Cmd
			// 
			this.mnuDelS2F21Cmd.Index = 1;
			this.mnuDelS2F21Cmd.Text = "&Delete Command";
			// 
			// ctxS2F41Command
			// 
			this.ctxS2F41Command.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.mnuAddS2F41Cmd,
																							 this.mnuDelS2F41Cmd});
			// 
			// mnuAddS2F41Cmd
			// 
			this.mnuAddS2F41Cmd.Index = 0;
			this.mnuAddS2F41Cmd.Text = "&Add Command";
			// 
			// mnuDelS2F41Cmd
			// 
			this.mnuDelS2F41Cmd.Index = 1;
			this.mnuDelS2F41Cmd.Text = "&Delete Command";
			// 
			// ctxS2F41Parameter
			// 
			this.ctxS2F41Parameter.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.mnuAddS2F41Param,
																							   this.mnuDelS2F41Param});
			// 
			// mnuAddS2F41Param
			// 
			this.mnuAddS2F41Param.Index = 0;
			this.mnuAddS2F41Param.Text = "&Add Parameter";
			// 
			// mnuDelS2F41Param
			// 
			this.mnuDelS2F41Param.Index = 1;
			this.mnuDelS2F41Param.Text = "&Delete Parameter";
			// 
			// ctxCommand
			// 
			this.ctxCommand.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuAdd,
																					   this.mnuDelete});
			// 
			// mnuAdd
			// 
			this.mnuAdd.Index = 0;
			this.mnuAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mnuAddCommand,
																				   this.mnuAddParameter});
			this.mnuAdd.Text = "&Add";
			// 
			// mnuAddCommand
			// 
			this.mnuAddCommand.Index = 0;
			this.mnuAddCommand.Text = "&Command";
			this.mnuAddCommand.Click += new System.EventHandler(this.mnuAddCommand_Click);
			// 
			// mnuAddParameter
			// 
			this.mnuAddParameter.Index = 1;
			this.mnuAddParameter.Text = "&Parameter";
			this.mnuAddParameter.Click += new System.EventHandler(this.mnuAddParameter_Click);
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 1;
			this.mnuDelete.Text = "&Delete";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// RemoteCommand
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(792, 560);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.treeCommand);
            this.Controls.Add(this.lblTitle);
            this.Name = "RemoteCommand";
            this.Text = "RemoteCommand";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);

		}
		#endregion

	#region IWizardViewTransition Members

		/// <summary>
		/// Finishing the wizard succeeds only if the controller's GenerateModel returns true.
		/// </summary>
		public bool DoFinish()
		{
			return MyController.GenerateModel();
		}

		/// <summary>
		/// Cancel reports the result of closing the model through the controller.
		/// </summary>
		public bool DoCancel()
		{
			return MyController.CloseModel();
		}

		/// <summary>
		/// This step has no checks to pass before moving on.
		/// </summary>
		public bool DoNext()
		{
			return true;
		}

		public bool SupportsFinish
		{
			get
			{
				return true;
			}
		}

		public bool SupportsCancel
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Runs when the step is shown; with no model loaded the tree is left as it was, and the
		/// handlers that index sections need InitTree to have run.
		/// </summary>
		public void WizardActivated()
		{
			if (MyController.EquipmentModel != null)
				InitTree();
		}

		#endregion

		/// <summary>
		/// Always lets the wizard go back.
		/// </summary>
		public bool DoBack()
		{
			return true;
		}

		/// <summary>
		/// Shows ctxCommand only on a right-click over a node. Item 0 (Add), item 1 (Delete) and
		/// the Add subitems (Command, Parameter) are enabled per node kind: a section allows only
		/// Add &gt; Command, an S2F21 command only Delete, an S2F41 command Delete and Add &gt;
		/// Parameter, a parameter only Delete. The root falls to default and shows no menu.
		/// </summary>
		private void treeCommand_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The node under the mouse is selected, so the menu and its actions follow it.
			TreeNode currNode = treeCommand.GetNodeAt(e.X, e.Y);

			if (e.Button == MouseButtons.Right && currNode != null)
			{
				// Selecting first matters because the click handlers act on SelectedNode, not on
				// the clicked position.
				treeCommand.SelectedNode = currNode;
				// Model nodes are matched by full type name, so this relies on the tagged objects'
				// ToString returning that name.
				switch (currNode.Tag.ToString())
				{
					case "S2F21":
						ctxCommand.MenuItems[0].Enabled = true;
						ctxCommand.MenuItems[1].Enabled = false;

						mnuAdd.MenuItems[0].Enabled = true;
						mnuAdd.MenuItems[1].Enabled = false;

						// The mouse position is relative to the tree while the menu is placed
						// relative to the form, and the controller's offsets are added to shift
						// it.
						ctxCommand.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;
					
					case "S2F41":
						ctxCommand.MenuItems[0].Enabled = true;
						ctxCommand.MenuItems[1].Enabled = false;

						mnuAdd.MenuItems[0].Enabled = true;
						mnuAdd.MenuItems[1].Enabled = false;

						ctxCommand.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;

					case "Talratix.SecsToTool.ComponentModel.S2F21Command":
						ctxCommand.MenuItems[0].Enabled = false;
						ctxCommand.MenuItems[1].Enabled = true;

						mnuAdd.MenuItems[0].Enabled = false;
						mnuAdd.MenuItems[1].Enabled = true;

						ctxCommand.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;

					case "Talratix.SecsToTool.ComponentModel.S2F41Command":
						ctxCommand.MenuItems[0].Enabled = true;
						ctxCommand.MenuItems[1].Enabled = true;

						mnuAdd.MenuItems[0].Enabled = false;
						mnuAdd.MenuItems[1].Enabled = true;

						ctxCommand.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;

					case "Talratix.SecsToTool.ComponentModel.CommandParameter":
						ctxCommand.MenuItems[0].Enabled = false;
						ctxCommand.MenuItems[1].Enabled = true;
						
						mnuAdd.MenuItems[0].Enabled = false;
						mnuAdd.MenuItems[1].Enabled = false;

						ctxCommand.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;

					default:
						break;
				}
			}		
		}

		/// <summary>
		/// Fills the grid for a selected command or parameter; selecting the root or a section node
		/// leaves the grid showing what it showed before.
		/// </summary>
		private void treeCommand_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode currNode = e.Node;
			// Writes the tag to the console, the same text the switch then matches on.
			Console.WriteLine(currNode.Tag.ToString());

			switch (currNode.Tag.ToString())
			{
				case "Talratix.SecsToTool.ComponentModel.S2F21Command":
					InitS2F21Grid((ComponentModel.S2F21Command) currNode.Tag);
					break;

				case "Talratix.SecsToTool.ComponentModel.S2F41Command":
					InitS2F41Grid((ComponentModel.S2F41Command) currNode.Tag);
					break;

				case "Talratix.SecsToTool.ComponentModel.CommandParameter":
					InitS2F41ParamGrid((ComponentModel.CommandParameter) currNode.Tag);
					break;

				default:
					break;
			}      
		}

		/// <summary>
		/// Builds a two-property bag for an S2F21 command, its name and its logical name, under one
		/// category. The grid never touches the command directly: the bag raises GetValue and
		/// SetValue, and the handlers below map the property names to the command's fields.
		/// </summary>
		private void InitS2F21Grid(ComponentModel.S2F21Command cmd)
		{
			PropertyBag bag = new PropertyBag();			
			bag.GetValue += new PropertySpecEventHandler(this.S2F21_GetValue);
			bag.SetValue += new PropertySpecEventHandler(this.S2F21_SetValue);
			bag.Properties.Add(
				new PropertySpec("(Name)", typeof(string), "Remote Command S2F21",
				"Remote command name"));
			bag.Properties.Add(
				new PropertySpec("Logical Name", typeof(string), "Remote Command S2F21",
				"Logical name that represents the RMCD"));
			// Tag is set before SelectedObject because the grid reads values once the bag is
			// shown, and S2F21_GetValue casts Tag to S2F21Command.
			propertyGrid.Tag = cmd;
			propertyGrid.SelectedObject = bag;

			TreeNode currNode = treeCommand.SelectedNode;
			currNode.ImageIndex = 2;
		}

		/// <summary>
		/// Adds a command with placeholder name and logical name to the model, shows it in the
		/// grid, then rebuilds the S2F21 section so its node appears.
		/// </summary>
		private void AddS2F21Cmd()
		{
			ComponentModel.S2F21Command cmd = new ComponentModel.S2F21Command();
			cmd.name = "NEW_S2F21_COMMAND";
			cmd.logicalName = "NEW_S2F21_COMMAND";
			MyController.EquipmentModel.RemoteCommand.S2F21.Add(cmd);
			InitS2F21Grid(cmd);
			InitS2F21Command(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Answers the grid's read of each property by name; a name not listed leaves e.Value
		/// unchanged.
		/// </summary>
		private void S2F21_GetValue(object sender, PropertySpecEventArgs e)
		{
			ComponentModel.S2F21Command cmd = (ComponentModel.S2F21Command) propertyGrid.Tag;

			switch (e.Property.Name)
			{
				case "(Name)":
					e.Value = cmd.name;
					break;

				case "Logical Name":
					e.Value = cmd.logicalName;
					break;

			}
		}

		/// <summary>
		/// Writes an edited value back to the command held in propertyGrid.Tag. An empty value is
		/// refused with a warning and the command keeps its old value. After a change the section
		/// is rebuilt so the node text shows a new logical name.
		/// </summary>
		private void S2F21_SetValue(object sender, PropertySpecEventArgs e)
		{
			ComponentModel.S2F21Command cmd = (ComponentModel.S2F21Command) propertyGrid.Tag;

			if (e.Value.ToString() == String.Empty)
			{
				MessageBox.Show("Command " + e.Property.Name + " cannot be left empty!",
					"Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			switch (e.Property.Name)
			{
				case "(Name)":
					cmd.name = (string) e.Value;
					break;

				case "Logical Name":
					cmd.logicalName = (string) e.Value;
					break;
			}       

			InitS2F21Command(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Removes the command from the model and rebuilds the S2F21 section; the caller then
		/// clears the grid.
		/// </summary>
		private void DeleteS2F21Command(ComponentModel.S2F21Command cmd)
		{
			MyController.EquipmentModel.RemoteCommand.S2F21.Remove(cmd);
			InitS2F21Command(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Same bag layout as the S2F21 grid, bound to the S2F41 handlers, with Tag again set
		/// before the grid reads values.
		/// </summary>
		private void InitS2F41Grid(ComponentModel.S2F41Command cmd)
		{
			PropertyBag bag = new PropertyBag();			
			bag.GetValue += new PropertySpecEventHandler(this.S2F41_GetValue);
			bag.SetValue += new PropertySpecEventHandler(this.S2F41_SetValue);
			bag.Properties.Add(
				new PropertySpec("(Name)", typeof(string), "Remote Command S2F41",
				"Host command name"));
			bag.Properties.Add(
				new PropertySpec("Logical Name", typeof(string), "Remote Command S2F41",
				"Logical name that represents the host command"));
			propertyGrid.Tag = cmd;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Like AddS2F21Cmd, but for the S2F41 section at index 1.
		/// </summary>
		private void AddS2F41Cmd()
		{
			ComponentModel.S2F41Command cmd = new ComponentModel.S2F41Command();
            cmd.name = "NEW_S2F41_COMMAND";
			cmd.logicalName = "NEW_S2F41_COMMAND";
			MyController.EquipmentModel.RemoteCommand.S2F41.Add(cmd);
			InitS2F41Grid(cmd);
			InitS2F41Command(treeCommand.Nodes[0].Nodes[1]);
		}

		private void S2F41_GetValue(object sender, PropertySpecEventArgs e)
		{
			ComponentModel.S2F41Command cmd = (ComponentModel.S2F41Command) propertyGrid.Tag;

			switch (e.Property.Name)
			{
				case "(Name)":
					e.Value = cmd.name;
					break;

				case "Logical Name":
					e.Value = cmd.logicalName;
					break;

			}
		}

		/// <summary>
		/// Same empty-value rule as S2F21_SetValue; the rebuild also recreates every parameter node
		/// under the section.
		/// </summary>
		private void S2F41_SetValue(object sender, PropertySpecEventArgs e)
		{
			ComponentModel.S2F41Command cmd = (ComponentModel.S2F41Command) propertyGrid.Tag;
           
			if (e.Value.ToString() == String.Empty)
			{
				MessageBox.Show("Command " + e.Property.Name + " cannot be left empty!",
					"Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			switch (e.Property.Name)
			{
				case "(Name)":
					cmd.name = (string) e.Value;
					break;

				case "Logical Name":
					cmd.logicalName = (string) e.Value;
					break;
			}       

			InitS2F41Command(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Removal rebuilds the S2F41 section, dropping the command's parameter nodes with it.
		/// </summary>
		private void DeleteS2F41Command(ComponentModel.S2F41Command cmd)
		{
			MyController.EquipmentModel.RemoteCommand.S2F41.Remove(cmd);
			InitS2F41Command(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Adds a third property, Type, typed as the SECSFormats enum, so the grid offers the
		/// enum's values to choose from.
		/// </summary>
		private void InitS2F41ParamGrid(ComponentModel.CommandParameter param)
		{
			PropertyBag bag = new PropertyBag();			
			bag.GetValue += new PropertySpecEventHandler(this.S2F41Param_GetValue);
			bag.SetValue += new PropertySpecEventHandler(this.S2F41Param_SetValue);
			bag.Properties.Add(
				new PropertySpec("(Name)", typeof(string), "S2F41 Parameter",
				"Host command parameter name"));
			bag.Properties.Add(
				new PropertySpec("Logical Name", typeof(string), "S2F41 Parameter",
				"Logical name that represents the parameter"));
			bag.Properties.Add(new PropertySpec("Type", typeof(ComponentModel.SECSFormats),
				"S2F41 Parameter", "SECS format type of the parameter"));
			
			propertyGrid.Tag = param;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Reached only from Add &gt; Parameter, which MouseUp enables only on S2F41 command nodes,
		/// so the selected node's Tag is an S2F41Command. The new parameter is shown in the grid
		/// and the S2F41 section rebuilt to show its node.
		/// </summary>
		private void mnuAddParameter_Click(object sender, System.EventArgs e)
		{
			TreeNode currNode = treeCommand.SelectedNode;
			ComponentModel.S2F41Command cmd = (ComponentModel.S2F41Command)currNode.Tag;
			ComponentModel.CommandParameter param = new ComponentModel.CommandParameter();
			param.name = "NEW_PARAMETER";
			param.logicalName = "NEW_PARAMETER";
			cmd.Add(param);

			InitS2F41ParamGrid(param);
			InitS2F41Command(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// The Type case returns the enum value itself, which the grid displays through the
		/// enum-typed property.
		/// </summary>
		private void S2F41Param_GetValue(object sender, PropertySpecEventArgs e)
		{
			ComponentModel.CommandParameter param = (ComponentModel.CommandParameter) propertyGrid.Tag;

			switch (e.Property.Name)
			{
				case "(Name)":
					e.Value = param.name;
					break;

				case "Logical Name":
					e.Value = param.logicalName;
					break;

				case "Type":
					e.Value = param.parameterType;
					break;
			}         
		}

		/// <summary>
		/// For Type, e.Value is an SECSFormats value whose text is never empty, so the empty check
		/// only ever stops the two string properties.
		/// </summary>
		private void S2F41Param_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode currNode = treeCommand.SelectedNode;
			ComponentModel.CommandParameter param = (ComponentModel.CommandParameter) propertyGrid.Tag;
    
			if (e.Value.ToString() == String.Empty)
			{
				MessageBox.Show("Parameter " + e.Property.Name + " cannot be left empty!",
					"Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			switch (e.Property.Name)
			{
				case "(Name)":
					param.name = (string) e.Value;
					break;

				case "Logical Name":
					param.logicalName = (string) e.Value;
					break;

				case "Type":
					param.parameterType = (ComponentModel.SECSFormats) e.Value;
					break;
			} 

			InitS2F41Command(treeCommand.Nodes[0].Nodes[1]);
		}
        
		/// <summary>
		/// The parameter is removed from the command's collection directly, then the whole S2F41
		/// section is rebuilt.
		/// </summary>
		private void DeleteS2F41Parameter(ComponentModel.S2F41Command cmd,
			ComponentModel.CommandParameter param)
		{
			cmd.CommandParameterCollection.Remove(param);
			InitS2F41Command(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Adds to whichever section is selected; any other tag does nothing, and MouseUp enables
		/// this item only on section nodes.
		/// </summary>
		private void mnuAddCommand_Click(object sender, System.EventArgs e)
		{
			TreeNode currNode = treeCommand.SelectedNode;
                
			if (currNode.Tag.ToString() == "S2F21")
				AddS2F21Cmd();
			else if (currNode.Tag.ToString() == "S2F41")
				AddS2F41Cmd();
		}

		/// <summary>
		/// Deletes by the selected node's kind, then clears the grid, which may still show the
		/// deleted object.
		/// </summary>
		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			TreeNode currNode = treeCommand.SelectedNode;
			TreeNode parentNode = currNode.Parent;

			if (currNode.Tag.ToString()
				== "Talratix.SecsToTool.ComponentModel.S2F21Command")
			{
				DeleteS2F21Command((ComponentModel.S2F21Command) currNode.Tag);
				PopulateEmptyGrid();
			}
			else if (currNode.Tag.ToString()
				== "Talratix.SecsToTool.ComponentModel.S2F41Command")
			{
				DeleteS2F41Command((ComponentModel.S2F41Command) currNode.Tag);
				PopulateEmptyGrid();
			}
			else if (currNode.Tag.ToString()
				== "Talratix.SecsToTool.ComponentModel.CommandParameter")
			{
				// A parameter's parent node holds its S2F41 command, since InitS2F41Command places
				// parameters only under command nodes.
				DeleteS2F41Parameter((ComponentModel.S2F41Command) parentNode.Tag,
					(ComponentModel.CommandParameter) currNode.Tag);
				PopulateEmptyGrid();
			}
		}

		/// <summary>
		/// Leaves the grid blank; propertyGrid.Tag keeps the old object but no bag is shown to use
		/// it.
		/// </summary>
		private void PopulateEmptyGrid()
		{
			propertyGrid.SelectedObject = null;
		}

		/// <summary>
		/// The base view's controller cast to GenericController; every model access in this view
		/// goes through it, and the cast throws if the view has another controller type.
		/// </summary>
		private Controller.GenericController MyController
		{
			get { return (Controller.GenericController) this.Controller; }
		}
	}
}
