/*
 * Holds the settings for one HSMS connection and maps them to XML attributes through
 * XmlSerializer. The serializer reads and writes only the public double-underscore fields. The
 * same-named properties are marked XmlIgnore and exist for code. Each property setter that has a
 * matching Specified flag also raises that flag, so any value assigned through a property is
 * written out. The constructor assigns every default through the properties, so a new instance
 * serializes all eleven attributes.
 */
using System;
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Talratix.SecsToTool.ComponentModel
{
    /// <summary>
    /// The XML type name is fixed to HSMS, so renaming the class does not change the serialized
    /// form. Serializable also allows binary or remoting copies of the plain fields.
    /// </summary>
    [XmlTypeAttribute(TypeName="HSMS")]
    [Serializable]
    public class HSMS
    {
        /// <summary>
        /// These fields carry the actual values. They are public because XmlSerializer handles only
        /// public members, and they are marked Advanced to keep them out of ordinary IntelliSense
        /// lists.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="connectionMode", Form=XmlSchemaForm.Unqualified)]
        public HsmsConnectionMode __connectionMode;
        /// <summary>
        /// XmlSerializer treats a public bool named after a member plus "Specified" as that
        /// member's presence flag. When it is false, the attribute is left out of the output.
        /// Writing a field directly skips the flag; going through the property sets it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __connectionModeSpecified;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="linktestInterval", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __linktestInterval;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __linktestIntervalSpecified;
        /// <summary>
        /// String attributes have no Specified flag. XmlSerializer omits them only when the value
        /// is null, so an empty string is still written.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="localIPAddress", Form=XmlSchemaForm.Unqualified, DataType="string")]
        public string __localIPAddress;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="localPortNumber", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __localPortNumber;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __localPortNumberSpecified;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="remoteIPAddress", Form=XmlSchemaForm.Unqualified, DataType="string")]
        public string __remoteIPAddress;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="remotePortNumber", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __remotePortNumber;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __remotePortNumberSpecified;
        /// <summary>
        /// T3, T5, T6, T7 and T8 follow the HSMS timer naming: reply, connect separation, control
        /// transaction, not-selected and network intercharacter. The values are stored as plain
        /// ints with no unit conversion.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="T3Timeout", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __T3Timeout;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __T3TimeoutSpecified;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="T5Timeout", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __T5Timeout;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __T5TimeoutSpecified;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="T6Timeout", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __T6Timeout;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __T6TimeoutSpecified;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="T7Timeout", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __T7Timeout;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __T7TimeoutSpecified;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlAttribute(AttributeName="T8Timeout", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int __T8Timeout;
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [XmlIgnore]
        public Boolean __T8TimeoutSpecified;

        /// <summary>
        /// Every setter with a flag follows the same two steps: store the value, then mark it
        /// specified. Assigning the type's default value, such as 0, still causes it to be
        /// serialized.
        /// </summary>
        [XmlIgnore()]
        public HsmsConnectionMode connectionMode
        {
            get
            {
                return this.__connectionMode;
            }
            set
            {
                this.__connectionMode = value;
                this.__connectionModeSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public int linktestInterval
        {
            get { return this.__linktestInterval; }
            set
            {
                this.__linktestInterval = value;
                this.__linktestIntervalSpecified = true;
            }
        }

        /// <summary>
        /// This setter raises no flag because the string field has none. Whether the attribute
        /// appears depends only on whether the value is null.
        /// </summary>
        [XmlIgnoreAttribute()]
        public string localIPAddress
        {
            get { return this.__localIPAddress; }
            set
            {
                this.__localIPAddress = value;
            }
        }

        [XmlIgnoreAttribute()]
        public int localPortNumber
        {
            get { return this.__localPortNumber; }
            set
            {
                this.__localPortNumber = value;
                this.__localPortNumberSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public string remoteIPAddress
        {
            get { return this.__remoteIPAddress; }
            set
            {
                this.__remoteIPAddress = value;
            }
        }

        [XmlIgnoreAttribute()]
        public int remotePortNumber
        {
            get { return this.__remotePortNumber; }
            set
            {
                this.__remotePortNumber = value;
                this.__remotePortNumberSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public int T3Timeout
        {
            get { return this.__T3Timeout; }
            set
            {
                this.__T3Timeout = value;
                this.__T3TimeoutSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public int T5Timeout
        {
            get { return this.__T5Timeout; }
            set
            {
                this.__T5Timeout = value;
                this.__T5TimeoutSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public int T6Timeout
        {
            get { return this.__T6Timeout; }
            set
            {
                this.__T6Timeout = value;
                this.__T6TimeoutSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public int T7Timeout
        {
            get { return this.__T7Timeout; }
            set
            {
                this.__T7Timeout = value;
                this.__T7TimeoutSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public int T8Timeout
        {
            get { return this.__T8Timeout; }
            set
            {
                this.__T8Timeout = value;
                this.__T8TimeoutSpecified = true;
            }
        }

        /// <summary>
        /// XmlSerializer runs this parameterless constructor before it applies attributes. Any
        /// attribute missing from the XML therefore keeps the default set here, for example
        /// linktestInterval stays 60.
        /// </summary>
        public HSMS()
        {
            // Active mode in HSMS is the side that opens the TCP connection, which is why a remote
            // address and port are also given by default.
            this.connectionMode = HsmsConnectionMode.Active;
            this.linktestInterval = 60;
            this.localIPAddress = "127.0.0.1";
            this.localPortNumber = 5001;
            this.remoteIPAddress = "127.0.0.1";
            this.remotePortNumber = 5000;
            this.T3Timeout = 45;
            this.T5Timeout = 10;
            this.T6Timeout = 5;
            this.T7Timeout = 10;
            this.T8Timeout = 5;
        }
    }
}
