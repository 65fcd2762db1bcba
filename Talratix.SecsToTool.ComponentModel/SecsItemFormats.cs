#pragma warning disable 1591

namespace Talratix.SecsToTool.ComponentModel {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SecsItemFormats")]
    public class SecsItemFormats {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ackc5", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ackc5;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ackc5Specified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ackc7", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ackc7;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ackc7Specified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ackc7a", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ackc7a;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ackc7aSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ackc10", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ackc10;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ackc10Specified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="alid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __alid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __alidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="alcd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __alcd;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __alcdSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="altx", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __altx;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __altxSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="aled", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __aled;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __aledSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="attrid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __attrid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __attridSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ccode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ccode;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ccodeSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ceid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ceid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ceidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="cpname", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __cpname;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __cpnameSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="dataid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __dataid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __dataidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="dsper", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __dsper;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __dsperSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="errw7", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __errw7;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __errw7Specified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="loc", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __loc;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __locSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="mdln", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __mdln;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __mdlnSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="mid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __mid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __midSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="objid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __objid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __objidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="objspec", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __objspec;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __objspecSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="objtype", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __objtype;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __objtypeSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ppbody", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ppbody;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ppbodySpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ppid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ppid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ppidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="rcmd", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __rcmd;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rcmdSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="repgsz", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __repgsz;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __repgszSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="rptid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __rptid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rptidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="seqnum", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __seqnum;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __seqnumSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="softrev", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __softrev;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __softrevSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="text", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __text;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __textSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="tid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __tid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __tidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="totsmp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __totsmp;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __totsmpSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="trid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __trid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __tridSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="svid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __svid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __svidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ecid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ecid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ecidSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="ddid", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __ddid;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __ddidSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ackc5 {
            get {
                return this.__ackc5;
            }
            set {
                this.__ackc5 = value;
                this.__ackc5Specified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ackc7 {
            get {
                return this.__ackc7;
            }
            set {
                this.__ackc7 = value;
                this.__ackc7Specified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ackc7a {
            get {
                return this.__ackc7a;
            }
            set {
                this.__ackc7a = value;
                this.__ackc7aSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ackc10 {
            get {
                return this.__ackc10;
            }
            set {
                this.__ackc10 = value;
                this.__ackc10Specified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats alid {
            get {
                return this.__alid;
            }
            set {
                this.__alid = value;
                this.__alidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats alcd {
            get {
                return this.__alcd;
            }
            set {
                this.__alcd = value;
                this.__alcdSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats altx {
            get {
                return this.__altx;
            }
            set {
                this.__altx = value;
                this.__altxSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats aled {
            get {
                return this.__aled;
            }
            set {
                this.__aled = value;
                this.__aledSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats attrid {
            get {
                return this.__attrid;
            }
            set {
                this.__attrid = value;
                this.__attridSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ccode {
            get {
                return this.__ccode;
            }
            set {
                this.__ccode = value;
                this.__ccodeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ceid {
            get {
                return this.__ceid;
            }
            set {
                this.__ceid = value;
                this.__ceidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats cpname {
            get {
                return this.__cpname;
            }
            set {
                this.__cpname = value;
                this.__cpnameSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats dataid {
            get {
                return this.__dataid;
            }
            set {
                this.__dataid = value;
                this.__dataidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats dsper {
            get {
                return this.__dsper;
            }
            set {
                this.__dsper = value;
                this.__dsperSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats errw7 {
            get {
                return this.__errw7;
            }
            set {
                this.__errw7 = value;
                this.__errw7Specified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats loc {
            get {
                return this.__loc;
            }
            set {
                this.__loc = value;
                this.__locSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats mdln {
            get {
                return this.__mdln;
            }
            set {
                this.__mdln = value;
                this.__mdlnSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats mid {
            get {
                return this.__mid;
            }
            set {
                this.__mid = value;
                this.__midSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats objid {
            get {
                return this.__objid;
            }
            set {
                this.__objid = value;
                this.__objidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats objspec {
            get {
                return this.__objspec;
            }
            set {
                this.__objspec = value;
                this.__objspecSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats objtype {
            get {
                return this.__objtype;
            }
            set {
                this.__objtype = value;
                this.__objtypeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ppbody {
            get {
                return this.__ppbody;
            }
            set {
                this.__ppbody = value;
                this.__ppbodySpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ppid {
            get {
                return this.__ppid;
            }
            set {
                this.__ppid = value;
                this.__ppidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats rcmd {
            get {
                return this.__rcmd;
            }
            set {
                this.__rcmd = value;
                this.__rcmdSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats repgsz {
            get {
                return this.__repgsz;
            }
            set {
                this.__repgsz = value;
                this.__repgszSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats rptid {
            get {
                return this.__rptid;
            }
            set {
                this.__rptid = value;
                this.__rptidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats seqnum {
            get {
                return this.__seqnum;
            }
            set {
                this.__seqnum = value;
                this.__seqnumSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats softrev {
            get {
                return this.__softrev;
            }
            set {
                this.__softrev = value;
                this.__softrevSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats text {
            get {
                return this.__text;
            }
            set {
                this.__text = value;
                this.__textSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats tid {
            get {
                return this.__tid;
            }
            set {
                this.__tid = value;
                this.__tidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats totsmp {
            get {
                return this.__totsmp;
            }
            set {
                this.__totsmp = value;
                this.__totsmpSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats trid {
            get {
                return this.__trid;
            }
            set {
                this.__trid = value;
                this.__tridSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats svid {
            get {
                return this.__svid;
            }
            set {
                this.__svid = value;
                this.__svidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ecid {
            get {
                return this.__ecid;
            }
            set {
                this.__ecid = value;
                this.__ecidSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public SECSFormats ddid {
            get {
                return this.__ddid;
            }
            set {
                this.__ddid = value;
                this.__ddidSpecified = true;
            }
        }
        
        public SecsItemFormats() {
            this.ackc5 = SECSFormats.Binary;
            this.ackc7 = SECSFormats.Binary;
            this.ackc7a = SECSFormats.U1;
            this.ackc10 = SECSFormats.Binary;
            this.alid = SECSFormats.U4;
            this.alcd = SECSFormats.Binary;
            this.altx = SECSFormats.Ascii;
            this.aled = SECSFormats.Binary;
            this.attrid = SECSFormats.Ascii;
            this.ccode = SECSFormats.U2;
            this.ceid = SECSFormats.U4;
            this.cpname = SECSFormats.Ascii;
            this.dataid = SECSFormats.U4;
            this.dsper = SECSFormats.Ascii;
            this.errw7 = SECSFormats.Ascii;
            this.loc = SECSFormats.Binary;
            this.mdln = SECSFormats.Ascii;
            this.mid = SECSFormats.Ascii;
            this.objid = SECSFormats.Ascii;
            this.objspec = SECSFormats.Ascii;
            this.objtype = SECSFormats.Ascii;
            this.ppbody = SECSFormats.Binary;
            this.ppid = SECSFormats.Ascii;
            this.rcmd = SECSFormats.Ascii;
            this.repgsz = SECSFormats.U4;
            this.rptid = SECSFormats.U4;
            this.seqnum = SECSFormats.U2;
            this.softrev = SECSFormats.Ascii;
            this.text = SECSFormats.Ascii;
            this.tid = SECSFormats.Binary;
            this.totsmp = SECSFormats.U4;
            this.trid = SECSFormats.U4;
            this.svid = SECSFormats.U4;
            this.ecid = SECSFormats.U4;
            this.ddid = SECSFormats.U4;
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Logger")]
    public class Logger {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="secsLogEnabled", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __secsLogEnabled;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __secsLogEnabledSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="smlLogEnabled", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __smlLogEnabled;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __smlLogEnabledSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="rolloverOnMidnight", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rolloverOnMidnight;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rolloverOnMidnightSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="rolloverOnSize", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="boolean")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rolloverOnSize;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __rolloverOnSizeSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool secsLogEnabled {
            get {
                return this.__secsLogEnabled;
            }
            set {
                this.__secsLogEnabled = value;
                this.__secsLogEnabledSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool smlLogEnabled {
            get {
                return this.__smlLogEnabled;
            }
            set {
                this.__smlLogEnabled = value;
                this.__smlLogEnabledSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rolloverOnMidnight {
            get {
                return this.__rolloverOnMidnight;
            }
            set {
                this.__rolloverOnMidnight = value;
                this.__rolloverOnMidnightSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool rolloverOnSize {
            get {
                return this.__rolloverOnSize;
            }
            set {
                this.__rolloverOnSize = value;
                this.__rolloverOnSizeSpecified = true;
            }
        }
        
        public Logger() {
            this.secsLogEnabled = false;
            this.smlLogEnabled = false;
            this.rolloverOnMidnight = false;
            this.rolloverOnSize = false;
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Clock")]
    public class Clock {
        
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="timeFormat", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public TimeFormatType __timeFormat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __timeFormatSpecified;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public TimeFormatType timeFormat {
            get {
                return this.__timeFormat;
            }
            set {
                this.__timeFormat = value;
                this.__timeFormatSpecified = true;
            }
        }
        
        public Clock() {
            this.__timeFormatSpecified = true;
        }
    }
}

#pragma warning restore 1591
