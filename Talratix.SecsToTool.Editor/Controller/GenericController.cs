/*
 * Keeps an equipment model and its file name in the navigator's current state, and saves or
 * reloads that model as XML through SECsSerializer. Changes in the model's life (created, saved,
 * closed) are announced by raising UIPManager events with a new State whose CurrentView names the
 * change. The check helpers scan the model's collections one item at a time for a matching id or
 * logical name, and the max-id helpers return the highest id in a collection. Each helper reads
 * EquipmentModel and FileName back from the navigator state, so these must be set before saving or
 * scanning.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Talratix.SecsToTool.Common;
using Talratix.SecsToTool.ComponentModel;
using Talratix.SecsToTool.Editor;
using System.Xml;

namespace Talratix.SecsToTool.Editor.Controller
{
    public class GenericController : ControllerBase
    {
        /// <summary>
        /// Static, so every GenericController instance reads and writes the same MDI parent form.
        /// </summary>
        static Form mdiParent;

        public int XOffset = 5;
        public int YOffset = 66;

        public GenericController(Navigator navigator)
            : base(navigator)
        {

        }

        public Form MDIParent
        {
            set { mdiParent = value; }
            get { return mdiParent; }
        }

        public string FileName
        {
            // Nothing is cached here; the file name lives only in the navigator's current state
            // under the "filename" key.
            get { return (string)this.Navigator.CurrentState["filename"]; }
            set { this.Navigator.CurrentState["filename"] = value; }
        }

        public void NavigateNext()
        {
            // The navigate value is set on the current state before Navigate is called with the
            // same "next" value.
            this.Navigator.CurrentState.NavigateValue = "next";
            this.Navigator.Navigate("next");
        }

        public Equipment EquipmentModel
        {
            get { return (Equipment)this.Navigator.CurrentState["equipmentmodel"]; }
            set 
            {
                // The setter does three things in order: it stores the model in state, raises a
                // "ModelCreated" event, and then makes this instance UIPManager's controller.
                this.Navigator.CurrentState["equipmentmodel"] = value;

                State s = new State();
                s.CurrentView = "ModelCreated";
                UIPManager.InvokeEventHandlers(s);

                // This is assigned after the "ModelCreated" event has been raised, not before.
                UIPManager.Controller = this;

            }
        }

        #region General Methods

        /// <summary>
        /// Returns true only. Any failure in serializing is thrown again instead of returning
        /// false, so the "ModelGenerated" event and the confirmation box come only after the write
        /// has succeeded.
        /// </summary>
        public bool GenerateModel()
        {
            try
            {
                SECsSerializer ss = new SECsSerializer();
                // Writes the model currently held in state to the path currently held in state.
                ss.Serialize(this.EquipmentModel, this.FileName);

                State s = new State();
                s.CurrentView = "ModelGenerated";
                UIPManager.InvokeEventHandlers(s); 

                MessageBox.Show("Data has been saved!", "Talratix SecsHost Model Builder", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Information);

                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Raises only a "ModelClosed" event. The model and file name stay in state untouched.
        /// </summary>
        public bool CloseModel()
        {
            State s = new State();
            s.CurrentView = "ModelClosed";
            UIPManager.InvokeEventHandlers(s); 

            return true;
        }

        /// <summary>
        /// Loads the file named in state and deserializes its XML text. The result is returned but
        /// not stored back into EquipmentModel.
        /// </summary>
        public Equipment GetEquipmentModel()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(this.FileName);
            SECsSerializer ss = new SECsSerializer();
            return ss.Deserialize(doc.InnerXml);
        }

        /// <summary>
        /// Same as the overload above, but it reads the given path and does not touch the navigator
        /// state.
        /// </summary>
        public Equipment GetEquipmentModel(string filename)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filename);
            SECsSerializer ss = new SECsSerializer();
            return ss.Deserialize(doc.InnerXml);
        }

        /// <summary>
        /// A match needs both the logical name and the variable type. For example, a status
        /// variable and a data variable with the same name do not count as each other.
        /// </summary>
        public bool IsVariableExist(RPTIDType report, string svLogicalName, SecsVariableType varType)
        {

            for (int i = 0; i < report.ReportVariableCollection.Count; i++)
            {
                ReportVariable rv = report.ReportVariableCollection[i];
                if (rv.logicalName == svLogicalName && rv.varType == varType)
                    return true;
            }  

            return false;
        }

        /// <summary>
        /// The sense is inverted compared with the Is...Exist checks: true means no variable in the
        /// report uses this id. An empty report gives true.
        /// </summary>
        public bool IsReportVariableIdUnique(RPTIDType report, long id)
        {
            for (int i = 0; i < report.ReportVariableCollection.Count; i++)
            {
                ReportVariable rv = report.ReportVariableCollection[i];
                if (rv.id == id)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Looks only at the reports linked to the given event, and compares by logical name alone.
        /// </summary>
        public bool IsReportExist(CEID evt, string rptLogicalName)
        {
            for (int i = 0; i < evt.RPTIDCollection.Count; i++)
            {
                RPTIDType rpt = evt.RPTIDCollection[i];
                if (rpt.logicalName == rptLogicalName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// fieldName chooses the comparison. "(Id)" compares ids, and fieldValue must then be a
        /// boxed long, or the unboxing cast throws. "Logical Name" compares names. Any other field
        /// name never matches, so the result is false.
        /// </summary>
        public bool IsReportExist(string fieldName, object fieldValue)
        {
            for (int i = 0; i < EquipmentModel.DataCollections.RPTIDs.Count; i++)
            {
                RPTIDType rpt = EquipmentModel.DataCollections.RPTIDs[i];
                if (fieldName == "(Id)")
                {
                    if (rpt.id == (long)fieldValue)
                        return true;
                }
                else
                {
                    if ( fieldName == "Logical Name" && rpt.logicalName == (string)fieldValue)
                        return true;
                }

            }

            return false;
        }

        public bool IsCeIdExist(string fieldName, object fieldValue)
        {
            for (int i = 0; i < EquipmentModel.DataCollections.CEIDs.Count; i++)
            {
                CEID ce = EquipmentModel.DataCollections.CEIDs[i];
                if (fieldName == "(Id)")
                {
                    if (ce.id == (long)fieldValue)
                        return true;
                }
                else
                {
                    if (fieldName == "Logical Name" && ce.logicalName == (string)fieldValue)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same field rules as IsReportExist, applied to alarms.
        /// </summary>
        public bool IsALIDExist(string fieldName, object fieldValue)
        {
            for (int i = 0; i < EquipmentModel.Alarms.Count; i++)
            {
                ALID alid = EquipmentModel.Alarms[i];
                if (fieldName == "(Id)")
                {
                    if (alid.id == (long)fieldValue)
                        return true;
                }
                else
                {
                    if ( fieldName == "Logical Name" && alid.logicalName == (string)fieldValue)
                        return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Follows the same "(Id)" and "Logical Name" rules as IsReportExist, applied to the
        /// model's status variables.
        /// </summary>
        public bool IsSvIdExist(string fieldName, object fieldValue)
        {
            for (int i = 0; i < EquipmentModel.StatusVariables.Count; i++)
            {
                VariableType sv = EquipmentModel.StatusVariables[i];
                if (fieldName == "(Id)")
                {
                    if (sv.id == (long)fieldValue)
                        return true;
                }
                else
                {
                    if (fieldName == "Logical Name" && sv.logicalName == (string)fieldValue)
                        return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Follows the same field rules, applied to equipment constants.
        /// </summary>
        public bool IsEcIdExist(string fieldName, object fieldValue)
        {
            for (int i = 0; i < EquipmentModel.EquipmentConstants.Count; i++)
            {
                VariableType ec = EquipmentModel.EquipmentConstants[i];
                if (fieldName == "(Id)")
                {
                    if (ec.id == (long)fieldValue)
                        return true;
                }
                else
                {
                    if (fieldName == "Logical Name" && ec.logicalName == (string)fieldValue)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the same field rules, applied to data variables.
        /// </summary>
        public bool IsDvIdExist(string fieldName, object fieldValue)
        {
            for (int i = 0; i < EquipmentModel.DataVariables.Count; i++)
            {
                VariableType dv = EquipmentModel.DataVariables[i];
                if (fieldName == "(Id)")
                {
                    if (dv.id == (long)fieldValue)
                        return true;
                }
                else
                {
                    if ( fieldName == "Logical Name" && dv.logicalName == (string)fieldValue )
                        return true;
                }

            }

            return false;
        }

        /// <summary>
        /// Returns the first report whose id and logical name both match, or null if none does. A
        /// report that matches on id alone is not returned.
        /// </summary>
        public RPTIDType QueryReport(long rptId, string rptLogical)
        {
            for (int i = 0; i < EquipmentModel.DataCollections.RPTIDs.Count; i++)
            {
                RPTIDType rpt = EquipmentModel.DataCollections.RPTIDs[i];
                if (rpt.id == rptId && rpt.logicalName == rptLogical)
                {
                    return rpt;
                }
                
            }

            return null;
        }

        /// <summary>
        /// The maximum starts at 0, so an empty collection, or one whose ids are all zero or
        /// negative, gives 0. Event ids 3, 7 and 5 give 7.
        /// </summary>
        public long GetEventMaxId()
        {
            long maxId = 0;

            for (int i = 0; i < EquipmentModel.DataCollections.CEIDs.Count; i++)
            {
                CEID ce = EquipmentModel.DataCollections.CEIDs[i];

                if (ce.id > maxId)
                {
                    maxId = ce.id;
                }

            }

            return maxId;
        }

        /// <summary>
        /// Same scan as GetEventMaxId, over the model's alarms.
        /// </summary>
        public long GetAlarmMaxId()
        {
            long maxId = 0;

            for (int i = 0; i < EquipmentModel.Alarms.Count; i++)
            {
                ALID alarm = EquipmentModel.Alarms[i];
                if (alarm.id > maxId)
                {
                    maxId = alarm.id;
                }

            }

            return maxId;
        }

        /// <summary>
        /// Same scan as GetEventMaxId, over all reports in the model's data collections, not only
        /// those linked to one event.
        /// </summary>
        public long GetReportMaxId()
        {
            long maxId = 0;

            for (int i = 0; i < EquipmentModel.DataCollections.RPTIDs.Count; i++)
            {
                RPTIDType rpt = EquipmentModel.DataCollections.RPTIDs[i];
                if (rpt.id > maxId)
                {
                    maxId = rpt.id;
                }

            }

            return maxId;
        }

        /// <summary>
        /// Same scan, over status variables. Ids 10 and 12 give 12, and no variables give 0.
        /// </summary>
        public long GetSvMaxId()
        {
            long maxId = 0;

            for (int i = 0; i < EquipmentModel.StatusVariables.Count; i++)
            {
                VariableType sv = EquipmentModel.StatusVariables[i];
                if (sv.id > maxId)
                {
                    maxId = sv.id;
                }

            }

            return maxId;
        }

        /// <summary>
        /// Same scan, over equipment constants.
        /// </summary>
        public long GetEcMaxId()
        {
            long maxId = 0;

            for (int i = 0; i < EquipmentModel.EquipmentConstants.Count; i++)
            {
                VariableType ec = EquipmentModel.EquipmentConstants[i];
                if (ec.id > maxId)
                {
                    maxId = ec.id;
                }

            }

            return maxId;
        }

        /// <summary>
        /// Same scan, over data variables.
        /// </summary>
        public long GetDvMaxId()
        {
            long maxId = 0;

            for (int i = 0; i < EquipmentModel.DataVariables.Count; i++)
            {
                VariableType dv = EquipmentModel.DataVariables[i];
                if (dv.id > maxId)
                {
                    maxId = dv.id;
                }

            }

            return maxId;
        }

        #endregion
    }
}
