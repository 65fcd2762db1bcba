/*
 * Defines the report-definition step of a wizard. It shows the reports (RPTIDs) of the
 * controller's equipment model in a tree, with each report's variables beneath it, and shows a
 * property grid for the selected node. Each time the step is activated it rebuilds the context
 * menu from the model's status variable, equipment constant and data variable lists, rebuilds the
 * tree, and seeds the running report id. Menu actions change the model collections directly and
 * then repopulate the tree. Tree nodes carry their model object in Tag. The grid's Tag holds the
 * object that the property bag handlers read and write.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Talratix.SecsToTool.Editor
{
	/// <summary>
	/// Implements IWizardViewTransition, so the wizard host drives this view through
	/// WizardActivated, DoNext, DoBack, DoFinish and DoCancel.
	/// </summary>
	public class Report : Microsoft.ApplicationBlocks.UIProcess.WindowsFormView, IWizardViewTransition
	{
		#region Fields

		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.TreeView treeReport;
		private System.Windows.Forms.ContextMenu ctxReport;
		private System.Windows.Forms.MenuItem mnuAdd;
		private System.Windows.Forms.MenuItem mnuAddReport;
		private System.Windows.Forms.MenuItem mnuDelReport;		
		private System.Drawing.Point Position;
		private System.Windows.Forms.MenuItem mnuSV;
		private System.Windows.Forms.MenuItem mnuEC;
		private System.Windows.Forms.MenuItem mnuDV;
		private System.Windows.Forms.ImageList tvImage;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Highest report id handed out so far. It is seeded from the model in WizardActivated,
		/// incremented by each Add Report, and raised when the user types a larger id into the
		/// grid.
		/// </summary>
		private long latestReportId;
		#endregion

		#region Construtors

		public Report()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Report));
			this.lblTitle = new System.Windows.Forms.Label();
			this.treeReport = new System.Windows.Forms.TreeView();
			this.tvImage = new System.Windows.Forms.ImageList(this.components);
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.BackColor = System.Drawing.Color.Transparent;
			this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(0, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(792, 72);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "Step 5 - Report Definition";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			// 
			// treeReport
			// 
			this.treeReport.AllowDrop = true;
			this.treeReport.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.treeReport.FullRowSelect = true;
			this.treeReport.HotTracking = true;
			this.treeReport.ImageList = this.tvImage;
			this.treeReport.Location = new System.Drawing.Point(0, 72);
			this.treeReport.Name = "treeReport";
			this.treeReport.Size = new System.Drawing.Size(328, 488);
			this.treeReport.TabIndex = 3;
			this.treeReport.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeReport_MouseUp);
			this.treeReport.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeReport_AfterSelect);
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
			this.propertyGrid.TabIndex = 4;
			this.propertyGrid.Text = "propertyGrid1";
			this.propertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// Report
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(792, 560);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.treeReport);
			this.Controls.Add(this.lblTitle);
			this.Name = "Report";
			this.Text = "Report";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Report_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion

		#region Public Methods

		/// <summary>
		/// Finishing is allowed only if the controller succeeds in generating the model from the
		/// data edited across the wizard.
		/// </summary>
		public bool DoFinish()
		{
			return( MyController.GenerateModel() );
		}

		public bool DoCancel()
		{			
			return( MyController.CloseModel() );
		}

		/// <summary>
		/// Returns true with no validation, so the wizard can always move forward from this step.
		/// DoBack does the same for moving back.
		/// </summary>
		public bool DoNext()
		{
			return true;
		}

		public bool SupportsFinish
		{
			get{ return true;}
		}

		public bool SupportsCancel
		{
			get{ return true;}
		}

		/// <summary>
		/// Nothing is rebuilt while no equipment model is loaded. Otherwise the menu, the tree and
		/// the id counter are rebuilt each time, so they reflect the model's current variable lists
		/// and reports.
		/// </summary>
		public void WizardActivated()
		{
			if( MyController.EquipmentModel != null )
			{
				InitMenu();
				InitReportTree();
				// For example, if the model's largest report id is 7, the next report added gets
				// id 8 and the name NEW_REPORT_8.
				latestReportId = MyController.GetReportMaxId();
			}
		}

		public bool DoBack()
		{
			return true;
		}
		#endregion

		#region Functions

		/// <summary>
		/// The root node's Tag is the string "Root", not a model object. The mouse handler matches
		/// on that string to offer only Add Report here.
		/// </summary>
		private void InitReportTree()
		{
			treeReport.BeginUpdate();
			
			treeReport.Nodes.Clear();			
			treeReport.Nodes.Add( new TreeNode("Report Collection") );
			treeReport.Nodes[0].Tag = "Root";
			treeReport.Nodes[0].ImageIndex = 0;
			treeReport.Nodes[0].SelectedImageIndex = 0;
			treeReport.Nodes[0].Expand();
			PopulateReport( treeReport.Nodes[0] );
			treeReport.Nodes[0].ExpandAll();

			treeReport.EndUpdate();
		}

		/// <summary>
		/// Rebuilds every report node under the root from DataCollections.RPTIDs, in list order. It
		/// is called after any change to a report, so the tree never holds stale report names.
		/// </summary>
		private void PopulateReport( TreeNode parent )
		{
			treeReport.BeginUpdate();
			// Clearing first keeps the node indices equal to the list indices, so parent.Nodes[i]
			// below is the node just added for RPTIDs[i].
			parent.Nodes.Clear();

			for( int i=0; i < MyController.EquipmentModel.DataCollections.RPTIDs.Count; i++ )
			{
				ComponentModel.RPTIDType model = MyController.EquipmentModel.DataCollections.RPTIDs[i];
				parent.Nodes.Add( model.logicalName );
				parent.Nodes[i].Tag = model;
				// Image index 0 is the root, 1 is a report, and 2 to 4 are the variable kinds.
				parent.Nodes[i].ImageIndex = 1;
				parent.Nodes[i].SelectedImageIndex = 1;

				PopulateReportVariable( parent.Nodes[i], model );
			}

			parent.ExpandAll(); 
			treeReport.EndUpdate();
		}

		/// <summary>
		/// Rebuilds only one report's child nodes. This lets adding or deleting a variable refresh
		/// that report without touching the others.
		/// </summary>
		private void PopulateReportVariable( TreeNode parent, ComponentModel.RPTIDType report )
		{
			parent.Nodes.Clear();

			for( int i=0; i < report.ReportVariableCollection.Count ; i++ )
			{
				ComponentModel.ReportVariable model = report.ReportVariableCollection[i];
				parent.Nodes.Add( model.logicalName );
				parent.Nodes[i].Tag = model;

				// Status variables get image 2 and equipment constants get image 3. Data
				// variables, and any other type, fall through to image 4.
				if( model.varType == ComponentModel.SecsVariableType.StatusVariable )
				{
					parent.Nodes[i].ImageIndex = 2;
					parent.Nodes[i].SelectedImageIndex = 2;
				}
				else if( model.varType == ComponentModel.SecsVariableType.EquipmentConstant )
				{
					parent.Nodes[i].ImageIndex = 3;
					parent.Nodes[i].SelectedImageIndex = 3;
				}
				else
				{
					parent.Nodes[i].ImageIndex = 4;
					parent.Nodes[i].SelectedImageIndex = 4;
				}
				
			}

			parent.ExpandAll();
		}

		/// <summary>
		/// Shows the selected report in the grid as a dynamic property bag with an editable Id and
		/// Logical Name. Edits arrive through rpt_SetValue.
		/// </summary>
		private void InitReportGrid( ComponentModel.RPTIDType report )
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler( rpt_GetValue );
			bag.SetValue +=new PropertySpecEventHandler( rpt_SetValue  );

			bag.Properties.Add( new PropertySpec("(Id)",typeof(Int64),"Report Collection","Report Id") );
			bag.Properties.Add( new PropertySpec("Logical Name",typeof(string),"Report Collection","Logical name that represents the RPTID") );
			// Tag is set before SelectedObject. The grid asks rpt_GetValue for values as soon as
			// the bag is selected, and that handler reads the report from Tag.
			propertyGrid.Tag = report;
			propertyGrid.SelectedObject = bag;
		}

		/// <summary>
		/// The switch cases must match the names given to the PropertySpecs in InitReportGrid
		/// exactly. A property with any other name gets no value.
		/// </summary>
		private void rpt_GetValue( object sender, PropertySpecEventArgs e )
		{
			ComponentModel.RPTIDType report = (ComponentModel.RPTIDType)propertyGrid.Tag;

			switch( e.Property.Name )
			{
				case "(Id)":
					e.Value = report.id;
					break;
				case "Logical Name":
					e.Value = report.logicalName;
					break;
			}
		}

		/// <summary>
		/// Validates an edit from the grid and applies it to the report held in the grid's Tag. It
		/// then rebuilds the tree so a renamed report shows its new name.
		/// </summary>
		private void rpt_SetValue( object sender, PropertySpecEventArgs e )
		{		
			TreeNode parent = treeReport.SelectedNode;
			ComponentModel.RPTIDType report = (ComponentModel.RPTIDType)propertyGrid.Tag;

			// The controller is asked whether another report already uses this value for the
			// edited property. On a clash a warning is shown and the report is left unchanged.
			if( MyController.IsReportExist(e.Property.Name, e.Value) )
			{
				MessageBox.Show( "Report " + e.Property.Name + " already exists!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}

			if( e.Value.ToString() == string.Empty )
			{
				MessageBox.Show( "Report " + e.Property.Name + " cannot be left empty!", "Talratix SecsHost Model Builder", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}

			switch( e.Property.Name )
			{
				case "(Id)":
					report.id = (Int64)e.Value;
					break;
				case "Logical Name":
					report.logicalName = (string)e.Value;
					break;
			}

			// Keeps new report ids above any id typed by hand. For example, if latestReportId is 8
			// and the user sets an id to 20, the next Add Report gives 21.
			if( report.id > latestReportId )
			{
				latestReportId = report.id;
			}

			PopulateReport( treeReport.Nodes[0] );			
		}

		/// <summary>
		/// Report variables are shown read-only: every spec has ReadOnlyAttribute.Yes and no
		/// SetValue handler is attached. Variables change only through the Add and Delete menu
		/// items.
		/// </summary>
		private void InitReportVariableGrid( ComponentModel.ReportVariable var )
		{
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler( rptVar_GetValue );

			PropertySpec idSpec = new PropertySpec("(Id)",typeof(Int64),"Report Variables","Report variable Id");
			idSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			bag.Properties.Add( idSpec );
			PropertySpec nameSpec = new PropertySpec("Logical Name",typeof(string),"Report Variables","Logical name that represents the ECID/SVID/DVID");
			nameSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			bag.Properties.Add( nameSpec );
			PropertySpec typeSpec = new PropertySpec("Type",typeof(ComponentModel.SecsVariableType),"Report Variables","SECS format type of the ECID/SVID/DVID");
			typeSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			bag.Properties.Add( typeSpec );

			propertyGrid.Tag = var;
			propertyGrid.SelectedObject = bag;
		}
		
		private void rptVar_GetValue( object sender, PropertySpecEventArgs e )
		{
			ComponentModel.ReportVariable var = (ComponentModel.ReportVariable)propertyGrid.Tag;

			switch( e.Property.Name )
			{
				case "(Id)":
					e.Value = var.id;
					break;
				case "Logical Name":
					e.Value = var.logicalName;
					break;
				case "Type":
					e.Value = var.varType;
					break;
			}
		}


		#endregion

		#region Context Menu

		/// <summary>
		/// Disposes any previous menu and builds a new one on each activation. Add is item 0, with
		/// submenus Report, Status Variables, Equipment Constants and Data Variables at indices 0
		/// to 3. Delete is item 1. Other methods address items by these indices.
		/// </summary>
		private void InitMenu()
		{
			if( this.ctxReport != null )
				this.ctxReport.Dispose();
			this.ctxReport = new System.Windows.Forms.ContextMenu();
			this.mnuAdd = new System.Windows.Forms.MenuItem();
			this.mnuAddReport = new System.Windows.Forms.MenuItem();
			this.mnuSV = new System.Windows.Forms.MenuItem();
			this.mnuEC = new System.Windows.Forms.MenuItem();
			this.mnuDV = new System.Windows.Forms.MenuItem();
			this.mnuDelReport = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// ctxReport
			// 
			this.ctxReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuAdd,
																					  this.mnuDelReport});
			// 
			// mnuAdd
			// 
			this.mnuAdd.Index = 0;
			this.mnuAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mnuAddReport,
																				   this.mnuSV,
																				   this.mnuEC,
																				   this.mnuDV});
			this.mnuAdd.Text = "&Add";
			// 
			// mnuAddReport
			// 
			this.mnuAddReport.Index = 0;
			this.mnuAddReport.Text = "&Report";
			this.mnuAddReport.Click += new System.EventHandler(this.mnuAddReport_Click);
			// 
			// mnuSV
			// 
			this.mnuSV.Index = 1;
			this.mnuSV.MergeType = System.Windows.Forms.MenuMerge.Replace;
			this.mnuSV.Text = "&Status Variables";
			// 
			// mnuEC
			// 
			this.mnuEC.Index = 2;
			this.mnuEC.Text = "&Equipment Constants";
			// 
			// mnuDV
			// 
			this.mnuDV.Index = 3;
			this.mnuDV.Text = "&Data Variables";
			// 
			// mnuDelReport
			// 
			this.mnuDelReport.Index = 1;
			this.mnuDelReport.Text = "&Delete";
			this.mnuDelReport.Click += new System.EventHandler(this.mnuDelReport_Click);

			// The submenus must already be attached to mnuAdd at indices 1 to 3 before these
			// calls, because each one fills its submenu by index.
			InitEquipmentConstantsMenu();
			InitStatusVariableMenu();
			InitDataVariableMenu();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Adds one entry per status variable, with text in the form "[id] - logicalName". The
		/// click handler parses that text back into an id and a name.
		/// </summary>
		private void InitStatusVariableMenu()
		{
			ctxReport.MenuItems[0].MenuItems[1].MenuItems.Clear();
			
			for( int i = 0; i < MyController.EquipmentModel.StatusVariables.Count; i++ )
			{
				ComponentModel.VariableType model = MyController.EquipmentModel.StatusVariables[i];
				MenuItem menu = new MenuItem( "[" + model.id + "] - " + model.logicalName );
				menu.Visible = true;
				ctxReport.MenuItems[0].MenuItems[1].MenuItems.Add( menu );
				// After Clear, the item just added is at index i, so the handler is attached to
				// the right entry.
				ctxReport.MenuItems[0].MenuItems[1].MenuItems[i].Click += new EventHandler( onStatusVariableClicked );
			}
		}

		private void InitEquipmentConstantsMenu()
		{
			ctxReport.MenuItems[0].MenuItems[2].MenuItems.Clear();
			
			for( int i = 0; i < MyController.EquipmentModel.EquipmentConstants.Count; i++ )
			{
				ComponentModel.VariableType model = MyController.EquipmentModel.EquipmentConstants[i];
				ctxReport.MenuItems[0].MenuItems[2].MenuItems.Add( "[" + model.id + "] - " + model.logicalName );
				ctxReport.MenuItems[0].MenuItems[2].MenuItems[i].Click += new EventHandler( onEquipmentConstantClicked );
			}
		}


		private void InitDataVariableMenu()
		{
			ctxReport.MenuItems[0].MenuItems[3].MenuItems.Clear();
			
			for( int i = 0; i < MyController.EquipmentModel.DataVariables.Count; i++ )
			{
				ComponentModel.VariableType model = MyController.EquipmentModel.DataVariables[i];
				ctxReport.MenuItems[0].MenuItems[3].MenuItems.Add( "[" + model.id + "] - " + model.logicalName );
				ctxReport.MenuItems[0].MenuItems[3].MenuItems[i].Click += new EventHandler( onDataVariableClicked );
			}
		}

		/// <summary>
		/// Adds the clicked status variable to the report whose node was selected by the right
		/// click. That node is always a report, because the mouse handler enables this submenu only
		/// on report nodes.
		/// </summary>
		private void onStatusVariableClicked( object sender, EventArgs e )
		{
			MenuItem menu = (MenuItem)sender;
			string text = menu.Text;

			// This works because "[" is the first character. For example, for "[12] - TEMP" the
			// start is 1 and the length is 3 - 1 = 2, giving "12". The name is the text after the
			// first "- ", here "TEMP".
			string id = text.Substring( text.IndexOf("[")+1, text.IndexOf("]")-1 );
			string name = text.Substring( text.IndexOf("- ")+2 );

			ComponentModel.RPTIDType report = (ComponentModel.RPTIDType)treeReport.SelectedNode.Tag;
			
			// If the report already holds a status variable with this name, the click does
			// nothing. A different variable that reuses an id that is already present is rejected
			// with a warning.
			if( !MyController.IsVariableExist( report, name, ComponentModel.SecsVariableType.StatusVariable) )
			{
				ComponentModel.ReportVariable model = new ComponentModel.ReportVariable();
				model.id = Convert.ToInt64( id );
				model.logicalName = name;
				model.varType = ComponentModel.SecsVariableType.StatusVariable;			

				if( !MyController.IsReportVariableIdUnique( report, model.id ))
				{
					MessageBox.Show("Variable Id: "+model.id + " is already exists!","Talratix SecsHost Model Builder", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				report.ReportVariableCollection.Add( model );
				PopulateReportVariable( treeReport.SelectedNode, report );
			}
		}

		/// <summary>
		/// Same flow as the status variable handler, for the equipment constant entries. The id and
		/// name are parsed from "[id] - logicalName" and the variable is added only if its name and
		/// id are both new to the report.
		/// </summary>
		private void onEquipmentConstantClicked( object sender, EventArgs e )
		{
			MenuItem menu = (MenuItem)sender;
			string text = menu.Text;

			string id = text.Substring( text.IndexOf("[")+1, text.IndexOf("]")-1 );
			string name = text.Substring( text.IndexOf("- ")+2 );

			ComponentModel.RPTIDType report = (ComponentModel.RPTIDType)treeReport.SelectedNode.Tag;
			
			if( !MyController.IsVariableExist( report, name, ComponentModel.SecsVariableType.EquipmentConstant) )
			{
				ComponentModel.ReportVariable model = new ComponentModel.ReportVariable();
				model.id = Convert.ToInt64( id );
				model.logicalName = name;
				model.varType = ComponentModel.SecsVariableType.EquipmentConstant;			

				if( !MyController.IsReportVariableIdUnique( report, model.id ))
				{
					MessageBox.Show("Variable Id: "+model.id + " is already exists!","Talratix SecsHost Model Builder", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}

				report.ReportVariableCollection.Add( model );
				PopulateReportVariable( treeReport.SelectedNode, report );
			}
		}

		/// <summary>
		/// Same flow as the status variable handler, for the data variable entries. The new entry
		/// is stored with type DataVariable.
		/// </summary>
		private void onDataVariableClicked( object sender, EventArgs e )
		{
			MenuItem menu = (MenuItem)sender;
			string text = menu.Text;

			string id = text.Substring( text.IndexOf("[")+1, text.IndexOf("]")-1 );
			string name = text.Substring( text.IndexOf("- ")+2 );

			ComponentModel.RPTIDType report = (ComponentModel.RPTIDType)treeReport.SelectedNode.Tag;
			
			if( !MyController.IsVariableExist( report, name, ComponentModel.SecsVariableType.DataVariable) )
			{
				ComponentModel.ReportVariable model = new ComponentModel.ReportVariable();

				model.id = Convert.ToInt64( id );
				model.logicalName = name;
				model.varType = ComponentModel.SecsVariableType.DataVariable;			
	
				if( !MyController.IsReportVariableIdUnique( report, model.id ))
				{
					MessageBox.Show("Variable Id: "+model.id + " is already exists!","Talratix SecsHost Model Builder", MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
				
				report.ReportVariableCollection.Add( model );
				PopulateReportVariable( treeReport.SelectedNode, report );
				
			}
		}

		/// <summary>
		/// The node kind is found by comparing Tag.ToString() with full type names, which the
		/// default Object.ToString returns. Selecting the root matches neither case and leaves the
		/// grid as it was.
		/// </summary>
		private void treeReport_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode node = e.Node;
			Console.WriteLine(node.Tag.ToString());
			switch( node.Tag.ToString() )
			{
				case "Talratix.SecsToTool.ComponentModel.RPTIDType":
					InitReportGrid( (ComponentModel.RPTIDType)node.Tag );
					break;
				case "Talratix.SecsToTool.ComponentModel.ReportVariable":
					InitReportVariableGrid( (ComponentModel.ReportVariable)node.Tag );
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Right-clicking selects the node under the cursor first. The menu handlers then act on
		/// treeReport.SelectedNode. Clicks on empty space show no menu.
		/// </summary>
		private void treeReport_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode parent = treeReport.GetNodeAt( e.X, e.Y );
			if( e.Button == System.Windows.Forms.MouseButtons.Right && parent != null )
			{
				// The node under the cursor is selected, so the menu and its actions follow it.
				treeReport.SelectedNode = parent;
				switch( parent.Tag.ToString() )
				{
					case "Root":
						ctxReport.MenuItems[0].Enabled = true;
						ctxReport.MenuItems[0].MenuItems[0].Enabled = true;
						ctxReport.MenuItems[0].MenuItems[1].Enabled = false;
						ctxReport.MenuItems[0].MenuItems[2].Enabled = false;
						ctxReport.MenuItems[0].MenuItems[3].Enabled = false;
					
						ctxReport.MenuItems[1].Enabled = false;

						// e.X and e.Y are relative to the tree, but the menu is shown relative to
						// the form, so the controller's offsets are added to the position.
						ctxReport.Show( this, new System.Drawing.Point( e.X + MyController.XOffset, e.Y + MyController.YOffset ) );
						break;
					
					// On a report node, Add Report is disabled and the three variable submenus and
					// Delete are enabled.
					case "Talratix.SecsToTool.ComponentModel.RPTIDType":
						ctxReport.MenuItems[0].Enabled = true;
						ctxReport.MenuItems[0].MenuItems[0].Enabled = false;
						ctxReport.MenuItems[0].MenuItems[1].Enabled = true;
						ctxReport.MenuItems[0].MenuItems[2].Enabled = true;
						ctxReport.MenuItems[0].MenuItems[3].Enabled = true;
					
						ctxReport.MenuItems[1].Enabled = true;

						ctxReport.Show( this, new System.Drawing.Point( e.X + MyController.XOffset, e.Y + MyController.YOffset ) );
						break;
					// On a variable node the whole Add menu is disabled, so only Delete can be
					// used.
					case "Talratix.SecsToTool.ComponentModel.ReportVariable":	
						ctxReport.MenuItems[0].Enabled = false;
						ctxReport.MenuItems[1].Enabled = true;

						ctxReport.Show( this, new System.Drawing.Point( e.X + MyController.XOffset, e.Y + MyController.YOffset ) );
						break;
				}
				
			}
		}

		/// <summary>
		/// Removes the selected report from the model, or removes the selected variable from its
		/// parent report. The grid is then cleared because it was showing the removed object.
		/// </summary>
		private void mnuDelReport_Click(object sender, EventArgs e)
		{
			TreeNode node = treeReport.SelectedNode;
			
			if( node.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.RPTIDType" )
			{
				ComponentModel.RPTIDType model = (ComponentModel.RPTIDType)node.Tag;
				
				MyController.EquipmentModel.DataCollections.RPTIDs.Remove( model );
				PopulateReport( treeReport.Nodes[0] );
				propertyGrid.SelectedObject = null;
			}
			else if( node.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.ReportVariable" )
			{
				// The parent node's Tag is the owning report, since PopulateReportVariable places
				// variable nodes only under report nodes.
				TreeNode parent = node.Parent;
				ComponentModel.RPTIDType report = (ComponentModel.RPTIDType)parent.Tag;
				ComponentModel.ReportVariable var = (ComponentModel.ReportVariable)node.Tag;
				
				report.ReportVariableCollection.Remove( var );
				PopulateReportVariable( parent, report );
				propertyGrid.SelectedObject = null;
			}

		}

		/// <summary>
		/// Creates a report with the next id and a default name, adds it to the model, selects it
		/// in the grid and rebuilds the tree. The report is added to the model before
		/// PopulateReport runs, so the tree includes it.
		/// </summary>
		private void mnuAddReport_Click(object sender, EventArgs e)
		{
			ComponentModel.RPTIDType report = new ComponentModel.RPTIDType();
			latestReportId = latestReportId+1;

			report.id = latestReportId;
			report.logicalName = "NEW_REPORT_" + latestReportId;
						
			MyController.EquipmentModel.DataCollections.RPTIDs.Add( report );

			InitReportGrid( report );
			PopulateReport( treeReport.Nodes[0] );
		}


		#endregion

		private void Report_Load(object sender, System.EventArgs e)
		{
		
		}
		
		/// <summary>
		/// Casts the base view's Controller to GenericController. Every model read and write in
		/// this form goes through this property.
		/// </summary>
		private Controller.GenericController MyController
		{
			get{ return( (Controller.GenericController)Controller); }
		}
		
	}
}
