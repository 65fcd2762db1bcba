/*
 * A wizard step that shows the equipment model's alarms in a tree and edits the selected one in a
 * property grid. WizardActivated rebuilds the tree from the controller's model and seeds the
 * highest alarm id. Selecting an alarm node binds a fresh PropertyBag whose get and set handlers
 * read and write the ALID held in the grid's Tag. The right-click menu adds an alarm with the next
 * id or removes the selected one, and each change repopulates the tree from the model list.
 */
namespace Talratix.SecsToTool.Editor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Talratix.SecsToTool;
	using Talratix.SecsToTool.Editor.Controller;
	using Talratix.SecsToTool.ComponentModel;

	/// <summary>
	/// Wizard step for defining the alarm collection.
	/// </summary>
	public class Alarm : Microsoft.ApplicationBlocks.UIProcess.WindowsFormView, IWizardViewTransition {
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.TreeView treeReport;
		private System.Windows.Forms.MenuItem mnuAdd;
		private System.Drawing.Point Position;
		private System.Windows.Forms.ImageList tvImage;
		private System.Windows.Forms.MenuItem mnuDel;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenu ctxAlarm;
		private System.Windows.Forms.MenuItem mnuAddAlarm;

		/// <summary>
		/// Highest alarm id known to this view, used to number new alarms. If GetAlarmMaxId returns
		/// 12, the next Add creates id 13 named NEW_ALARM_13.
		/// </summary>
		private long latestALID;

		public Alarm() {
			InitializeComponent();
		}

		#region Window Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Alarm));
			this.lblTitle = new System.Windows.Forms.Label();
			this.treeReport = new System.Windows.Forms.TreeView();
			this.tvImage = new System.Windows.Forms.ImageList(this.components);
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.ctxAlarm = new System.Windows.Forms.ContextMenu();
			this.mnuAdd = new System.Windows.Forms.MenuItem();
			this.mnuAddAlarm = new System.Windows.Forms.MenuItem();
			this.mnuDel = new System.Windows.Forms.MenuItem();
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
			this.lblTitle.Text = "Step 7 - Defining Alarm Collection";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// treeReport
			// 
			this.treeReport.AllowDrop = true;
			this.treeReport.BackColor = System.Drawing.Color.White;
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
			this.propertyGrid.BackColor = System.Drawing.SystemColors.Control;
			this.propertyGrid.CommandsVisibleIfAvailable = true;
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Right;
			this.propertyGrid.LargeButtons = false;
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid.Location = new System.Drawing.Point(328, 72);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(464, 488);
			this.propertyGrid.TabIndex = 4;
			this.propertyGrid.Text = "propertyGrid1";
			this.propertyGrid.ViewBackColor = System.Drawing.Color.White;
			this.propertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// ctxAlarm
			// 
			this.ctxAlarm.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuAdd,
																					 this.mnuDel});
			// 
			// mnuAdd
			// 
			this.mnuAdd.Index = 0;
			this.mnuAdd.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.mnuAddAlarm});
			this.mnuAdd.Text = "&Add";
			// 
			// mnuAddAlarm
			// 
			this.mnuAddAlarm.Index = 0;
			this.mnuAddAlarm.Text = "&Alarm";
			this.mnuAddAlarm.Click += new System.EventHandler(this.mnuAddAlarm_Click);
			// 
			// mnuDel
			// 
			this.mnuDel.Index = 1;
			this.mnuDel.Text = "&Delete";
			this.mnuDel.Click += new System.EventHandler(this.mnuDelAlarm_Click);
			// 
			// Alarm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(792, 560);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.treeReport);
			this.Controls.Add(this.lblTitle);
			this.Name = "Alarm";
			this.Text = "Step 7 - Alarm Collection Definition";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}
		#endregion

		#region IWizardViewTransition Members
		//DoFinish
		public bool DoFinish() {
			return this.MyController.GenerateModel();
		}
		//DoCancel
		public bool DoCancel() {
			return this.MyController.CloseModel();
		}

		//DoNext
		public bool DoNext() {
			return true;
		}
		//SupportsFinish
		public bool SupportsFinish {
			get {return true;}
		}
		//SupportsCancel
		public bool SupportsCancel {
			get {return true;}
		}
		//WizardActivated
		public void WizardActivated() {
			// Without a model the tree and the id counter keep their previous contents.
			if(this.MyController.EquipmentModel != null) {
				this.InitAlarmTree();
				this.latestALID = this.MyController.GetAlarmMaxId();				
			}
		}
		//Do Back
		public bool DoBack() {
			return true;
		}
		#endregion

		// Init Alarm Tree
		private void InitAlarmTree() {
			this.treeReport.BeginUpdate();
			this.treeReport.Nodes.Clear();
			this.treeReport.Nodes.Add(new TreeNode("Alarm Collection"));
			// MouseUp matches this string tag to offer Add. Alarm nodes instead hold the ALID
			// object, and the handlers compare its ToString with the ALID type name.
			this.treeReport.Nodes[0].Tag = "Root";
			this.treeReport.Nodes[0].ImageIndex = 0;
			this.treeReport.Nodes[0].SelectedImageIndex=0;
			this.treeReport.Nodes[0].Expand();			
			this.PopulateAlarm(this.treeReport.Nodes[0]);
			this.treeReport.Nodes[0].ExpandAll();
			this.treeReport.EndUpdate();		
		}

		private void PopulateAlarm(TreeNode parent) {
			this.treeReport.BeginUpdate();
			// Clearing first keeps child index i in step with Alarms[i], so Nodes[i] right after
			// Add is the node just created.
			parent.Nodes.Clear();
			for( int i=0; i<this.MyController.EquipmentModel.Alarms.Count; i++) {
				ALID alarm = this.MyController.EquipmentModel.Alarms[i];
				parent.Nodes.Add(alarm.logicalName);
				parent.Nodes[i].Tag = alarm;
				parent.Nodes[i].ImageIndex = 1;
				parent.Nodes[i].SelectedImageIndex=1;
			}
			parent.ExpandAll();
			this.treeReport.EndUpdate();
		}

		//  Initialize Alarm Grid
		private void InitAlarmGrid(ALID alarm) {
			// The handlers switch on these PropertySpec names, so a name changed here must also
			// change in alarm_GetValue and alarm_SetValue.
			PropertyBag bag = new PropertyBag();
			bag.GetValue += new PropertySpecEventHandler(this.alarm_GetValue);
			bag.SetValue += new PropertySpecEventHandler(this.alarm_SetValue);
			bag.Properties.Add(new PropertySpec("(Id)", typeof(System.Int64), "Alarm Collection", "Alarm Id"));
			bag.Properties.Add(new PropertySpec("Logical Name", typeof(System.String), "Alarm Collection", "Logical name that represents the ALID"));
			bag.Properties.Add(new PropertySpec("Description", typeof(System.String), "Alarm Description", "Alarm descriptions"));

			// The Tag is set before SelectedObject because the grid reads values through
			// alarm_GetValue, which casts this Tag.
			this.propertyGrid.Tag = alarm;			
			this.propertyGrid.SelectedObject = bag;
		}

		private void alarm_GetValue(object sender, PropertySpecEventArgs e) {
			ALID alarm = (ALID)this.propertyGrid.Tag;
			switch (e.Property.Name) {
				case "(Id)":
					e.Value = alarm.id;
					break;
				case "Logical Name":
					e.Value = alarm.logicalName;
					break;
				case "Description":
					e.Value = alarm.description;
					break;
			}
		}

		private void alarm_SetValue(object sender, PropertySpecEventArgs e) {
			TreeNode node = this.treeReport.SelectedNode;
			ALID alarm = (ALID) this.propertyGrid.Tag;
			// The checks run before any write. On a rejected value the method returns, the ALID
			// keeps its old value, and the grid shows that value when it reads again.
			if(MyController.IsALIDExist(e.Property.Name, e.Value)) {
				MessageBox.Show("Alarm "+ e.Property.Name +" already exists!", "Talratix SecsHost Model Builder", 
					MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
			if( e.Property.Name == "(Id)" || e.Property.Name == "Logical Name") {
				if(e.Value.ToString() == String.Empty) {
					MessageBox.Show("Event "+ e.Property.Name +" cannot be left empty!", "Talratix SecsHost Model Builder", 
						MessageBoxButtons.OK, MessageBoxIcon.Warning );
					return;
				}
			}

			switch (e.Property.Name) {
				case "(Id)":
					// The cast holds because the "(Id)" spec declares Int64.
					alarm.id = (Int64)e.Value;
					break;
				case "Logical Name":
					alarm.logicalName = (string)e.Value;
					break;
				case "Description":
					alarm.description = (string)e.Value;
					break;
			}

			// Keeps new ids above any id typed by hand. If the counter is 13 and an alarm is set
			// to 50, the next Add gives 51.
			if(alarm.id > this.latestALID)
				this.latestALID = alarm.id;

			PopulateAlarm(this.treeReport.Nodes[0]);
		}
		
		private void treeReport_AfterSelect(object sender, TreeViewEventArgs e) {
			TreeNode node = e.Node;
			System.Console.WriteLine(node.Tag.ToString());
			// Only alarm nodes load the grid. Selecting the root leaves the grid showing whatever
			// it held before.
			switch (node.Tag.ToString()) {
				case "Talratix.SecsToTool.ComponentModel.ALID":
					InitAlarmGrid((ALID)node.Tag);
					break;
			}
		}

		private void treeReport_MouseUp(object sender, MouseEventArgs e) {
			// GetNodeAt gives null over empty space, so a right-click there opens no menu.
			TreeNode node = this.treeReport.GetNodeAt(e.X, e.Y);

			if(e.Button == MouseButtons.Right && node != null) {
				// The clicked node is selected and the menu follows it: Add only on the root,
				// Delete only on an alarm, and nothing for other tags.
				this.treeReport.SelectedNode = node;
				switch (node.Tag.ToString()) {
					case "Root":
						this.ctxAlarm.MenuItems[0].Enabled = true;
						this.ctxAlarm.MenuItems[0].MenuItems[0].Enabled = true;
						this.ctxAlarm.MenuItems[1].Enabled = false;
						this.ctxAlarm.Show(this, new Point(e.X+MyController.XOffset, e.Y+MyController.YOffset));
						break;
					case "Talratix.SecsToTool.ComponentModel.ALID":
						this.ctxAlarm.MenuItems[0].Enabled = false;
						this.ctxAlarm.MenuItems[0].MenuItems[0].Enabled = false;
						this.ctxAlarm.MenuItems[1].Enabled = true;
						this.ctxAlarm.Show(this, new Point(e.X+MyController.XOffset, e.Y+MyController.YOffset));
						break;
				}
			}
		}

		// Handle the Delete Event
		private void mnuDelAlarm_Click(object sender, System.EventArgs e) {
			TreeNode node = this.treeReport.SelectedNode;
			// The tag test guards the cast. With the root selected, Delete does nothing.
			if(node.Tag.ToString() == "Talratix.SecsToTool.ComponentModel.ALID") {
				ALID alarm = (ALID) node.Tag;
				this.MyController.EquipmentModel.Alarms.Remove(alarm);

				this.PopulateAlarm(this.treeReport.Nodes[0]);
				// The grid is emptied because its Tag still refers to the removed alarm.
				this.propertyGrid.SelectedObject = null;		
			}
		}

		// Controller
		private GenericController MyController {
			get { return (GenericController)Controller;}
		}

		// Assign the clicked report to the selected event
		private void onReportClicked(object sender, System.EventArgs e) {
			MenuItem item = (MenuItem) sender;
			string itemText = item.Text;
			// Expects text such as "[5] - RPT", which yields rptId "5" and logName "RPT". The
			// report is linked to the selected CEID only if it is not already there.
			string rptId = itemText.Substring(itemText.IndexOf('[')+1, itemText.IndexOf(']')-1);
			string logName = itemText.Substring(itemText.IndexOf("- ")+2);
			CEID ceid = (CEID)this.treeReport.SelectedNode.Tag;

			if(!MyController.IsReportExist(ceid, logName)) {
				RPTIDType rpt = MyController.QueryReport(Convert.ToInt64(rptId), logName);
				ceid.RPTIDCollection.Add(rpt);
			}
		}

		// Add Alarm
		private void mnuAddAlarm_Click(object sender, System.EventArgs e) {
			// The counter is raised before use, so the new id is one above the highest id known.
			this.latestALID ++;
			ALID alarm = new ALID();
			alarm.id = this.latestALID;
			alarm.logicalName = "NEW_ALARM_"+alarm.id.ToString();
			MyController.EquipmentModel.Alarms.Add(alarm);
			this.InitAlarmGrid(alarm);
			// The grid already shows the new alarm, but the rebuilt tree does not select its node.
			this.PopulateAlarm(this.treeReport.Nodes[0]);
		}
	}
}
