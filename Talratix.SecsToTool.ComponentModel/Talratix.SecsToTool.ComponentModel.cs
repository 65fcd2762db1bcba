/*
 * Defines an XML-serializable object model whose root element is Equipment, together with typed
 * list classes for its parts. Each entity class keeps its XML data in public double-underscore
 * fields, which XmlSerializer reads and writes. Matching XmlIgnore properties sit over those
 * fields, so each value is serialized only once. Properties that return child objects or lists
 * create an empty instance on first read, so callers never get null, but that read also makes the
 * child appear in later output. Boolean ...Specified fields tell XmlSerializer whether to write
 * the matching attribute; constructors and property setters set them to true.
 */
namespace Talratix.SecsToTool.ComponentModel {
    
    
    /// <summary>
    /// Typed wrapper over ArrayList for S2F21Command items. EditorBrowsable Advanced hides it from
    /// IntelliSense unless advanced members are shown. Type safety holds only through these
    /// members: code that holds the list as an ArrayList can still store any object, and the typed
    /// indexer then throws InvalidCastException when that entry is read.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class S2F21CommandCollection : System.Collections.ArrayList {
        
        /// <summary>
        /// Appends obj and returns the same reference, so a caller can add an item and keep
        /// configuring it in one expression. A null obj is stored as a null entry, and null is
        /// returned.
        /// </summary>
        public S2F21Command Add(S2F21Command obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        /// <summary>
        /// Creates a default S2F21Command, appends it through the typed Add and returns it. The new
        /// item is always the last element, at index Count - 1.
        /// </summary>
        public S2F21Command Add() {
            return this.Add(new S2F21Command());
        }
        
        /// <summary>
        /// Index may range from 0 to Count inclusive, and Count appends. Any other index throws
        /// ArgumentOutOfRangeException from ArrayList.
        /// </summary>
        public void Insert(int index, S2F21Command obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        /// <summary>
        /// Removes only the first entry that Equals obj, which is the same instance under default
        /// reference equality. If no entry matches, the list is left unchanged and no exception is
        /// raised.
        /// </summary>
        public void Remove(S2F21Command obj) {
            base.Remove(((object)(obj)));
        }
        
        /// <summary>
        /// Hides ArrayList's object indexer with a typed one. The getter casts, so an entry of
        /// another type placed through the base indexer throws InvalidCastException here. An index
        /// outside 0..Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public new S2F21Command this[int index] {
            get {
                return ((S2F21Command)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Same typed ArrayList pattern for MappingValue. This is the list that VariableType exposes
    /// and serializes as repeated MappingValue elements.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class MappingValueCollection : System.Collections.ArrayList {
        
        public MappingValue Add(MappingValue obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        /// <summary>
        /// Appends a MappingValue whose toolValue and logicalValue both start as empty strings, as
        /// its constructor sets them, and returns it for the caller to fill in.
        /// </summary>
        public MappingValue Add() {
            return this.Add(new MappingValue());
        }
        
        public void Insert(int index, MappingValue obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        /// <summary>
        /// MappingValue does not override Equals, so this removes the first entry that is this
        /// exact instance. A different object holding the same two strings is not matched.
        /// </summary>
        public void Remove(MappingValue obj) {
            base.Remove(((object)(obj)));
        }
        
        public new MappingValue this[int index] {
            get {
                return ((MappingValue)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed ArrayList of ALID items, with the same members and failure modes as the other
    /// collections here.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class ALIDCollection : System.Collections.ArrayList {
        
        public ALID Add(ALID obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        /// <summary>
        /// ALID needs an accessible parameterless constructor for this overload to compile. The new
        /// item is appended last and returned.
        /// </summary>
        public ALID Add() {
            return this.Add(new ALID());
        }
        
        public void Insert(int index, ALID obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(ALID obj) {
            base.Remove(((object)(obj)));
        }
        
        public new ALID this[int index] {
            get {
                return ((ALID)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed ArrayList of S2F41Command items, built the same way as S2F21CommandCollection.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class S2F41CommandCollection : System.Collections.ArrayList {
        
        public S2F41Command Add(S2F41Command obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        public S2F41Command Add() {
            return this.Add(new S2F41Command());
        }
        
        public void Insert(int index, S2F41Command obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(S2F41Command obj) {
            base.Remove(((object)(obj)));
        }
        
        /// <summary>
        /// The setter stores the value without any check. A null value is allowed, and later reads
        /// of that slot return null.
        /// </summary>
        public new S2F41Command this[int index] {
            get {
                return ((S2F41Command)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed ArrayList of CEID items. Duplicates are allowed, because Add never checks whether an
    /// equal item is already present.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class CEIDCollection : System.Collections.ArrayList {
        
        public CEID Add(CEID obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        public CEID Add() {
            return this.Add(new CEID());
        }
        
        /// <summary>
        /// Inserting shifts every element at or after index up by one. Any index a caller kept for
        /// those elements now points one slot too low.
        /// </summary>
        public void Insert(int index, CEID obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(CEID obj) {
            base.Remove(((object)(obj)));
        }
        
        public new CEID this[int index] {
            get {
                return ((CEID)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed ArrayList of ReportVariable. RPTIDType owns one of these and forwards its own Add,
    /// Count, indexer and Remove calls to it.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class ReportVariableCollection : System.Collections.ArrayList {
        
        public ReportVariable Add(ReportVariable obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        /// <summary>
        /// A new ReportVariable starts with id 0, varType at the enum's zero value, an empty
        /// logicalName and both Specified flags true. It therefore serializes with id="0" until
        /// assigned.
        /// </summary>
        public ReportVariable Add() {
            return this.Add(new ReportVariable());
        }
        
        public void Insert(int index, ReportVariable obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(ReportVariable obj) {
            base.Remove(((object)(obj)));
        }
        
        public new ReportVariable this[int index] {
            get {
                return ((ReportVariable)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed ArrayList of CommandParameter. Enumeration comes from ArrayList and yields items as
    /// object; a foreach that names CommandParameter casts each one.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class CommandParameterCollection : System.Collections.ArrayList {
        
        public CommandParameter Add(CommandParameter obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        public CommandParameter Add() {
            return this.Add(new CommandParameter());
        }
        
        public void Insert(int index, CommandParameter obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(CommandParameter obj) {
            base.Remove(((object)(obj)));
        }
        
        public new CommandParameter this[int index] {
            get {
                return ((CommandParameter)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed ArrayList of RPTIDType entries, each of which holds its own ReportVariableCollection.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class RPTIDTypeCollection : System.Collections.ArrayList {
        
        public RPTIDType Add(RPTIDType obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        /// <summary>
        /// The new RPTIDType starts with id 0 and an empty logicalName. It has no ReportVariable
        /// list until its collection is first read.
        /// </summary>
        public RPTIDType Add() {
            return this.Add(new RPTIDType());
        }
        
        public void Insert(int index, RPTIDType obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(RPTIDType obj) {
            base.Remove(((object)(obj)));
        }
        
        public new RPTIDType this[int index] {
            get {
                return ((RPTIDType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Typed ArrayList of VariableType entries, each carrying its own list of MappingValue pairs.
    /// </summary>
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Serializable()]
    public class VariableTypeCollection : System.Collections.ArrayList {
        
        public VariableType Add(VariableType obj) {
            base.Add(((object)(obj)));
            return obj;
        }
        
        public VariableType Add() {
            return this.Add(new VariableType());
        }
        
        public void Insert(int index, VariableType obj) {
            base.Insert(index, ((object)(obj)));
        }
        
        public void Remove(VariableType obj) {
            base.Remove(((object)(obj)));
        }
        
        public new VariableType this[int index] {
            get {
                return ((VariableType)(base[index]));
            }
            set {
                base[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Holds an id, a logicalName and an ordered list of ReportVariable items, and behaves as a
    /// list itself by forwarding enumeration, Add, indexing, Count, Clear and Remove to
    /// ReportVariableCollection. Each forwarding member goes through the lazy property, so all of
    /// them work on a fresh instance and allocate the list on first use.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(TypeName="RPTIDType")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class RPTIDType {
        
        /// <summary>
        /// Written as the xs:long attribute id. XmlSerializer pairs this field with __idSpecified
        /// through the member-name-plus-Specified convention.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long __id;
        
        /// <summary>
        /// When false, XmlSerializer omits the id attribute. The constructor and the id setter both
        /// set it true, so id is written even while it is still 0, unless code clears this flag.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        /// <summary>
        /// Written as the logicalName attribute. A null value omits the attribute; an empty string
        /// writes logicalName="".
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="logicalName", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __logicalName;
        
        /// <summary>
        /// XmlElement on a collection makes each ReportVariable a repeated child element named
        /// ReportVariable, directly under this element with no wrapper. A null field or an empty
        /// list writes no children.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Type=typeof(ReportVariable), ElementName="ReportVariable", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ReportVariableCollection __ReportVariableCollection;
        
        /// <summary>
        /// DispId -4 is the COM DISPID_NEWENUM slot, which lets COM clients enumerate the object.
        /// C# foreach also works because the type exposes a public GetEnumerator. The enumerator is
        /// ArrayList's, so changing the list during enumeration makes the next MoveNext throw
        /// InvalidOperationException.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.ReportVariableCollection.GetEnumerator();
        }
        
        /// <summary>
        /// Appends through the typed collection and returns the same object it was given.
        /// </summary>
        public ReportVariable Add(ReportVariable obj) {
            return this.ReportVariableCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public ReportVariable this[int index] {
            get {
                return this.ReportVariableCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return this.ReportVariableCollection.Count;
            }
        }
        
        /// <summary>
        /// Empties the list but keeps the same collection instance, so any reference a caller holds
        /// to it sees the change.
        /// </summary>
        public void Clear() {
            this.ReportVariableCollection.Clear();
        }
        
        /// <summary>
        /// Reads the item at index, then removes it by value with ArrayList.Remove, which drops the
        /// first entry equal to it. If the same instance also sits at a lower index, that earlier
        /// entry is the one removed. An invalid index throws before anything changes.
        /// </summary>
        public ReportVariable Remove(int index) {
            ReportVariable obj = this.ReportVariableCollection[index];
            this.ReportVariableCollection.Remove(obj);
            return obj;
        }
        
        /// <summary>
        /// Accepts any object; the cast calls ArrayList.Remove(object) directly. Objects not in the
        /// list, including objects of other types, are ignored.
        /// </summary>
        public void Remove(object obj) {
            ((System.Collections.ArrayList)(this.ReportVariableCollection)).Remove(obj);
        }
        
        /// <summary>
        /// The setter also sets __idSpecified, so assigning even 0 marks id for output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public long id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string logicalName {
            get {
                return this.__logicalName;
            }
            set {
                this.__logicalName = value;
            }
        }
        
        /// <summary>
        /// Lazy accessor that never returns null: the first read creates and stores an empty list.
        /// Setting null is allowed, and the next read replaces it with a new empty list. Setting a
        /// list stores that same instance, which is then shared with the caller.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public ReportVariableCollection ReportVariableCollection {
            get {
                if ((this.__ReportVariableCollection == null)) {
                    this.__ReportVariableCollection = new ReportVariableCollection();
                }
                return this.__ReportVariableCollection;
            }
            set {
                this.__ReportVariableCollection = value;
            }
        }
        
        /// <summary>
        /// Marks id as specified and sets logicalName to an empty string, so a new RPTIDType
        /// serializes as id="0" logicalName="". XmlSerializer runs this constructor before applying
        /// values read from XML, so any attribute missing from the input keeps these defaults.
        /// </summary>
        public RPTIDType() {
            this.__idSpecified = true;
            this.logicalName = System.String.Empty;
        }
    }
    
    /// <summary>
    /// Leaf record with a long id, a SecsVariableType varType and a logicalName, all written as
    /// attributes. It has no child elements.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(TypeName="ReportVariable")]
    public class ReportVariable {
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long __id;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        /// <summary>
        /// Written as the varType attribute using the enum member's name. The field holds the
        /// enum's zero value until the property is set.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="varType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SecsVariableType __varType;
        
        /// <summary>
        /// Follows the same Specified convention as __idSpecified: false omits varType from the
        /// output. The constructor sets it true, so the zero value is written unless this flag is
        /// cleared.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __varTypeSpecified;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="logicalName", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __logicalName;
        
        /// <summary>
        /// Setting id through this property also sets __idSpecified. Writing __id directly does
        /// not.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public long id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        
        /// <summary>
        /// Like id, this setter marks the value as specified. Assigning __varType directly leaves
        /// the flag as it was.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public SecsVariableType varType {
            get {
                return this.__varType;
            }
            set {
                this.__varType = value;
                this.__varTypeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string logicalName {
            get {
                return this.__logicalName;
            }
            set {
                this.__logicalName = value;
            }
        }
        
        /// <summary>
        /// Both Specified flags start true and logicalName starts empty, so a new instance writes
        /// all three attributes: id, varType and logicalName.
        /// </summary>
        public ReportVariable() {
            this.__idSpecified = true;
            this.__varTypeSpecified = true;
            this.logicalName = System.String.Empty;
        }
    }
    
    /// <summary>
    /// Holds an id, a SECSFormats valueType, a logicalName and an ordered list of MappingValue
    /// pairs. It forwards list operations to MappingValueCollection the same way RPTIDType does for
    /// its ReportVariable list.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(TypeName="VariableType")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class VariableType {
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="long")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public long __id;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __idSpecified;
        
        /// <summary>
        /// Written as the valueType attribute by enum member name. __valueTypeSpecified decides
        /// whether it appears.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="valueType", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SECSFormats __valueType;
        
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __valueTypeSpecified;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="logicalName", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __logicalName;
        
        /// <summary>
        /// Each MappingValue becomes a repeated MappingValue child element with no wrapper. List
        /// order is the order in the XML, and reading XML appends the items in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Type=typeof(MappingValue), ElementName="MappingValue", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MappingValueCollection __MappingValueCollection;
        
        /// <summary>
        /// Enumerates the MappingValue list through the lazy property. On a fresh instance it
        /// yields nothing, and the instance gains an empty list.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator() {
            return this.MappingValueCollection.GetEnumerator();
        }
        
        public MappingValue Add(MappingValue obj) {
            return this.MappingValueCollection.Add(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public MappingValue this[int index] {
            get {
                return this.MappingValueCollection[index];
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public int Count {
            get {
                return this.MappingValueCollection.Count;
            }
        }
        
        public void Clear() {
            this.MappingValueCollection.Clear();
        }
        
        /// <summary>
        /// Uses the same lookup-then-remove-by-value as RPTIDType.Remove(int). The item read at
        /// index is returned, but the entry removed is the first one equal to it.
        /// </summary>
        public MappingValue Remove(int index) {
            MappingValue obj = this.MappingValueCollection[index];
            this.MappingValueCollection.Remove(obj);
            return obj;
        }
        
        /// <summary>
        /// The ArrayList cast accepts any object. An item not in the list, or an object of a
        /// different type, leaves the list unchanged.
        /// </summary>
        public void Remove(object obj) {
            ((System.Collections.ArrayList)(this.MappingValueCollection)).Remove(obj);
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public long id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
                this.__idSpecified = true;
            }
        }
        
        /// <summary>
        /// Assigning valueType, even to the enum's zero value, sets __valueTypeSpecified so the
        /// attribute is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public SECSFormats valueType {
            get {
                return this.__valueType;
            }
            set {
                this.__valueType = value;
                this.__valueTypeSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string logicalName {
            get {
                return this.__logicalName;
            }
            set {
                this.__logicalName = value;
            }
        }
        
        /// <summary>
        /// Never returns null, because the first read stores a new empty list. Reads therefore have
        /// a side effect: after any read, __MappingValueCollection is no longer null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public MappingValueCollection MappingValueCollection {
            get {
                if ((this.__MappingValueCollection == null)) {
                    this.__MappingValueCollection = new MappingValueCollection();
                }
                return this.__MappingValueCollection;
            }
            set {
                this.__MappingValueCollection = value;
            }
        }
        
        /// <summary>
        /// A new VariableType writes the id, valueType and logicalName attributes by default. Its
        /// MappingValue list stays unallocated until it is first read or set.
        /// </summary>
        public VariableType() {
            this.__idSpecified = true;
            this.__valueTypeSpecified = true;
            this.logicalName = System.String.Empty;
        }
    }
    
    /// <summary>
    /// Pair of strings, toolValue and logicalValue, both written as attributes. It has no id and no
    /// Specified flags.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(TypeName="MappingValue")]
    public class MappingValue {
        
        /// <summary>
        /// A null value omits the toolValue attribute on output. The constructor avoids that by
        /// starting with an empty string.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="toolValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __toolValue;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="logicalValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __logicalValue;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string toolValue {
            get {
                return this.__toolValue;
            }
            set {
                this.__toolValue = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string logicalValue {
            get {
                return this.__logicalValue;
            }
            set {
                this.__logicalValue = value;
            }
        }
        
        /// <summary>
        /// Starts both strings empty, so each attribute is written, with an empty value, even if
        /// never set.
        /// </summary>
        public MappingValue() {
            this.toolValue = System.String.Empty;
            this.logicalValue = System.String.Empty;
        }
    }
    
    /// <summary>
    ///  Equipment
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlRoot(ElementName="Equipment", IsNullable=false)]
    public class Equipment {
        
        /// <summary>
        /// Equipment is the XmlRoot, and each of these twelve child fields maps to one qualified
        /// element named after its type. A null field is omitted from output, because IsNullable is
        /// false. An element missing from the input leaves its field as the constructor set it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Type=typeof(License), ElementName="License", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public License __License;
        
        /// <summary>
        /// Nameable, GemConnection and SecsItemFormats are created by the constructor, so all three
        /// always appear in the output of a newly built Equipment.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Type=typeof(Nameable), ElementName="Nameable", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Nameable __Nameable;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(GemConnection), ElementName="GemConnection", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GemConnection __GemConnection;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(SecsItemFormats), ElementName="SecsItemFormats", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SecsItemFormats __SecsItemFormats;
        
        /// <summary>
        /// Like __License, this field and every field below it start null. They appear in output
        /// only after being assigned or read through their properties.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Type=typeof(Logger), ElementName="Logger", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Logger __Logger;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(Clock), ElementName="Clock", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Clock __Clock;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(RemoteCommand), ElementName="RemoteCommand", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public RemoteCommand __RemoteCommand;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(StatusVariables), ElementName="StatusVariables", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public StatusVariables __StatusVariables;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(EquipmentConstants), ElementName="EquipmentConstants", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public EquipmentConstants __EquipmentConstants;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(DataVariables), ElementName="DataVariables", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DataVariables __DataVariables;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(DataCollections), ElementName="DataCollections", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public DataCollections __DataCollections;
        
        [System.Xml.Serialization.XmlElement(Type=typeof(Alarms), ElementName="Alarms", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public Alarms __Alarms;
        
        /// <summary>
        /// Reading License creates an empty License if none is set. Merely reading it, for example
        /// to check licenseId, therefore adds a License element with two empty attributes to the
        /// next serialized output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public License License {
            get {
                if ((this.__License == null)) {
                    this.__License = new License();
                }
                return this.__License;
            }
            set {
                this.__License = value;
            }
        }
        
        /// <summary>
        /// Not null after construction. Setting null is allowed, and the next read substitutes a
        /// new Nameable with an empty id and its other attributes null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Nameable Nameable {
            get {
                if ((this.__Nameable == null)) {
                    this.__Nameable = new Nameable();
                }
                return this.__Nameable;
            }
            set {
                this.__Nameable = value;
            }
        }
        
        /// <summary>
        /// A GemConnection passed to the setter is stored by reference, and the next read returns
        /// that same object.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public GemConnection GemConnection {
            get {
                if ((this.__GemConnection == null)) {
                    this.__GemConnection = new GemConnection();
                }
                return this.__GemConnection;
            }
            set {
                this.__GemConnection = value;
            }
        }
        
        /// <summary>
        /// The constructor creates SecsItemFormats, so this lazy branch runs only if the field was
        /// later set to null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public SecsItemFormats SecsItemFormats {
            get {
                if ((this.__SecsItemFormats == null)) {
                    this.__SecsItemFormats = new SecsItemFormats();
                }
                return this.__SecsItemFormats;
            }
            set {
                this.__SecsItemFormats = value;
            }
        }
        
        /// <summary>
        /// The first read creates a default Logger and keeps it; later reads return that same
        /// instance.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Logger Logger {
            get {
                if ((this.__Logger == null)) {
                    this.__Logger = new Logger();
                }
                return this.__Logger;
            }
            set {
                this.__Logger = value;
            }
        }
        
        /// <summary>
        /// Clock and each property below follow the same lazy pattern: get allocates when the field
        /// is null, and set stores the given value, null included.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Clock Clock {
            get {
                if ((this.__Clock == null)) {
                    this.__Clock = new Clock();
                }
                return this.__Clock;
            }
            set {
                this.__Clock = value;
            }
        }
        
        /// <summary>
        /// Reads and writes go through the __RemoteCommand field, which is what XmlSerializer uses.
        /// The property is XmlIgnore so the element is not written twice.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public RemoteCommand RemoteCommand {
            get {
                if ((this.__RemoteCommand == null)) {
                    this.__RemoteCommand = new RemoteCommand();
                }
                return this.__RemoteCommand;
            }
            set {
                this.__RemoteCommand = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public StatusVariables StatusVariables {
            get {
                if ((this.__StatusVariables == null)) {
                    this.__StatusVariables = new StatusVariables();
                }
                return this.__StatusVariables;
            }
            set {
                this.__StatusVariables = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public EquipmentConstants EquipmentConstants {
            get {
                if ((this.__EquipmentConstants == null)) {
                    this.__EquipmentConstants = new EquipmentConstants();
                }
                return this.__EquipmentConstants;
            }
            set {
                this.__EquipmentConstants = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public DataVariables DataVariables {
            get {
                if ((this.__DataVariables == null)) {
                    this.__DataVariables = new DataVariables();
                }
                return this.__DataVariables;
            }
            set {
                this.__DataVariables = value;
            }
        }
        
        /// <summary>
        /// Assigning a new DataCollections replaces the whole element on the next serialization.
        /// Equipment no longer references the old object.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public DataCollections DataCollections {
            get {
                if ((this.__DataCollections == null)) {
                    this.__DataCollections = new DataCollections();
                }
                return this.__DataCollections;
            }
            set {
                this.__DataCollections = value;
            }
        }
        
        /// <summary>
        /// Reading Alarms on an Equipment that has no alarms adds an empty Alarms element to later
        /// output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public Alarms Alarms {
            get {
                if ((this.__Alarms == null)) {
                    this.__Alarms = new Alarms();
                }
                return this.__Alarms;
            }
            set {
                this.__Alarms = value;
            }
        }
        
        /// <summary>
        /// Pre-creates three children directly, not through the lazy properties. A new Equipment
        /// therefore always has a connection (Hsms protocol, deviceId 0 and an HSMS child), an
        /// identity block with an empty id, and a SecsItemFormats element. The other nine children
        /// stay null until used.
        /// </summary>
        public Equipment() {
            this.__GemConnection = new GemConnection();
            this.__Nameable = new Nameable();
            this.__SecsItemFormats = new SecsItemFormats();
        }
    }
    
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(TypeName="License")]
    public class License {
        
        /// <summary>
        /// licenseId and licensePath are plain string attributes with no Specified flags. A null
        /// value omits the attribute; an empty string writes it blank.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="licenseId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __licenseId;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="licensePath", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __licensePath;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string licenseId {
            get {
                return this.__licenseId;
            }
            set {
                this.__licenseId = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string licensePath {
            get {
                return this.__licensePath;
            }
            set {
                this.__licensePath = value;
            }
        }
        
        /// <summary>
        /// Both strings start empty, so a License created through Equipment.License always writes
        /// both attributes.
        /// </summary>
        public License() {
            this.licenseId = System.String.Empty;
            this.licensePath = System.String.Empty;
        }
    }
    
    /// <summary>
    ///  Nameable
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(TypeName="Nameable")]
    public class Nameable {
        
        /// <summary>
        /// One of seven plain string attributes. Only id is initialized, so description, locator,
        /// alias, make, model and softwareRev are omitted from output until set.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="id", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __id;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="description", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __description;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="locator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __locator;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="alias", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __alias;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="make", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __make;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="model", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __model;
        
        [System.Xml.Serialization.XmlAttribute(AttributeName="softwareRev", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="string")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string __softwareRev;
        
        [System.Xml.Serialization.XmlIgnore()]
        public string id {
            get {
                return this.__id;
            }
            set {
                this.__id = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string description {
            get {
                return this.__description;
            }
            set {
                this.__description = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string locator {
            get {
                return this.__locator;
            }
            set {
                this.__locator = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string alias {
            get {
                return this.__alias;
            }
            set {
                this.__alias = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string make {
            get {
                return this.__make;
            }
            set {
                this.__make = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string model {
            get {
                return this.__model;
            }
            set {
                this.__model = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public string softwareRev {
            get {
                return this.__softwareRev;
            }
            set {
                this.__softwareRev = value;
            }
        }
        
        /// <summary>
        /// Setting id to an empty string makes id="" appear even on an unnamed Nameable. The other
        /// six attributes stay null and absent.
        /// </summary>
        public Nameable() {
            this.id = System.String.Empty;
        }
    }
    
    /// <summary>
    ///  GemConnection
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlType(TypeName="GemConnection")]
    public class GemConnection {
        
        /// <summary>
        /// Written as an enum attribute when __protocolSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="protocol", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public GemConnectionType __protocol;
        
        /// <summary>
        /// The protocol setter sets this flag, and the constructor assigns protocol through that
        /// setter, so the attribute is written by default.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool __protocolSpecified;
        
        /// <summary>
        /// deviceId is xs:short, so it holds -32768 to 32767. It has no Specified flag and is
        /// always written, as 0 by default. An input value outside that range makes deserialization
        /// fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName="deviceId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="short")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public short __deviceId;
        
        /// <summary>
        /// HSMS child element. The constructor creates one, so it is present in default output.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Type=typeof(HSMS), ElementName="HSMS", IsNullable=false, Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public HSMS __HSMS;
        
        [System.Xml.Serialization.XmlIgnore()]
        public GemConnectionType protocol {
            get {
                return this.__protocol;
            }
            set {
                this.__protocol = value;
                this.__protocolSpecified = true;
            }
        }
        
        /// <summary>
        /// The setter only changes the value; there is no flag to mark, because the attribute is
        /// always emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public short deviceId {
            get {
                return this.__deviceId;
            }
            set {
                this.__deviceId = value;
            }
        }
        
        /// <summary>
        /// Lazy like the Equipment children, although the constructor already fills the field. The
        /// branch runs only after HSMS has been set to null.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public HSMS HSMS {
            get {
                if ((this.__HSMS == null)) {
                    this.__HSMS = new HSMS();
                }
                return this.__HSMS;
            }
            set {
                this.__HSMS = value;
            }
        }
        
        /// <summary>
        /// Sets protocol through its property so __protocolSpecified becomes true; assigning
        /// __protocol directly would leave the flag false and drop the attribute from output.
        /// deviceId 0 and a new HSMS complete the default connection.
        /// </summary>
        public GemConnection() {
            this.protocol = GemConnectionType.Hsms;
            this.deviceId = 0;
            this.__HSMS = new HSMS();
        }
    }
}
