/*
 * A wizard step form in which the user edits the equipment model's status variables, equipment
 * constants and data variables, along with each variable's mapping values. The left tree mirrors
 * the model: a root, three category nodes tagged "SV", "EC" and "DV", variable nodes tagged with
 * their VariableType, and mapping nodes tagged with their MappingValue. Selecting a node fills the
 * property grid with a PropertyBag whose get and set handlers read and write whatever object is
 * stored in propertyGrid.Tag. Grid edits and context-menu adds or deletes change the model first
 * and then rebuild that category's subtree. WizardActivated builds the tree and seeds the three id
 * counters, so it has to run before any editing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Talratix.SecsToTool;
using Talratix.SecsToTool.ComponentModel;
using Talratix.SecsToTool.Editor.Controller;

namespace Talratix.SecsToTool.Editor
{
	/// <summary>
	/// Summary description for Variable Definition.
	/// </summary>
	public class Variable : WindowsFormView, IWizardViewTransition
	{
		#region private controllers
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TreeView treeCommand;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.ContextMenu ctxVariable;
		private System.Windows.Forms.MenuItem mnuAdd;
		private System.Windows.Forms.MenuItem mnuDelete;
		private System.Windows.Forms.MenuItem mnuMappingValue;
		private System.Windows.Forms.MenuItem mnuAddSV;
		private System.Windows.Forms.MenuItem mnuAddEC;
		private System.Windows.Forms.MenuItem mnuAddDV;
		private System.Windows.Forms.ImageList tvImage;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Highest status variable id this view knows of. WizardActivated seeds it from the
		/// controller, mnuAddSV_Click increments it before use, and sv_SetValue raises it when an
		/// edited id is larger. For example, with a model maximum of 12 the next added variable
		/// gets id 13 and the name NEW_SV_13.
		/// </summary>
		private long latestSvId;
		/// <summary>
		/// Same counter scheme as latestSvId, applied to equipment constants and used to name
		/// NEW_EC_ entries.
		/// </summary>
		private long latestEcId;
		/// <summary>
		/// Same counter scheme as latestSvId, applied to data variables and used to name NEW_DV_
		/// entries.
		/// </summary>
		private long latestDvId;
		#endregion		

		#region Initialization
		public Variable()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		//Clean up any resources being used.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components owns the tree's image list, which InitializeComponent creates inside
				// this container, so disposing the container releases the images as well.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		//Required method for Designer support
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Variable));
			this.lblTitle = new System.Windows.Forms.Label();
			this.treeCommand = new System.Windows.Forms.TreeView();
			this.tvImage = new System.Windows.Forms.ImageList(this.components);
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.ctxVariable = new System.Windows.Forms.ContextMenu();
			this.mnuAdd = new System.Windows.Forms.MenuItem();
			this.mnuDelete = new System.Windows.Forms.MenuItem();
			this.mnuMappingValue = new System.Windows.Forms.MenuItem();
			this.mnuAddSV = new System.Windows.Forms.MenuItem();
			this.mnuAddEC = new System.Windows.Forms.MenuItem();
			this.mnuAddDV = new System.Windows.Forms.MenuItem();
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
			this.lblTitle.TabIndex = 2;
			this.lblTitle.Text = "Step 4 - Equipment Variable Definition";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// treeCommand
			// 
			this.treeCommand.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.treeCommand.ImageList = this.tvImage;
			this.treeCommand.Location = new System.Drawing.Point(0, 72);
			this.treeCommand.Name = "treeCommand";
			this.treeCommand.Size = new System.Drawing.Size(328, 488);
			this.treeCommand.TabIndex = 3;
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
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.LargeButtons = false;
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid.Location = new System.Drawing.Point(328, 72);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(464, 488);
			this.propertyGrid.TabIndex = 4;
			this.propertyGrid.Text = "propertyGrid1";
			this.propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// ctxVariable
			// 
			this.ctxVariable.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuAdd,
																						this.mnuDelete});																				
			// mnuAdd
			// 
			this.mnuAdd.Index = 0;
			this.mnuAdd.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.mnuAdd.Text = "&Add";
			// 
			// mnuDelete
			// 
			this.mnuDelete.Index = 1;
			this.mnuDelete.Text = "&Delete";
			this.mnuDelete.Click += new System.EventHandler(this.mnuDelete_Click);
			// 
			// mnuMappingValue
			// 
			this.mnuMappingValue.Index = -1;
			this.mnuMappingValue.Text = "&Mapping Value";
			this.mnuMappingValue.Click += new System.EventHandler(this.mnuMappingValue_Click);
			// 
			// mnuAddSV
			// 
			this.mnuAddSV.Index = -1;
			this.mnuAddSV.Text = "&Status Variable";
			this.mnuAddSV.Click += new System.EventHandler(this.mnuAddSV_Click);
			// 
			// mnuAddEC
			// 
			this.mnuAddEC.Index = -1;
			this.mnuAddEC.Text = "&Equipment Constant";
			this.mnuAddEC.Click += new System.EventHandler(this.mnuAddEC_Click);
			// 
			// mnuAddDV
			// 
			this.mnuAddDV.Index = -1;
			this.mnuAddDV.Text = "&Data Variable";
			this.mnuAddDV.Click += new System.EventHandler(this.mnuAddDV_Click);
			// 
			// Variable
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(792, 560);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.treeCommand);
			this.Controls.Add(this.lblTitle);
			this.Name = "Variable";
			this.Text = "Variable";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region IWizardViewTransition implementation
		/// <summary>
		/// Returns the controller's GenerateModel result unchanged, so the model generation step
		/// decides how Finish turns out.
		/// </summary>
		public bool DoFinish()
		{
			return MyController.GenerateModel();
		}

		/// <summary>
		/// Cancel is handed to the controller's CloseModel, and its result is returned as is.
		/// </summary>
		public bool DoCancel()
		{
			return MyController.CloseModel();
		}

		/// <summary>
		/// Moving forward does no validation here; edits are already applied to the model as each
		/// one is made.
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
		#endregion

		#region Activation methods
		/// <summary>
		/// If the controller has no equipment model, the tree is not rebuilt and the id counters
		/// keep their earlier values. The tree is built before the counters are read, and both
		/// steps use the same model.
		/// </summary>
		public void WizardActivated()
		{
			if (MyController.EquipmentModel != null)
			{
				InitTree();
				latestSvId = MyController.GetSvMaxId();
				latestEcId = MyController.GetEcMaxId();
				latestDvId = MyController.GetDvMaxId();
			}
		}
		#endregion
		#region IWizardViewTransition implementation

		/// <summary>
		/// Moving back always succeeds; edits made so far stay in the model.
		/// </summary>
		public bool DoBack()
		{
			return true;
		}
		#endregion

		#region Private methods
		/// <summary>
		/// Casts the base view's Controller on every access, so a controller of any other type
		/// throws InvalidCastException.
		/// </summary>
		private GenericController MyController
		{	get { return (GenericController)Controller; }	}

		/// <summary>
		/// Builds a fixed layout: a root with exactly three children in the order SV, EC, DV. All
		/// later refreshes reach a category by position (Nodes[0].Nodes[0], [1] or [2]), so this
		/// order must not change. The string tags feed the switch in treeCommand_MouseUp.
		/// </summary>
		private void InitTree()
		{
			treeCommand.BeginUpdate();

			treeCommand.Nodes.Clear();

			// Image indexes follow one scheme: 0 for the root, 1 to 3 for the categories, 4 to 6
			// for variables of each category, and 7 for mapping values.
			treeCommand.Nodes.Add(new TreeNode("Equipment Variables"));
			treeCommand.Nodes[0].Tag = "Root";
			treeCommand.Nodes[0].ImageIndex = 0;
			treeCommand.Nodes[0].SelectedImageIndex = 0;
			treeCommand.Nodes[0].Expand();

			// Handlers elsewhere identify categories by this display text ("Status Variables",
			// "Constant Variables", "Data Variables"), so any change here has to be matched in
			// treeCommand_AfterSelect and the delete and add-mapping handlers.
			treeCommand.Nodes[0].Nodes.Add(new TreeNode("Status Variables"));
			treeCommand.Nodes[0].Nodes[0].Tag = "SV";
			treeCommand.Nodes[0].Nodes[0].ImageIndex = 1;
			treeCommand.Nodes[0].Nodes[0].SelectedImageIndex = 1;
			InitStatusVariables(treeCommand.Nodes[0].Nodes[0]);

			treeCommand.Nodes[0].Nodes.Add(new TreeNode("Constant Variables"));
			treeCommand.Nodes[0].Nodes[1].Tag = "EC";
			treeCommand.Nodes[0].Nodes[1].ImageIndex = 2;
			treeCommand.Nodes[0].Nodes[1].SelectedImageIndex = 2;
			InitEquipmentConstants(treeCommand.Nodes[0].Nodes[1]);

			treeCommand.Nodes[0].Nodes.Add(new TreeNode("Data Variables"));
			treeCommand.Nodes[0].Nodes[2].Tag = "DV";
			treeCommand.Nodes[0].Nodes[2].ImageIndex = 3;
			treeCommand.Nodes[0].Nodes[2].SelectedImageIndex = 3;
			InitDataVariables(treeCommand.Nodes[0].Nodes[2]);

			// ExpandAll runs after all three subtrees are filled, so every variable and mapping
			// node is visible at the start.
			treeCommand.Nodes[0].ExpandAll();
			treeCommand.EndUpdate();
		}

		/// <summary>
		/// Adds one child per mapping value, with its logicalValue as the text and the MappingValue
		/// itself as the tag. Because parent is cleared first, index j of the new node equals the
		/// index of the mapping in the collection.
		/// </summary>
		private void InitVariableMapping(TreeNode parent, VariableType var)
		{
			treeCommand.BeginUpdate();
			parent.Nodes.Clear();

			// An empty mapping collection leaves the variable node with no children.
			for (int j=0; j < var.MappingValueCollection.Count; j++)
			{
				MappingValue mapVal = var.MappingValueCollection[j];
				parent.Nodes.Add(mapVal.logicalValue);
				parent.Nodes[j].Tag = mapVal;
				parent.Nodes[j].ImageIndex = 7;
				parent.Nodes[j].SelectedImageIndex = 7;
			}

			treeCommand.EndUpdate();
		}

		/// <summary>
		/// Discards the status variable category's children and recreates them, mapping nodes
		/// included, from the model. Every status variable change calls this, so tree node objects
		/// do not outlive a refresh, while the model objects in their tags do.
		/// </summary>
		private void InitStatusVariables(TreeNode parent)
		{
			treeCommand.BeginUpdate();
			parent.Nodes.Clear();
			
			// Variable nodes are indexed in step with the model collection, so node i always holds
			// svs[i].
			StatusVariables svs = MyController.EquipmentModel.StatusVariables;
			for (int i=0; i < svs.Count; i++)
			{
				VariableType var = svs[i];
				parent.Nodes.Add(var.logicalName);
				parent.Nodes[i].Tag = var;
				parent.Nodes[i].ImageIndex = 4;
				parent.Nodes[i].SelectedImageIndex = 4;
				InitVariableMapping(parent.Nodes[i], var);
			}

			parent.ExpandAll();
			
			treeCommand.EndUpdate();
			
		}

		/// <summary>
		/// Same rebuild as InitStatusVariables, but for the equipment constants collection and
		/// under the second category node, with image 5.
		/// </summary>
		private void InitEquipmentConstants(TreeNode parent)
		{
			treeCommand.BeginUpdate();
			parent.Nodes.Clear();
			
			EquipmentConstants ecs = MyController.EquipmentModel.EquipmentConstants;
			for (int i=0; i < ecs.Count; i++)
			{
				VariableType var = ecs[i];
				parent.Nodes.Add(var.logicalName);
				parent.Nodes[i].Tag = var;
				parent.Nodes[i].ImageIndex = 5;
				parent.Nodes[i].SelectedImageIndex = 5;
				InitVariableMapping(parent.Nodes[i], var);
			}
			parent.ExpandAll();
			treeCommand.EndUpdate();
			
		}

		/// <summary>
		/// Same rebuild as InitStatusVariables, but for the data variables collection and under the
		/// third category node, with image 6.
		/// </summary>
		private void InitDataVariables(TreeNode parent)
		{
			treeCommand.BeginUpdate();
			parent.Nodes.Clear();
			
			DataVariables dvs = MyController.EquipmentModel.DataVariables;
			for (int i=0; i < dvs.Count; i++)
			{
				VariableType var = dvs[i];
				parent.Nodes.Add(var.logicalName);
				parent.Nodes[i].Tag = var;
				parent.Nodes[i].ImageIndex = 6;
				parent.Nodes[i].SelectedImageIndex = 6;
				InitVariableMapping(parent.Nodes[i], var);
			}
			parent.ExpandAll();
			treeCommand.EndUpdate();			
		}

		/// <summary>
		/// Builds the context menu for the node under the cursor, which a right-click selects. The
		/// Add submenu is cleared on every mouse release and refilled with the one item that fits
		/// the node kind.
		/// </summary>
		private void treeCommand_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// GetNodeAt returns null when the click lands on empty tree space; in that case no
			// menu is shown.
			TreeNode x = treeCommand.GetNodeAt(e.X, e.Y);
			mnuAdd.MenuItems.Clear();
			// Only a right click on a node selects it and opens the menu, and that selection then
			// fires treeCommand_AfterSelect.
			if (e.Button == MouseButtons.Right && x != null)
			{
				treeCommand.SelectedNode = x;
				// Category nodes carry string tags, while variable and mapping nodes give their
				// full type names through ToString. This depends on neither model type overriding
				// ToString. The root's "Root" tag falls to default, so it gets no menu.
				switch (x.Tag.ToString())
				{
					// On a category node, Add (menu item 0) is enabled and offers a new variable
					// of that kind; Delete (item 1) is disabled.
					case "SV":
						ctxVariable.MenuItems[0].Enabled = true;
						ctxVariable.MenuItems[1].Enabled = false;
						mnuAdd.MenuItems.AddRange(new MenuItem[] {
																	 this.mnuAddSV});
						// Show takes a point relative to this form, while e.X and e.Y are relative
						// to the tree, so the controller's offsets are added to place the menu
						// under the cursor.
						ctxVariable.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;
					case "EC":
						ctxVariable.MenuItems[0].Enabled = true;
						ctxVariable.MenuItems[1].Enabled = false;
						mnuAdd.MenuItems.AddRange(new MenuItem[] {
																	 this.mnuAddEC});
						ctxVariable.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;
					case "DV":
						ctxVariable.MenuItems[0].Enabled = true;
						ctxVariable.MenuItems[1].Enabled = false;
						mnuAdd.MenuItems.AddRange(new MenuItem[] {
																	 this.mnuAddDV});
						ctxVariable.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;
					// On a variable node both items are enabled: Add offers a new mapping value
					// and Delete removes the variable.
					case "Talratix.SecsToTool.ComponentModel.VariableType":
						ctxVariable.MenuItems[0].Enabled = true;
						ctxVariable.MenuItems[1].Enabled = true;
						mnuAdd.MenuItems.AddRange(new MenuItem[] {
																	 this.mnuMappingValue});
						ctxVariable.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;
					// On a mapping node only Delete is enabled, and the Add submenu stays empty
					// after the clear above.
					case "Talratix.SecsToTool.ComponentModel.MappingValue":
						ctxVariable.MenuItems[0].Enabled = false;
						ctxVariable.MenuItems[1].Enabled = true;
						ctxVariable.Show(this, new Point(e.X + MyController.XOffset, e.Y + MyController.YOffset));
						break;
					default:
						break;
				}
			}
		}

		private void treeCommand_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Selecting a category or the root matches neither branch, so the grid keeps showing
			// whatever it showed before.
			TreeNode x = e.Node;
			System.Console.WriteLine(x.Tag.ToString());
			if (x.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.VariableType")
			{
				// A variable's category is read from its parent node's text, which picks one of
				// the three grid builders.
				switch (x.Parent.Text)
				{
					case "Status Variables":
						InitSVGrid((VariableType)x.Tag);
						break;
					case "Constant Variables":
						InitECGrid((VariableType)x.Tag);
						break;
					case "Data Variables":
						InitDVGrid((VariableType)x.Tag);
						break;
					default:
						break;
				}
			}
			else if (x.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.MappingValue")
			{
				// A mapping node sits two levels below its category, so its grandparent's text
				// picks the grid.
				switch (x.Parent.Parent.Text)
				{
					case "Status Variables":
						InitSVMappingGrid((MappingValue)x.Tag);
						break;
					case "Constant Variables":
						InitECMappingGrid((MappingValue)x.Tag);
						break;
					case "Data Variables":
						InitDVMappingGrid((MappingValue)x.Tag);
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Clears the grid after a delete so the removed object is no longer on screen.
		/// </summary>
		private void PopulateEmptyGrid()
		{
			propertyGrid.SelectedObject = null;
		}

		/// <summary>
		/// Delete is enabled only for variable and mapping nodes. The first three branches match a
		/// variable by its parent category text; anything else is treated as a mapping value whose
		/// parent node holds the owning variable.
		/// </summary>
		private void mnuDelete_Click(object sender, System.EventArgs e)
		{
			TreeNode cnode = treeCommand.SelectedNode;
			// Each branch removes the object from the model and rebuilds that category's subtree,
			// then empties the grid.
			if (cnode.Parent.Text == "Status Variables")
			{
				DelEqptSV((VariableType)cnode.Tag);
				PopulateEmptyGrid();
			}
			else if (cnode.Parent.Text == "Constant Variables")
			{
				DelEqptEC((VariableType)cnode.Tag);
				PopulateEmptyGrid();
			}
			else if (cnode.Parent.Text == "Data Variables")
			{
				DelEqptDV((VariableType)cnode.Tag);
				PopulateEmptyGrid();
			}
			else
			{
				// The parent node's tag supplies the VariableType whose MappingValueCollection
				// holds the selected mapping.
				TreeNode parnode = cnode.Parent;
				if (cnode.Parent.Parent.Text == "Status Variables")
				{
					DelEqptSVMapping((VariableType)parnode.Tag, (MappingValue)cnode.Tag);
					PopulateEmptyGrid();				
				}
				else if (cnode.Parent.Parent.Text == "Constant Variables")
				{
					DelEqptECMapping((VariableType)parnode.Tag, (MappingValue)cnode.Tag);
					PopulateEmptyGrid();
				}
				else if (cnode.Parent.Parent.Text == "Data Variables")
				{
					DelEqptDVMapping((VariableType)parnode.Tag, (MappingValue)cnode.Tag);
					PopulateEmptyGrid();
				}
			}
		}

		/// <summary>
		/// Reached only from a variable node, because the Add Mapping Value item is offered nowhere
		/// else. The owning category is read from the parent's text.
		/// </summary>
		private void mnuMappingValue_Click(object sender, System.EventArgs e)
		{
			TreeNode cnode = treeCommand.SelectedNode;
			if (cnode.Parent.Text == "Status Variables")
			{
				AddEqpSVMapping((VariableType)cnode.Tag);
			}
			else if (cnode.Parent.Text == "Constant Variables")
			{
				AddEqpECMapping((VariableType)cnode.Tag);
			}
			else
			{
				// Any parent other than the status and constant categories is treated as the data
				// variables category.
				AddEqpDVMapping((VariableType)cnode.Tag);
			}
		}

		/// <summary>
		/// Shows a status variable in the grid through a PropertyBag with the properties "(Id)",
		/// "Logical Name" and "Type". These names must match the cases in sv_GetValue and
		/// sv_SetValue exactly, or the values are never read or written.
		/// </summary>
		private void InitSVGrid(VariableType var)
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(sv_GetValue);
			bag.SetValue += new PropertySpecEventHandler(sv_SetValue);
			bag.Properties.Add(new PropertySpec("(Id)", typeof(long), "Status Variables",
				"Status Variable Id"));		
			bag.Properties.Add(new PropertySpec("Logical Name", typeof(string), "Status Variables",
				"Logical name that represents the SVID"));
			bag.Properties.Add(new PropertySpec("Type", typeof(SECSFormats), "Status Variables",
				"SECS format type of the SVID"));

			// Tag is set before SelectedObject because the grid fetches values through
			// sv_GetValue, which casts propertyGrid.Tag to VariableType.
			propertyGrid.Tag = var;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Mapping grid with two string properties, which svMap_GetValue and svMap_SetValue resolve
		/// against the MappingValue kept in propertyGrid.Tag.
		/// </summary>
		private void InitSVMappingGrid(MappingValue map)
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(svMap_GetValue);
			bag.SetValue += new PropertySpecEventHandler(svMap_SetValue);
			bag.Properties.Add(new PropertySpec("Equipment Value", typeof(string), "Status Variables Mapping"));
			bag.Properties.Add(new PropertySpec("Logical Value", typeof(string), "Status Variables Mapping"));

			propertyGrid.Tag = map;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Adds a mapping value with placeholder text on both sides, opens it in the grid, and then
		/// rebuilds the status tree so the new node appears under its variable.
		/// </summary>
		private void AddEqpSVMapping(VariableType var)
		{
			MappingValue mval = new MappingValue();
			mval.toolValue = "MAPPING_VALUE";
			mval.logicalValue = "MAPPING_VALUE";
			var.MappingValueCollection.Add(mval);
			InitSVMappingGrid(mval);
			InitStatusVariables(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Reads from the object in propertyGrid.Tag rather than from the bag. An unknown property
		/// name leaves e.Value untouched.
		/// </summary>
		private void svMap_GetValue(object sender, PropertySpecEventArgs e)
		{	
			MappingValue mval = (MappingValue)propertyGrid.Tag;
		
			switch (e.Property.Name)
			{
				case "Equipment Value":
					e.Value = mval.toolValue;
					break;
				case "Logical Value":
					e.Value = mval.logicalValue;
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Unlike the variable setters, this one does no duplicate or empty check, so a mapping can
		/// hold any string.
		/// </summary>
		private void svMap_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode n = treeCommand.SelectedNode;
			MappingValue mval = (MappingValue)propertyGrid.Tag;
		
			switch (e.Property.Name)
			{
				case "Equipment Value":
					mval.toolValue = (string)e.Value;
					break;
				case "Logical Value":
					mval.logicalValue = (string)e.Value;
					break;
				default:
					break;
			}
			// Rebuilding the subtree makes the node text follow an edited logicalValue.
			InitStatusVariables(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Pre-increments the counter, so ids continue above the largest one seen. For example,
		/// counter 12 gives id 13 and the name NEW_SV_13. The new variable is added to the model
		/// before the tree is rebuilt, so it appears at the end of the category.
		/// </summary>
		private void mnuAddSV_Click(object sender, System.EventArgs e)
		{
			VariableType newVar = new VariableType();
			latestSvId++;
			newVar.id = latestSvId;
			newVar.logicalName = "NEW_SV_" + latestSvId.ToString();
			MyController.EquipmentModel.StatusVariables.Add(newVar);
			InitSVGrid(newVar);
			InitStatusVariables(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Removes the mapping from its variable's collection and rebuilds the status subtree,
		/// which drops the node.
		/// </summary>
		private void DelEqptSVMapping(VariableType var, MappingValue map)
		{
			var.MappingValueCollection.Remove(map);
			InitStatusVariables(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Removes the variable and its mappings from the model. latestSvId is not lowered, so the
		/// removed id is not handed out again by Add.
		/// </summary>
		private void DelEqptSV(VariableType var)
		{
			MyController.EquipmentModel.StatusVariables.Remove(var);
			InitStatusVariables(treeCommand.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Supplies grid values from the VariableType in propertyGrid.Tag; valueType appears as a
		/// SECSFormats value.
		/// </summary>
		private void sv_GetValue(object sender, PropertySpecEventArgs e)
		{
			VariableType cvar = (VariableType)propertyGrid.Tag;
			switch (e.Property.Name)
			{
				case "(Id)":
					e.Value = cvar.id;
					break;
				case "Logical Name":
					e.Value = cvar.logicalName;
					break;
				case "Type":
					e.Value = cvar.valueType;
					break;
				default:
					break;
			}		
		}

		/// <summary>
		/// Applies a grid edit in three steps: it rejects a value the controller reports as already
		/// present, then rejects a value whose text is empty, and only then writes the field. An
		/// early return leaves the model unchanged and skips the tree refresh.
		/// </summary>
		private void sv_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode n = treeCommand.SelectedNode;

			VariableType cvar = (VariableType)propertyGrid.Tag;
			// The controller gets both the property name and the new value, so each of the three
			// properties is checked, not only the id.
			if (MyController.IsSvIdExist(e.Property.Name, e.Value))
			{
				MessageBox.Show("Status Variable " + e.Property.Name + " already exists!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			
			// This test uses the value's text, so it applies to every property, and a blank
			// logical name is refused.
			if (e.Value.ToString() == string.Empty)
			{
				MessageBox.Show("Status Variable " + e.Property.Name + " cannot be left empty!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			else
			{
				switch (e.Property.Name)
				{
					case "(Id)":
						// The casts depend on the grid handing back the type declared in
						// InitSVGrid: long, string or SECSFormats.
						cvar.id = (long)e.Value;
						break;
					case "Logical Name":
						cvar.logicalName = (string)e.Value;
						break;
					case "Type":
						cvar.valueType = (SECSFormats)e.Value;
						break;
					default:
						break;
				}		
			}

			// This keeps the counter at or above every id typed in by hand. For example, entering
			// 50 while the counter is 13 makes the next added status variable 51.
			if (cvar.id > latestSvId) latestSvId = cvar.id;
			InitStatusVariables(treeCommand.Nodes[0].Nodes[0]);		
		
		}

		/// <summary>
		/// Equipment constant grid, built like InitSVGrid. Its property names must match
		/// ec_GetValue and ec_SetValue.
		/// </summary>
		private void InitECGrid(VariableType var)
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(ec_GetValue);
			bag.SetValue += new PropertySpecEventHandler(ec_SetValue);
			bag.Properties.Add(new PropertySpec("(Id)", typeof(long), "Equipment Constants",
				"Equipment constant Id"));		
			bag.Properties.Add(new PropertySpec("Logical Name", typeof(string), "Equipment Constants",
				"Logical name that represents the ECID"));
			bag.Properties.Add(new PropertySpec("Type", typeof(SECSFormats), "Equipment Constants",
				"SECS format type of the ECID"));

			propertyGrid.Tag = var;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Same scheme as mnuAddSV_Click, using latestEcId and the equipment constants collection,
		/// and refreshing the second category node.
		/// </summary>
		private void mnuAddEC_Click(object sender, System.EventArgs e)
		{
			VariableType newVar = new VariableType();
			latestEcId++;
			newVar.id = latestEcId;
			newVar.logicalName = "NEW_EC_" + latestEcId.ToString();
			MyController.EquipmentModel.EquipmentConstants.Add(newVar);
			InitECGrid(newVar);
			InitEquipmentConstants(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Equipment constant mapping grid, paired with ecMap_GetValue and ecMap_SetValue through
		/// propertyGrid.Tag.
		/// </summary>
		private void InitECMappingGrid(MappingValue map)
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(ecMap_GetValue);
			bag.SetValue += new PropertySpecEventHandler(ecMap_SetValue);
			bag.Properties.Add(new PropertySpec("Equipment Value", typeof(string), "Equipment Constants Mapping"));
			bag.Properties.Add(new PropertySpec("Logical Value", typeof(string), "Equipment Constants Mapping"));

			propertyGrid.Tag = map;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Adds a placeholder mapping to an equipment constant, opens it in the grid, and refreshes
		/// the constants subtree.
		/// </summary>
		private void AddEqpECMapping(VariableType var)
		{
			MappingValue mval = new MappingValue();
			mval.toolValue = "EC_MAPPING_VALUE";
			mval.logicalValue = "EC_MAPPING_VALUE";
			var.MappingValueCollection.Add(mval);
			InitECMappingGrid(mval);
			InitEquipmentConstants(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Reads the edited mapping's fields from propertyGrid.Tag, the same way svMap_GetValue
		/// does.
		/// </summary>
		private void ecMap_GetValue(object sender, PropertySpecEventArgs e)
		{	
			MappingValue mval = (MappingValue)propertyGrid.Tag;
		
			switch (e.Property.Name)
			{
				case "Equipment Value":
					e.Value = mval.toolValue;
					break;
				case "Logical Value":
					e.Value = mval.logicalValue;
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Writes mapping fields without validation, then refreshes the constants subtree so a
		/// changed logical value shows in the tree.
		/// </summary>
		private void ecMap_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode n = treeCommand.SelectedNode;
			MappingValue mval = (MappingValue)propertyGrid.Tag;
		
			switch (e.Property.Name)
			{
				case "Equipment Value":
					mval.toolValue = (string)e.Value;
					break;
				case "Logical Value":
					mval.logicalValue = (string)e.Value;
					break;
				default:
					break;
			}
			InitEquipmentConstants(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Removes the constant from the model. latestEcId keeps its value, so ids are not reused.
		/// </summary>
		private void DelEqptEC(VariableType var)
		{
			MyController.EquipmentModel.EquipmentConstants.Remove(var);
			InitEquipmentConstants(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Removes one mapping from the owning constant, then rebuilds the constants subtree.
		/// </summary>
		private void DelEqptECMapping(VariableType var, MappingValue map)
		{
			var.MappingValueCollection.Remove(map);
			InitEquipmentConstants(treeCommand.Nodes[0].Nodes[1]);
		}

		/// <summary>
		/// Grid values for an equipment constant, read from propertyGrid.Tag.
		/// </summary>
		private void ec_GetValue(object sender, PropertySpecEventArgs e)
		{
			VariableType cvar = (VariableType)propertyGrid.Tag;
			switch (e.Property.Name)
			{
				case "(Id)":
					e.Value = cvar.id;
					break;
				case "Logical Name":
					e.Value = cvar.logicalName;
					break;
				case "Type":
					e.Value = cvar.valueType;
					break;
				default:
					break;
			}		
		}

		/// <summary>
		/// Same check, reject and write order as sv_SetValue, with the duplicate test delegated to
		/// IsEcIdExist.
		/// </summary>
		private void ec_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode n = treeCommand.SelectedNode;

			VariableType cvar = (VariableType)propertyGrid.Tag;
			if (MyController.IsEcIdExist(e.Property.Name, e.Value))
			{
				MessageBox.Show("Equipment Constant " + e.Property.Name + " already exists!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			
			if (e.Value.ToString() == string.Empty)
			{
				MessageBox.Show("Equipment Constant " + e.Property.Name + " cannot be left empty!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			else
			{
				switch (e.Property.Name)
				{
					case "(Id)":
						cvar.id = (long)e.Value;
						break;
					case "Logical Name":
						cvar.logicalName = (string)e.Value;
						break;
					case "Type":
						cvar.valueType = (SECSFormats)e.Value;
						break;
					default:
						break;
				}		
			}

			// Raises latestEcId when a hand-entered id goes past it, so later added constants do
			// not collide with it.
			if (cvar.id > latestEcId) latestEcId = cvar.id;
			InitEquipmentConstants(treeCommand.Nodes[0].Nodes[1]);		
		}


		/// <summary>
		/// Data variable grid, built like InitSVGrid. Its property names must match dv_GetValue and
		/// dv_SetValue.
		/// </summary>
		private void InitDVGrid(VariableType var)
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(dv_GetValue);
			bag.SetValue += new PropertySpecEventHandler(dv_SetValue);
			bag.Properties.Add(new PropertySpec("(Id)", typeof(long), "Data Variables",
				"Data variable Id"));		
			bag.Properties.Add(new PropertySpec("Logical Name", typeof(string), "Data Variables",
				"Logical name that represents the DVID"));
			bag.Properties.Add(new PropertySpec("Type", typeof(SECSFormats), "Data Variables",
				"SECS format type of the DVID"));

			propertyGrid.Tag = var;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Same scheme as mnuAddSV_Click, using latestDvId and the data variables collection, and
		/// refreshing the third category node.
		/// </summary>
		private void mnuAddDV_Click(object sender, System.EventArgs e)
		{
			VariableType newVar = new VariableType();
			latestDvId++;
			newVar.id = latestDvId;
			newVar.logicalName = "NEW_DV_" + latestDvId.ToString();
			MyController.EquipmentModel.DataVariables.Add(newVar);
			InitDVGrid(newVar);
			InitDataVariables(treeCommand.Nodes[0].Nodes[2]);
		}

		/// <summary>
		/// Data variable mapping grid, paired with dvMap_GetValue and dvMap_SetValue through
		/// propertyGrid.Tag.
		/// </summary>
		private void InitDVMappingGrid(MappingValue map)
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(dvMap_GetValue);
			bag.SetValue += new PropertySpecEventHandler(dvMap_SetValue);
			bag.Properties.Add(new PropertySpec("Equipment Value", typeof(string), "Data Variables Mapping"));
			bag.Properties.Add(new PropertySpec("Logical Value", typeof(string), "Data Variables Mapping"));

			propertyGrid.Tag = map;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// Adds a placeholder mapping to a data variable, opens it in the grid, and refreshes the
		/// data variables subtree.
		/// </summary>
		private void AddEqpDVMapping(VariableType var)
		{
			MappingValue mval = new MappingValue();
			mval.toolValue = "DV_MAPPING_VALUE";
			mval.logicalValue = "DV_MAPPING_VALUE";
			var.MappingValueCollection.Add(mval);
			InitDVMappingGrid(mval);
			InitDataVariables(treeCommand.Nodes[0].Nodes[2]);
		}

		/// <summary>
		/// Reads the edited mapping's fields from propertyGrid.Tag; unknown names leave e.Value as
		/// it was.
		/// </summary>
		private void dvMap_GetValue(object sender, PropertySpecEventArgs e)
		{	
			MappingValue mval = (MappingValue)propertyGrid.Tag;
		
			switch (e.Property.Name)
			{
				case "Equipment Value":
					e.Value = mval.toolValue;
					break;
				case "Logical Value":
					e.Value = mval.logicalValue;
					break;
				default:
					break;
			}
		}
		
		/// <summary>
		/// Writes mapping fields without validation, then refreshes the data variables subtree.
		/// </summary>
		private void dvMap_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode n = treeCommand.SelectedNode;
			MappingValue mval = (MappingValue)propertyGrid.Tag;
		
			switch (e.Property.Name)
			{
				case "Equipment Value":
					mval.toolValue = (string)e.Value;
					break;
				case "Logical Value":
					mval.logicalValue = (string)e.Value;
					break;
				default:
					break;
			}
			InitDataVariables(treeCommand.Nodes[0].Nodes[2]);
		}

		/// <summary>
		/// Removes one mapping from the owning data variable, then rebuilds the data variables
		/// subtree.
		/// </summary>
		private void DelEqptDVMapping(VariableType var, MappingValue map)
		{
			var.MappingValueCollection.Remove(map);
			InitDataVariables(treeCommand.Nodes[0].Nodes[2]);
		}

		/// <summary>
		/// Removes the data variable from the model. latestDvId is not lowered.
		/// </summary>
		private void DelEqptDV(VariableType var)
		{
			MyController.EquipmentModel.DataVariables.Remove(var);
			InitDataVariables(treeCommand.Nodes[0].Nodes[2]);
		}

		/// <summary>
		/// Grid values for a data variable, read from propertyGrid.Tag.
		/// </summary>
		private void dv_GetValue(object sender, PropertySpecEventArgs e)
		{
			VariableType cvar = (VariableType)propertyGrid.Tag;
			switch (e.Property.Name)
			{
				case "(Id)":
					e.Value = cvar.id;
					break;
				case "Logical Name":
					e.Value = cvar.logicalName;
					break;
				case "Type":
					e.Value = cvar.valueType;
					break;
				default:
					break;
			}		
		}

		/// <summary>
		/// Same check, reject and write order as sv_SetValue, with the duplicate test delegated to
		/// IsDvIdExist.
		/// </summary>
		private void dv_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode n = treeCommand.SelectedNode;

			VariableType cvar = (VariableType)propertyGrid.Tag;
			if (MyController.IsDvIdExist(e.Property.Name, e.Value))
			{
				MessageBox.Show("Data Variable " + e.Property.Name + " already exists!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			
			if (e.Value.ToString() == string.Empty)
			{
				MessageBox.Show("Data Variable " + e.Property.Name + " cannot be left empty!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}
			else
			{
				switch (e.Property.Name)
				{
					case "(Id)":
						cvar.id = (long)e.Value;
						break;
					case "Logical Name":
						cvar.logicalName = (string)e.Value;
						break;
					case "Type":
						cvar.valueType = (SECSFormats)e.Value;
						break;
					default:
						break;
				}		
			}

			// Raises latestDvId when a hand-entered id goes past it, so later added data variables
			// do not collide with it.
			if (cvar.id > latestDvId) latestDvId = cvar.id;
			InitDataVariables(treeCommand.Nodes[0].Nodes[2]);		
		
		}

		#endregion
	}

}
