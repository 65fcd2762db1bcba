/*
 * Wizard step for editing the equipment model's collection events (CEIDs) and attaching reports
 * (RPTIDs) to them. On activation it rebuilds a context menu and a three-level tree (root, events,
 * attached reports) from the controller's model. Selecting a node loads a property-bag grid. The
 * grid's GetValue and SetValue handlers read and write whatever object is held in
 * propertyGrid.Tag. Menu actions add events, attach or remove reports and delete events by
 * changing the model directly, then rebuild the tree. The latestCEID field carries the id counter
 * between these handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;

using Microsoft.ApplicationBlocks.UIProcess;

using Talratix.SecsToTool.Editor.Controller;

namespace Talratix.SecsToTool.Editor {	
	/// <summary>
	/// Summary description for Event.
	/// </summary>
	public class Event : WindowsFormView ,IWizardViewTransition
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.TreeView treeReport;

		private System.Windows.Forms.ContextMenu ctxReport;
		private System.Windows.Forms.MenuItem mnuAdd;
		private System.Windows.Forms.MenuItem mnuAddReport;

		private Point Position;
		private System.Windows.Forms.ImageList tvImage;
		private System.Windows.Forms.MenuItem mnuAddEvent;
		private System.Windows.Forms.MenuItem mnuDel;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Highest event id known to this view. It is seeded from GetEventMaxId on activation and
		/// raised when an edited id exceeds it; each added event takes this value plus one.
		/// </summary>
		private long latestCEID;

		public Event()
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Event));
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
			this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(0, 0);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(792, 72);
			this.lblTitle.TabIndex = 1;
			this.lblTitle.Text = "Step 6 - Event Report Collection";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// treeReport
			// 
			this.treeReport.AllowDrop = true;
			this.treeReport.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
			// Event
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(792, 560);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.treeReport);
			this.Controls.Add(this.lblTitle);
			this.Name = "Event";
			this.Text = "Report";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
		#endregion

		public bool DoFinish()
		{
			// Finishing hands off to the controller's model generation, and its result decides
			// whether the wizard may finish.
			return MyController.GenerateModel();
		}

		public bool DoCancel()
		{
			return MyController.CloseModel();
		}

		public bool DoNext()
		{
			// No check is made before moving on, because grid edits and menu actions write into
			// the model as they happen.
			return true ;
		}

		public bool SupportsFinish
		{
			get { return true ; }
		}

		public bool SupportsCancel
		{
			get { return true ; }
		}

		public void WizardActivated()
		{
			// Without a loaded model nothing is built, so the tree and menu stay as they were.
			if (MyController.EquipmentModel != null)
			{
				// The menu is rebuilt on each activation so its report submenu matches the model's
				// current RPTID list.
				InitMenu();
				InitReportTree();
				latestCEID = MyController.GetEventMaxId();
			}
		}

		public bool DoBack()
		{
			return true ;
		}

		#region Bussiness Methods
		private void InitReportTree()
		{
			this.treeReport.BeginUpdate();
			
			// Clearing first makes repeated activations safe. The root's Tag is the string Root,
			// which the mouse handler matches to choose the root menu.
			this.treeReport.Nodes.Clear();
			this.treeReport.Nodes.Add(new TreeNode("Event Report Collection"));
			this.treeReport.Nodes[0].Tag = "Root" ;
			this.treeReport.Nodes[0].ImageIndex = 0 ;
			this.treeReport.Nodes[0].SelectedImageIndex = 0 ;
			this.treeReport.Nodes[0].Expand();

			PopulateEvent(this.treeReport.Nodes[0]);
			
			this.treeReport.Nodes[0].ExpandAll();

			this.treeReport.EndUpdate();
		}

		private void PopulateEvent(TreeNode parent)
		{
			this.treeReport.BeginUpdate();

			int count = 0 ;
			// Children are cleared before adding, so position count is always the node just added.
			parent.Nodes.Clear() ;
			foreach (Talratix.SecsToTool.ComponentModel.CEID evt in MyController.EquipmentModel.DataCollections.CEIDs)
			{
				parent.Nodes.Add(evt.logicalName);
				// The Tag holds the CEID object itself, which the selection, delete and report
				// handlers cast back.
				parent.Nodes[count].Tag = evt;
				parent.Nodes[count].ImageIndex = 1 ;
				parent.Nodes[count].SelectedImageIndex = 1 ;

				// Each event's attached reports become its child nodes, giving the tree its third
				// level.
				PopulateEventReport(parent.Nodes[count], evt);
				
				count++ ;
			}

			parent.ExpandAll();

			this.treeReport.EndUpdate();
		}

		private void PopulateEventReport(TreeNode parent,Talratix.SecsToTool.ComponentModel.CEID evt)
		{
			parent.Nodes.Clear();

			int count = 0 ;
			foreach (Talratix.SecsToTool.ComponentModel.RPTIDType report in evt.RPTIDCollection)
			{
				parent.Nodes.Add(report.logicalName);
				parent.Nodes[count].Tag = report;
				parent.Nodes[count].ImageIndex = 2 ;
				parent.Nodes[count].SelectedImageIndex = 2 ;

				count++ ;
			}
			parent.ExpandAll();
		}

		private void InitEventGrid(Talratix.SecsToTool.ComponentModel.CEID evt)
		{
			PropertyBag bag = new PropertyBag();

			bag.GetValue += new PropertySpecEventHandler(evt_GetValue);
			bag.SetValue += new PropertySpecEventHandler(evt_SetValue);

			// These specs only describe the rows. Values pass through the handlers by property
			// name, so these names must match the switch labels in evt_GetValue and evt_SetValue.
			bag.Properties.Add(new PropertySpec("(Id)", typeof(long), "Event Report Collection","Collection event Id (CEID)"));
			bag.Properties.Add(new PropertySpec("Logical Name", typeof(string), "Event Report Collection","Logical name that represents the CEID"));

			// The handlers cast propertyGrid.Tag, so Tag is set before SelectedObject gives the
			// grid something to read.
			propertyGrid.Tag = evt;
			propertyGrid.SelectedObject = bag;
		}

		private void evt_GetValue(object sender, PropertySpecEventArgs e)
		{
			Talratix.SecsToTool.ComponentModel.CEID evt = (Talratix.SecsToTool.ComponentModel.CEID) propertyGrid.Tag ;
			switch(e.Property.Name)
			{
				case "(Id)":
					e.Value = evt.id ;
				break;
				case "Logical Name":
					e.Value = evt.logicalName ;
				break ;
			}
		}

		private void evt_SetValue(object sender, PropertySpecEventArgs e)
		{
			TreeNode node = this.treeReport.SelectedNode ;
			Talratix.SecsToTool.ComponentModel.CEID evt = (Talratix.SecsToTool.ComponentModel.CEID) propertyGrid.Tag ;

			// The duplicate check runs first, for either property, by passing the property name
			// and new value to the controller. A rejected or empty value returns without touching
			// evt, so the model keeps its old value.
			if (MyController.IsCeIdExist(e.Property.Name,e.Value))
			{
				MessageBox.Show("Event " + e.Property.Name + " already exists!","Talratix SecsHost Model Builder",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return ;
			}
			else if (e.Value.ToString() == string.Empty)
			{
				MessageBox.Show("Event " + e.Property.Name + " cannot be left empty!","Talratix SecsHost Model Builder",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				return ;
			}
			else
			{
				switch(e.Property.Name)
				{
					case "(Id)":
						evt.id = (long) e.Value ;
					break;
					case "Logical Name":
						evt.logicalName = (string) e.Value ;
					break ;
				}

				// For example, with latestCEID at 10, setting an id of 25 raises it to 25, so the
				// next added event gets 26.
				if (evt.id > latestCEID)
					latestCEID = evt.id ;

				// The whole tree is rebuilt so a renamed event shows its new label.
				PopulateEvent(this.treeReport.Nodes[0]);
			}
		}

		private void InitEventReportGrid(Talratix.SecsToTool.ComponentModel.RPTIDType report)
		{
			PropertyBag bag = new PropertyBag();

			bag.GetValue += new PropertySpecEventHandler(rpt_GetValue);

			PropertySpec idSpec = new PropertySpec("(Id)", typeof(long), "Report","Report Id");
			// Both report rows are read-only and no SetValue handler is attached, so reports
			// cannot be edited from this step.
			idSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			bag.Properties.Add(idSpec);

			PropertySpec nameSpec = new PropertySpec("Logical Name", typeof(string), "Report","Logical name that represents the RPTID");
			nameSpec.Attributes = new Attribute[] { ReadOnlyAttribute.Yes };
			bag.Properties.Add(nameSpec);

			propertyGrid.Tag = report;
			propertyGrid.SelectedObject = bag;
		}

		private void rpt_GetValue(object sender, PropertySpecEventArgs e)
		{
			Talratix.SecsToTool.ComponentModel.RPTIDType rpt = (Talratix.SecsToTool.ComponentModel.RPTIDType) propertyGrid.Tag ;
			switch(e.Property.Name)
			{
				case "(Id)":
					e.Value = rpt.id ;
				break;
				case "Logical Name":
					e.Value = rpt.logicalName ;
				break ;
			}
		}

		#endregion

		#region User Access Methods
		private Talratix.SecsToTool.Editor.Controller.GenericController MyController
		{
			// Reaches the model and its helpers through the base view's controller.
			get { return (Talratix.SecsToTool.Editor.Controller.GenericController) base.Controller; }
		}

		private void InitMenu()
		{
			// The previous menu is disposed because a fresh one is built on each activation.
			if (this.ctxReport != null)
				this.ctxReport.Dispose();
			this.ctxReport = new System.Windows.Forms.ContextMenu();
			this.mnuAdd = new System.Windows.Forms.MenuItem();
			this.mnuAddEvent = new System.Windows.Forms.MenuItem();
			this.mnuAddReport = new System.Windows.Forms.MenuItem();
			this.mnuDel = new System.Windows.Forms.MenuItem();
			// 
			// ctxReport
			// 
			this.ctxReport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuAdd,
				this.mnuDel});
			// 
			// mnuAdd
			// 
			this.mnuAdd.Index = 0;
			// Add sits at index 0, with Event at 0 and Report Collection at 1 beneath it, and
			// Delete sits at 1. InitReportMenu and treeReport_MouseUp address items by these
			// positions.
			this.mnuAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this.mnuAddEvent,
				this.mnuAddReport});
			this.mnuAdd.Text = "&Add";
			// 
			// mnuAddEvent
			// 
			this.mnuAddEvent.Index = 0;
			this.mnuAddEvent.Text = "&Event";
			this.mnuAddEvent.Click += new EventHandler(mnuAddEvent_Click);
			// 
			// mnuAddReport
			// 
			this.mnuAddReport.Index = 1;
			// This item has no handler of its own; InitReportMenu fills its submenu with one
			// clickable entry per report.
			this.mnuAddReport.Text = "&Report Collection";

			// 
			// mnuDel
			// 
			this.mnuDel.Index = 1;
			this.mnuDel.Text = "&Delete";
			this.mnuDel.Click +=new EventHandler(mnuDelReport_Click);

			InitReportMenu();
		}

		private void InitReportMenu()
		{
			((MenuItem) ((MenuItem) this.ctxReport.MenuItems[0]).MenuItems[1]).MenuItems.Clear();
			// Each entry is labelled as [id] - name. For example, id 12 and name ALARM_RPT give
			// [12] - ALARM_RPT. onReportClicked parses this label back, so the format must stay in
			// step.
			for (int i=0;i<MyController.EquipmentModel.DataCollections.RPTIDs.Count;i++)
			{
				Talratix.SecsToTool.ComponentModel.RPTIDType report = MyController.EquipmentModel.DataCollections.RPTIDs[i] ;
				((MenuItem) ((MenuItem) ctxReport.MenuItems[0]).MenuItems[1]).MenuItems.Add("[" + report.id + "] - " +  report.logicalName);
				((MenuItem) ((MenuItem) ((MenuItem) ctxReport.MenuItems[0]).MenuItems[1]).MenuItems[i]).Click +=new EventHandler(onReportClicked);
			}
		}

		private void treeReport_MouseUp(object sender, MouseEventArgs e)
		{
			TreeNode node = this.treeReport.GetNodeAt(e.X, e.Y);
			if (e.Button == MouseButtons.Right && node != null)
			{
				// The clicked node is selected, so the menu and its actions follow it.
				this.treeReport.SelectedNode = node;
				// The Tag's ToString is compared with literal strings. The typed branches are
				// reached only when ToString yields the type's full name.
				if (node.Tag.ToString() == "Root")
				{
					// At the root, only Add > Event is offered.
					this.ctxReport.MenuItems[0].Enabled = true ;
					((MenuItem) ((MenuItem) this.ctxReport.MenuItems[0]).MenuItems[0]).Enabled = true;
					((MenuItem) ((MenuItem) this.ctxReport.MenuItems[0]).MenuItems[1]).Enabled = false;
					this.ctxReport.MenuItems[1].Enabled = false;

					// The click point is shifted by the controller's offsets before the menu is
					// shown on the form.
					this.ctxReport.Show(this,new Point(e.X + MyController.XOffset,e.Y + MyController.YOffset));
				}
				else if (node.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.CEID")
				{
					// On an event, reports can be attached and the event can be deleted.
					this.ctxReport.MenuItems[0].Enabled = true ;
					((MenuItem) ((MenuItem) this.ctxReport.MenuItems[0]).MenuItems[0]).Enabled = false;
					((MenuItem) ((MenuItem) this.ctxReport.MenuItems[0]).MenuItems[1]).Enabled = true;
					this.ctxReport.MenuItems[1].Enabled = true;
					this.ctxReport.Show(this,new Point(e.X + MyController.XOffset,e.Y + MyController.YOffset));
				}
				else if (node.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.RPTIDType")
				{
					// On a report, only Delete is offered. Add's subitems are left as they were
					// because the whole Add item is disabled.
					this.ctxReport.MenuItems[0].Enabled = false ;
					this.ctxReport.MenuItems[1].Enabled = true;
					this.ctxReport.Show(this,new Point(e.X + MyController.XOffset,e.Y + MyController.YOffset));
				}
				
			}
		}

		private void mnuDelReport_Click(object sender, EventArgs e)
		{
			TreeNode node = this.treeReport.SelectedNode ;
			// Removing the event from CEIDs also drops its report links, since they live inside
			// the event.
			if (node.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.CEID")
			{
				Talratix.SecsToTool.ComponentModel.CEID evt = (Talratix.SecsToTool.ComponentModel.CEID) node.Tag;
				MyController.EquipmentModel.DataCollections.CEIDs.Remove(evt);
				PopulateEvent(this.treeReport.Nodes[0]);
				// The grid is cleared so it no longer shows the removed object.
				propertyGrid.SelectedObject = (PropertyBag) null;
			}
			else if (node.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.RPTIDType")
			{
				// A report is only detached from its parent event's collection; it stays in the
				// model's RPTID list.
				TreeNode parent = node.Parent ;
				Talratix.SecsToTool.ComponentModel.CEID evt = (Talratix.SecsToTool.ComponentModel.CEID) parent.Tag;
				Talratix.SecsToTool.ComponentModel.RPTIDType rpt = (Talratix.SecsToTool.ComponentModel.RPTIDType) node.Tag ;
				evt.RPTIDCollection.Remove(rpt);
				PopulateEvent(this.treeReport.Nodes[0]);
				propertyGrid.SelectedObject = (PropertyBag) null;
			}
		}

		#endregion

		private void onReportClicked(object sender, EventArgs e)
		{
			MenuItem mnu = (MenuItem) sender ;

			string reportItem = mnu.Text ;
			// Tracing [12] - ALARM_RPT: the opening bracket is at index 0 and the closing one at
			// 3, so the substring starts at 1 with length 2, giving 12. The name is everything
			// after the hyphen and space.
			string reportId = reportItem.Substring(reportItem.IndexOf("[") + 1,reportItem.IndexOf("]") - 1);
			string reportName = reportItem.Substring(reportItem.IndexOf("- ") + 2);

			// The selected node is an event, because Report Collection is enabled only on event
			// nodes.
			Talratix.SecsToTool.ComponentModel.CEID rtn = (Talratix.SecsToTool.ComponentModel.CEID) this.treeReport.SelectedNode.Tag ;
			// A report is attached only when the controller finds none of that name already on the
			// event. QueryReport looks it up by the parsed id and name.
			if (!MyController.IsReportExist(rtn,reportName))
			{
				Talratix.SecsToTool.ComponentModel.RPTIDType report = MyController.QueryReport(Convert.ToInt64(reportId),reportName);
				rtn.RPTIDCollection.Add(report);

				// Only this event's children are rebuilt, not the whole tree.
				PopulateEventReport(this.treeReport.SelectedNode,rtn);
			}	
		}

		private void mnuAddEvent_Click(object sender, EventArgs e)
		{
			// For example, with latestCEID at 5, the new event gets id 6 and the name NEW_EVENT_6.
			this.latestCEID = this.latestCEID + 1 ;

			Talratix.SecsToTool.ComponentModel.CEID evt = new Talratix.SecsToTool.ComponentModel.CEID();
			evt.id = this.latestCEID ;
			evt.logicalName = "NEW_EVENT_" + evt.id.ToString();

			MyController.EquipmentModel.DataCollections.CEIDs.Add(evt);
			
			// The grid shows the new event at once, while the tree is rebuilt to list it.
			InitEventGrid(evt);
			PopulateEvent(this.treeReport.Nodes[0]);
		}

		private void treeReport_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode node = e.Node ;
			Console.WriteLine(node.Tag.ToString());

			// The root's string Tag matches neither case, so selecting the root leaves the grid
			// unchanged.
			switch (node.Tag.ToString())
			{
				case "Talratix.SecsToTool.ComponentModel.CEID":
					InitEventGrid((Talratix.SecsToTool.ComponentModel.CEID) node.Tag);				
				break ;
				case "Talratix.SecsToTool.ComponentModel.RPTIDType":
					InitEventReportGrid((Talratix.SecsToTool.ComponentModel.RPTIDType) node.Tag);			
				break ;
			}
		}
	}
}
