/*
 * Defines the XML-serializable model for remote commands (the S2F21 and S2F41 lists), status
 * variables, equipment constants, data variables, report and event definitions, and alarms. Every
 * serialized value sits in a public double-underscore field that carries the XmlSerializer
 * attribute, and a same-named property marked XmlIgnore wraps it for code. Child objects and lists
 * are created on first property read, so a read never yields null. List holders forward Add,
 * Remove, Clear, Count, the indexer and enumeration to a typed collection object. The id and
 * parameterType attributes each have a paired Specified flag that XmlSerializer checks before
 * writing the attribute.
 */
using System.Collections;
using System.Xml.Serialization;
using System.Xml.Schema;
namespace Talratix.SecsToTool.ComponentModel
{
	/// <summary>
	/// Root holding the two remote-command lists, written as qualified child elements named S2F21
	/// and S2F41.
	/// </summary>
	[XmlTypeAttribute(TypeName="RemoteCommand")]
	[System.SerializableAttribute()]
	public class RemoteCommand
	{
		/// <summary>
		/// Backing field that XmlSerializer writes as the S2F21 element; because IsNullable is
		/// false, the element is left out entirely while this field is null.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="S2F21", Type=typeof(S2F21), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public S2F21 __S2F21;
		/// <summary>
		/// Hidden from serialization so the same data is not written a second time through the
		/// property.
		/// </summary>
		[XmlIgnore]
		public S2F21 S2F21
		{
			get
			{
// Creating on read means that just reading this property makes an empty S2F21 element appear in
// the next serialized output, while a field that is never touched stays null and is omitted.
if (__S2F21 == null) __S2F21 = new S2F21();
				return __S2F21;
			}
			set
			{
				// The cast does nothing; null may be assigned, and the next read replaces it with
				// a fresh empty instance.
				__S2F21 = (S2F21)value;
			}
		}
		/// <summary>
		/// The same rule applies here: S2F41 is written only once this field is non-null, whether
		/// set directly or created by a property read.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="S2F41", Type=typeof(S2F41), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public S2F41 __S2F41;
		[XmlIgnore]
		public S2F41 S2F41
		{
			get
			{
if (__S2F41 == null) __S2F41 = new S2F41();
				return __S2F41;
			}
			set
			{
				__S2F41 = (S2F41)value;
			}
		}
	}
	/// <summary>
	/// Serialized as an ordinary class through its public field, since it implements no collection
	/// interface; the collection-style members here only forward to S2F21CommandCollection for code
	/// that uses them.
	/// </summary>
	[XmlTypeAttribute(TypeName="S2F21")]
	[System.SerializableAttribute()]
	public class S2F21
	{

		/// <summary>
		/// DispId -4 is the COM dispatch id for an enumerator, so COM clients can iterate this
		/// object. Enumerating goes through the property, which also creates the inner collection
		/// if it was still null.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.S2F21CommandCollection.GetEnumerator();
		}

		/// <summary>
		/// Passes the item to the inner collection and hands back whatever that collection's Add
		/// returns.
		/// </summary>
		public S2F21Command Add(S2F21Command obj)
		{
			return this.S2F21CommandCollection.Add(obj);
		}

		/// <summary>
		/// Read-only and hidden from serialization; index range checks are left to the inner
		/// collection.
		/// </summary>
		[XmlIgnore()]
		public S2F21Command this[int index]
		{
			get
			{
				return this.S2F21CommandCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.S2F21CommandCollection.Count;
			}
		}

		public void Clear()
		{
			this.S2F21CommandCollection.Clear();
		}

		/// <summary>
		/// Reads the item at the index first, then removes it by object rather than by position,
		/// and returns it. A failing index lookup ends the call before anything is removed.
		/// </summary>
		public S2F21Command Remove(int index)
		{
			S2F21Command __object = this.S2F21CommandCollection[index];
			this.S2F21CommandCollection.Remove(__object);
			return __object;
		}

		/// <summary>
		/// Takes any object with no type check and leaves the handling to the inner collection.
		/// </summary>
		public void Remove(object obj)
		{
			this.S2F21CommandCollection.Remove(obj);
		}

		/// <summary>
		/// The item type and element name on this field make each command a qualified S2F21Command
		/// element inside the S2F21 element.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="S2F21Command", Type=typeof(S2F21Command), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public S2F21CommandCollection __S2F21CommandCollection;
		[XmlIgnore()]
		public S2F21CommandCollection S2F21CommandCollection
		{
			get
			{
// A fresh empty collection is created here, so Count on a new S2F21 reads 0 rather than failing on
// null.
if (__S2F21CommandCollection == null) __S2F21CommandCollection = new S2F21CommandCollection();
				return __S2F21CommandCollection;
			}
			set
			{
				__S2F21CommandCollection = (S2F21CommandCollection)value;
			}
		}
	}
	/// <summary>
	/// A command described only by its name and logicalName string attributes, with no parameter
	/// list.
	/// </summary>
	[XmlTypeAttribute(TypeName="S2F21Command")]
	[System.SerializableAttribute()]
	public class S2F21Command
	{
		/// <summary>
		/// Written as an unqualified name attribute; a null value drops the attribute from the
		/// output.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="name", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __name;
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="logicalName", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __logicalName;
		[XmlIgnore]
		public string name
		{
			get
			{
				return __name;
			}
			set
			{
				__name = (string)value;
			}
		}
		[XmlIgnore]
		public string logicalName
		{
			get
			{
				return __logicalName;
			}
			set
			{
				__logicalName = (string)value;
			}
		}
		/// <summary>
		/// Starting both strings as empty means a new command writes name="" and logicalName=""
		/// instead of omitting them. Because XmlSerializer runs this constructor before reading, an
		/// input element missing either attribute also ends up with an empty string, not null.
		/// </summary>
		public S2F21Command()
		{
			this.name = string.Empty;
			this.logicalName = string.Empty;
		}
	}
	/// <summary>
	/// Same forwarding layout as S2F21, but its items are S2F41Command entries that each carry a
	/// parameter list.
	/// </summary>
	[XmlTypeAttribute(TypeName="S2F41")]
	[System.SerializableAttribute()]
	public class S2F41
	{

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.S2F41CommandCollection.GetEnumerator();
		}

		public S2F41Command Add(S2F41Command obj)
		{
			return this.S2F41CommandCollection.Add(obj);
		}

		[XmlIgnore()]
		public S2F41Command this[int index]
		{
			get
			{
				return this.S2F41CommandCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.S2F41CommandCollection.Count;
			}
		}

		public void Clear()
		{
			this.S2F41CommandCollection.Clear();
		}

		/// <summary>
		/// Works like S2F21.Remove(int): it looks up the item, removes it by object and returns it.
		/// </summary>
		public S2F41Command Remove(int index)
		{
			S2F41Command __object = this.S2F41CommandCollection[index];
			this.S2F41CommandCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.S2F41CommandCollection.Remove(obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="S2F41Command", Type=typeof(S2F41Command), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public S2F41CommandCollection __S2F41CommandCollection;
		[XmlIgnore()]
		public S2F41CommandCollection S2F41CommandCollection
		{
			get
			{
if (__S2F41CommandCollection == null) __S2F41CommandCollection = new S2F41CommandCollection();
				return __S2F41CommandCollection;
			}
			set
			{
				__S2F41CommandCollection = (S2F41CommandCollection)value;
			}
		}
	}
	/// <summary>
	/// A command with name and logicalName attributes and a list of CommandParameter child
	/// elements. It is both a record and a list holder, with its list members forwarding to
	/// CommandParameterCollection.
	/// </summary>
	[XmlTypeAttribute(TypeName="S2F41Command")]
	[System.SerializableAttribute()]
	public class S2F41Command
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="name", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __name;
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="logicalName", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __logicalName;

		/// <summary>
		/// Enumerates the command's parameters, not the command's own attributes.
		/// </summary>
		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.CommandParameterCollection.GetEnumerator();
		}

		public CommandParameter Add(CommandParameter obj)
		{
			return this.CommandParameterCollection.Add(obj);
		}

		[XmlIgnore()]
		public CommandParameter this[int index]
		{
			get
			{
				return this.CommandParameterCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.CommandParameterCollection.Count;
			}
		}

		public void Clear()
		{
			this.CommandParameterCollection.Clear();
		}

		public CommandParameter Remove(int index)
		{
			CommandParameter __object = this.CommandParameterCollection[index];
			this.CommandParameterCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.CommandParameterCollection.Remove(obj);
		}

		[XmlIgnore()]
		public string name
		{
			get
			{
				return __name;
			}
			set
			{
				__name = (string)value;
			}
		}
		[XmlIgnore()]
		public string logicalName
		{
			get
			{
				return __logicalName;
			}
			set
			{
				__logicalName = (string)value;
			}
		}
		/// <summary>
		/// Each parameter is written as a qualified CommandParameter element nested in this
		/// command's element.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="CommandParameter", Type=typeof(CommandParameter), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public CommandParameterCollection __CommandParameterCollection;
		[XmlIgnore()]
		public CommandParameterCollection CommandParameterCollection
		{
			get
			{
if (__CommandParameterCollection == null) __CommandParameterCollection = new CommandParameterCollection();
				return __CommandParameterCollection;
			}
			set
			{
				__CommandParameterCollection = (CommandParameterCollection)value;
			}
		}
		/// <summary>
		/// Strings start empty for the same reason as in S2F21Command. The parameter list is not
		/// created here; it appears on first read.
		/// </summary>
		public S2F41Command()
		{
			this.name = string.Empty;
			this.logicalName = string.Empty;
		}
	}
	/// <summary>
	/// One parameter, made of name and logicalName strings and a SECSFormats value written as the
	/// parameterType attribute.
	/// </summary>
	[XmlTypeAttribute(TypeName="CommandParameter")]
	[System.SerializableAttribute()]
	public class CommandParameter
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="name", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __name;
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="logicalName", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __logicalName;
		/// <summary>
		/// No DataType is given, so the enum is written by its XmlEnum name; for example, U4 is
		/// written as parameterType="U4".
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="parameterType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public SECSFormats __parameterType;
		/// <summary>
		/// XmlSerializer pairs this flag with __parameterType by name and writes the attribute only
		/// while the flag is true. Because the constructor already sets it true, a parameter read
		/// from XML without parameterType keeps the default Ascii and writes parameterType="Ascii"
		/// when saved again.
		/// </summary>
		[XmlIgnore()]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __parameterTypeSpecified;
		[XmlIgnore()]
		public string name
		{
			get
			{
				return __name;
			}
			set
			{
				__name = (string)value;
			}
		}
		[XmlIgnore()]
		public string logicalName
		{
			get
			{
				return __logicalName;
			}
			set
			{
				__logicalName = (string)value;
			}
		}
		[XmlIgnore()]
		public SECSFormats parameterType
		{
			get
			{
				return __parameterType;
			}
			// Assigning through the property also raises the Specified flag, so any set value is
			// written out. Assigning the field directly does not touch the flag.
			set
			{
				__parameterType = (SECSFormats)value;
				__parameterTypeSpecified = true;
			}
		}
		public CommandParameter()
		{
			this.name = string.Empty;
			this.logicalName = string.Empty;
			// The flag starts true, so even a parameter whose type is never set writes
			// parameterType, using the zero value Ascii.
			this.__parameterTypeSpecified = true;
		}
	}
	/// <summary>
	/// Holds status variable definitions of type VariableType, each written as a qualified SVID
	/// element. EquipmentConstants and DataVariables below repeat this layout with ECID and DVID
	/// element names over the same item and collection types.
	/// </summary>
	[XmlTypeAttribute(TypeName="StatusVariables")]
	[System.SerializableAttribute()]
	public class StatusVariables
	{

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.SVIDCollection.GetEnumerator();
		}

		public VariableType Add(VariableType obj)
		{
			return this.SVIDCollection.Add(obj);
		}

		[XmlIgnore()]
		public VariableType this[int index]
		{
			get
			{
				return this.SVIDCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.SVIDCollection.Count;
			}
		}

		public void Clear()
		{
			this.SVIDCollection.Clear();
		}

		/// <summary>
		/// Looks up the item and then removes it by object, as the other list holders do.
		/// </summary>
		public VariableType Remove(int index)
		{
			VariableType __object = this.SVIDCollection[index];
			this.SVIDCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.SVIDCollection.Remove(obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="SVID", Type=typeof(VariableType), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public VariableTypeCollection __SVIDCollection;
		[XmlIgnore()]
		public VariableTypeCollection SVIDCollection
		{
			get
			{
if (__SVIDCollection == null) __SVIDCollection = new VariableTypeCollection();
				return __SVIDCollection;
			}
			set
			{
				__SVIDCollection = (VariableTypeCollection)value;
			}
		}
	}
	/// <summary>
	/// Same layout as StatusVariables; only the element name changes, to ECID.
	/// </summary>
	[XmlTypeAttribute(TypeName="EquipmentConstants")]
	[System.SerializableAttribute()]
	public class EquipmentConstants
	{

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.ECIDCollection.GetEnumerator();
		}

		public VariableType Add(VariableType obj)
		{
			return this.ECIDCollection.Add(obj);
		}

		[XmlIgnore()]
		public VariableType this[int index]
		{
			get
			{
				return this.ECIDCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.ECIDCollection.Count;
			}
		}

		public void Clear()
		{
			this.ECIDCollection.Clear();
		}

		public VariableType Remove(int index)
		{
			VariableType __object = this.ECIDCollection[index];
			this.ECIDCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.ECIDCollection.Remove(obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="ECID", Type=typeof(VariableType), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public VariableTypeCollection __ECIDCollection;
		[XmlIgnore()]
		public VariableTypeCollection ECIDCollection
		{
			get
			{
if (__ECIDCollection == null) __ECIDCollection = new VariableTypeCollection();
				return __ECIDCollection;
			}
			set
			{
				__ECIDCollection = (VariableTypeCollection)value;
			}
		}
	}
	/// <summary>
	/// Same layout as StatusVariables, with items written as DVID elements.
	/// </summary>
	[XmlTypeAttribute(TypeName="DataVariables")]
	[System.SerializableAttribute()]
	public class DataVariables
	{

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.DVIDCollection.GetEnumerator();
		}

		public VariableType Add(VariableType obj)
		{
			return this.DVIDCollection.Add(obj);
		}

		[XmlIgnore()]
		public VariableType this[int index]
		{
			get
			{
				return this.DVIDCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.DVIDCollection.Count;
			}
		}

		public void Clear()
		{
			this.DVIDCollection.Clear();
		}

		public VariableType Remove(int index)
		{
			VariableType __object = this.DVIDCollection[index];
			this.DVIDCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.DVIDCollection.Remove(obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="DVID", Type=typeof(VariableType), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public VariableTypeCollection __DVIDCollection;
		[XmlIgnore()]
		public VariableTypeCollection DVIDCollection
		{
			get
			{
if (__DVIDCollection == null) __DVIDCollection = new VariableTypeCollection();
				return __DVIDCollection;
			}
			set
			{
				__DVIDCollection = (VariableTypeCollection)value;
			}
		}
	}
	/// <summary>
	/// Groups report definitions (RPTIDs) and event definitions (CEIDs) as two child elements. Each
	/// is created on first read and left out of the XML while it is null.
	/// </summary>
	[XmlTypeAttribute(TypeName="DataCollections")]
	[System.SerializableAttribute()]
	public class DataCollections
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="RPTIDs", Type=typeof(RPTIDs), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public RPTIDs __RPTIDs;
		[XmlIgnore]
		public RPTIDs RPTIDs
		{
			get
			{
if (__RPTIDs == null) __RPTIDs = new RPTIDs();
				return __RPTIDs;
			}
			set
			{
				__RPTIDs = (RPTIDs)value;
			}
		}
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="CEIDs", Type=typeof(CEIDs), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public CEIDs __CEIDs;
		[XmlIgnore]
		public CEIDs CEIDs
		{
			get
			{
if (__CEIDs == null) __CEIDs = new CEIDs();
				return __CEIDs;
			}
			set
			{
				__CEIDs = (CEIDs)value;
			}
		}
	}
	/// <summary>
	/// List holder for RPTIDType entries written as RPTID elements. CEID below reuses the same
	/// element name and item type for the reports attached to one event.
	/// </summary>
	[XmlTypeAttribute(TypeName="RPTIDs")]
	[System.SerializableAttribute()]
	public class RPTIDs
	{

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.RPTIDCollection.GetEnumerator();
		}

		public RPTIDType Add(RPTIDType obj)
		{
			return this.RPTIDCollection.Add(obj);
		}

		[XmlIgnore()]
		public RPTIDType this[int index]
		{
			get
			{
				return this.RPTIDCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.RPTIDCollection.Count;
			}
		}

		public void Clear()
		{
			this.RPTIDCollection.Clear();
		}

		public RPTIDType Remove(int index)
		{
			RPTIDType __object = this.RPTIDCollection[index];
			this.RPTIDCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.RPTIDCollection.Remove(obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="RPTID", Type=typeof(RPTIDType), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public RPTIDTypeCollection __RPTIDCollection;
		[XmlIgnore()]
		public RPTIDTypeCollection RPTIDCollection
		{
			get
			{
if (__RPTIDCollection == null) __RPTIDCollection = new RPTIDTypeCollection();
				return __RPTIDCollection;
			}
			set
			{
				__RPTIDCollection = (RPTIDTypeCollection)value;
			}
		}
	}
	/// <summary>
	/// List holder whose items are CEID elements, each of which carries its own report list.
	/// </summary>
	[XmlTypeAttribute(TypeName="CEIDs")]
	[System.SerializableAttribute()]
	public class CEIDs
	{

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.CEIDCollection.GetEnumerator();
		}

		public CEID Add(CEID obj)
		{
			return this.CEIDCollection.Add(obj);
		}

		[XmlIgnore()]
		public CEID this[int index]
		{
			get
			{
				return this.CEIDCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.CEIDCollection.Count;
			}
		}

		public void Clear()
		{
			this.CEIDCollection.Clear();
		}

		public CEID Remove(int index)
		{
			CEID __object = this.CEIDCollection[index];
			this.CEIDCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.CEIDCollection.Remove(obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="CEID", Type=typeof(CEID), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public CEIDCollection __CEIDCollection;
		[XmlIgnore()]
		public CEIDCollection CEIDCollection
		{
			get
			{
if (__CEIDCollection == null) __CEIDCollection = new CEIDCollection();
				return __CEIDCollection;
			}
			set
			{
				__CEIDCollection = (CEIDCollection)value;
			}
		}
	}
	/// <summary>
	/// One event, with a long id attribute, a logicalName attribute and its own RPTID child
	/// elements.
	/// </summary>
	[XmlTypeAttribute(TypeName="CEID")]
	[System.SerializableAttribute()]
	public class CEID
	{
		/// <summary>
		/// DataType long maps the attribute to the XML Schema long type, so the value is written as
		/// a plain decimal number.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="id", DataType="long", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public long __id;
		/// <summary>
		/// The Specified flag for __id; XmlSerializer writes the id attribute only while it is
		/// true.
		/// </summary>
		[XmlIgnore]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __idSpecified;
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="logicalName", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __logicalName;
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="RPTID", Type=typeof(RPTIDType), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public RPTIDTypeCollection __RPTIDCollection;

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.RPTIDCollection.GetEnumerator();
		}

		public RPTIDType Add(RPTIDType obj)
		{
			return this.RPTIDCollection.Add(obj);
		}

		[XmlIgnore()]
		public RPTIDType this[int index]
		{
			get
			{
				return this.RPTIDCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.RPTIDCollection.Count;
			}
		}

		public void Clear()
		{
			this.RPTIDCollection.Clear();
		}

		public RPTIDType Remove(int index)
		{
			RPTIDType __object = this.RPTIDCollection[index];
			this.RPTIDCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.RPTIDCollection.Remove(obj);
		}

		[XmlIgnore()]
		public long id
		{
			get
			{
				return __id;
			}
			// Setting id through the property marks it as specified; setting the field directly
			// does not.
			set
			{
				__id = (long)value;
				this.__idSpecified = true;
			}
		}
		[XmlIgnore()]
		public string logicalName
		{
			get
			{
				return __logicalName;
			}
			set
			{
				__logicalName = (string)value;
			}
		}
		[XmlIgnore()]
		public RPTIDTypeCollection RPTIDCollection
		{
			get
			{
if (__RPTIDCollection == null) __RPTIDCollection = new RPTIDTypeCollection();
				return __RPTIDCollection;
			}
			set
			{
				__RPTIDCollection = (RPTIDTypeCollection)value;
			}
		}
		/// <summary>
		/// With the flag set from the start, a new CEID writes id="0" until an id is assigned. An
		/// entry read from XML without an id attribute likewise keeps 0 with the flag still true.
		/// </summary>
		public CEID()
		{
			this.__idSpecified = true;
			this.logicalName = string.Empty;
		}
	}
	/// <summary>
	/// List holder for alarm definitions, each written as a qualified ALID element.
	/// </summary>
	[XmlTypeAttribute(TypeName="Alarms")]
	[System.SerializableAttribute()]
	public class Alarms
	{

		[System.Runtime.InteropServices.DispId(-4)]
		public IEnumerator GetEnumerator()
		{
			return this.ALIDCollection.GetEnumerator();
		}

		public ALID Add(ALID obj)
		{
			return this.ALIDCollection.Add(obj);
		}

		[XmlIgnore()]
		public ALID this[int index]
		{
			get
			{
				return this.ALIDCollection[index];
			}
		}

		[XmlIgnore()]
		public int Count
		{
			get
			{
				return this.ALIDCollection.Count;
			}
		}

		public void Clear()
		{
			this.ALIDCollection.Clear();
		}

		public ALID Remove(int index)
		{
			ALID __object = this.ALIDCollection[index];
			this.ALIDCollection.Remove(__object);
			return __object;
		}

		public void Remove(object obj)
		{
			this.ALIDCollection.Remove(obj);
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlElementAttribute(ElementName="ALID", Type=typeof(ALID), IsNullable=false, Form=XmlSchemaForm.Qualified)]
		public ALIDCollection __ALIDCollection;
		[XmlIgnore()]
		public ALIDCollection ALIDCollection
		{
			get
			{
if (__ALIDCollection == null) __ALIDCollection = new ALIDCollection();
				return __ALIDCollection;
			}
			set
			{
				__ALIDCollection = (ALIDCollection)value;
			}
		}
	}
	/// <summary>
	/// One alarm with id, logicalName and description attributes, using the same Specified-flag
	/// handling for id as CEID.
	/// </summary>
	[XmlTypeAttribute(TypeName="ALID")]
	[System.SerializableAttribute()]
	public class ALID
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="id", DataType="long", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public long __id;
		[XmlIgnore]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public bool __idSpecified;
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="logicalName", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __logicalName;
		/// <summary>
		/// This field is never initialized, so description stays null and is left out of the XML
		/// until a value is set. logicalName, by contrast, starts out empty.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[XmlAttributeAttribute(AttributeName="description", DataType="string", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public string __description;
		[XmlIgnore()]
		public long id
		{
			get
			{
				return __id;
			}
			set
			{
				__id = (long)value;
				this.__idSpecified = true;
			}
		}
		[XmlIgnore()]
		public string logicalName
		{
			get
			{
				return __logicalName;
			}
			set
			{
				__logicalName = (string)value;
			}
		}
		[XmlIgnore()]
		public string description
		{
			get
			{
				return __description;
			}
			set
			{
				__description = (string)value;
			}
		}
		/// <summary>
		/// The id is marked as specified from the start, so a new alarm writes id="0". Only
		/// logicalName is set to empty; description is left null.
		/// </summary>
		public ALID()
		{
			this.__idSpecified = true;
			this.logicalName = string.Empty;
		}
	}
}
