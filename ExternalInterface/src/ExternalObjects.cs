/*
 * Defines the data-contract types exchanged over the WCF interface: server, authoring-application
 * and user descriptors, typed parameter values and definitions, transaction messages, browser open
 * results, item attribute bags and table layouts. The three descriptor structs compare by selected
 * key fields rather than by all fields. AppItemInfo keeps attributes in two dictionaries, one
 * keyed by AttrIndex and one by string. AppItemInfo2 moves everything into the string-keyed
 * dictionary with string values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ExternalInterface {
  [Serializable]
  [DataContract]
  public struct ServerInfo : IServerInfo {
    [DataMember]
    public readonly string _serverName;
    [DataMember]
    public readonly string _serverURL;
    [DataMember]
    public readonly string _context;
    public ServerInfo(string name, string url, string context) {
      this._serverName = name;
      this._serverURL = url;
      this._context = context;
    }

    #region Members of IServerInfo

    public string ServerName {
      get { return _serverName; }
    }

    public string ServerURL {
      get { return _serverURL ; }
    }

    public string ServerContext {
      get { return _context; }
    }

    #endregion

    #region Overrides of Object

    /// <summary>
    /// Hashes only the server name. This stays consistent with Equals because equal values always
    /// share a name. A null name, as in default(ServerInfo), makes this throw.
    /// </summary>
    public override int GetHashCode() {
      return _serverName.GetHashCode();
    }

    /// <summary>
    /// Accepts any IServerInfo implementation and matches on name and URL with ordinal,
    /// case-sensitive string equality. The context is ignored, so two values that differ only in
    /// context are equal.
    /// </summary>
    public override bool Equals(object id) {
      if (id is IServerInfo) {
        if (_serverName.Equals(((IServerInfo)id).ServerName) && _serverURL.Equals(((IServerInfo)id).ServerURL)) {
          return true;
        }
      }
      return false;
    }
    #endregion
  }

  [Serializable]
  [DataContract]
  public struct AuthoringAppInfo : IAuthoringAppInfo {
    [DataMember]
    public readonly string _applName;
    [DataMember]
    public readonly string _applDateCode;
    [DataMember]
    public readonly string _applVersion;
    [DataMember]
    public readonly string _applProcessId;
    [DataMember]
    public readonly string _applPath;
    [DataMember]
    public readonly string _applConnectionString;
    [DataMember]
    public readonly StringComparison _strComparison;

    public AuthoringAppInfo(string name, string code, string ver, string processId, string path, string applConnectionString, StringComparison strComparison) {
      this._applName = name;
      this._applDateCode = code;
      this._applVersion = ver;
      this._applProcessId = processId;
      this._applPath = path;
      this._applConnectionString = applConnectionString;
      this._strComparison = strComparison;
    }
    #region Members of IAuthoringAppInfo

    public StringComparison StrComparison {
      get { return _strComparison; }
    }

    public string ApplName {
      get { return _applName; }
    }

    public string ApplDateCode {
      get { return _applDateCode; }
    }

    public string ApplVersion {
      get { return _applVersion; }
    }

    public string ApplProcessId {
      get { return _applProcessId; }
    }

    public string ApplPath {
      get { return _applPath; }
    }

    public string ApplConnectionString {
      get { return _applConnectionString; }
    }

    #endregion

    #region Overrides of Object

    /// <summary>
    /// Identity rests on the process id alone. Hash and Equals both use it, so two infos with the
    /// same id but different names or paths are equal.
    /// </summary>
    public override int GetHashCode() {
      return _applProcessId.GetHashCode();
    }

    public override bool Equals(object id) {
      if (id is IAuthoringAppInfo) {
        if (_applProcessId.Equals(((IAuthoringAppInfo)id).ApplProcessId) ) {
          return true;
        }
      }
      return false;
    }
    #endregion
  }

  [Serializable]
  [DataContract]
  public struct UserInfo : IUserInfo {
    [DataMember]
    public readonly string _applUserId;
    [DataMember]
    public readonly string _applUserPw;

    public UserInfo(string name, string psw) {
      this._applUserId = name;
      this._applUserPw = psw;
    }
    #region Members of IUserInfo

    public string ApplUserId {
      get { return _applUserId; }
    }

    public string ApplUserPw {
      get { return _applUserPw; }
    }

    #endregion

    #region Overrides of Object

    /// <summary>
    /// Hash and Equals use only the user id; the password takes no part in identity.
    /// </summary>
    public override int GetHashCode() {
      return _applUserId.GetHashCode();
    }

    public override bool Equals(object id) {
      if (id is IUserInfo) {
        if (_applUserId.Equals(((IUserInfo)id).ApplUserId)) {
          return true;
        }
      }
      return false;
    }
    #endregion
  }

  /// <summary>
  /// Pairs a raw value with a type tag. The constructor does not check that the value matches the
  /// tag.
  /// </summary>
  [Serializable]
  [DataContract]
  public class AppValueL03 {
    #region L03 System Parameters

    [DataMember]
    protected readonly object _value;
    [DataMember]
    protected readonly NmbValueTypes _type;

    #endregion

    public AppValueL03(object value, NmbValueTypes type) {
      this._value = value;
      this._type = type;
    }

    public object Value {
      get { return _value; }
    }

    public NmbValueTypes Type {
      get { return _type; }
    }
  }

  /// <summary>
  /// Describes one parameter. The six constructors differ only in whether the name comes from a
  /// GlobalParameters value (stored as its ToString name) or from a string, and in whether a
  /// default and restrictions are supplied. Where they are omitted, the default is null, the
  /// restrictions are null and the restriction type is None.
  /// </summary>
  [DataContract]
  public class AppValueL03Def {
    #region L03 System Parameters

    [DataMember]
    public readonly string _name;
    [DataMember]
    public readonly NmbValueTypes _type;
    [DataMember]
    public readonly NmbParameterClass _pClass;
    [DataMember]
    public readonly bool _bChanged;
    [DataMember]
    public readonly string _description;
    [DataMember]
    public readonly string _label;
    [DataMember]
    public readonly NmbRestrictionL03Type _restrType;
    [DataMember]
    public readonly AppValueL03[] _restrictions;
    [DataMember]
    public readonly AppValueL03 _default;

    #endregion

    public AppValueL03Def(GlobalParameters n, NmbValueTypes t, NmbParameterClass c, bool b, string d, string l, NmbRestrictionL03Type rt, AppValueL03[] restr) {
      this._name = n.ToString();
      this._type = t;
      this._pClass = c;
      this._bChanged = b;
      this._description = d;
      this._label = l;
      this._restrType = rt;
      this._restrictions = restr;
      this._default = null;
    }
    public AppValueL03Def(string n, NmbValueTypes t, NmbParameterClass c, bool b, string d, string l, NmbRestrictionL03Type rt, AppValueL03[] restr) {
      this._name = n;
      this._type = t;
      this._pClass = c;
      this._bChanged = b;
      this._description = d;
      this._label = l;
      this._restrType = rt;
      this._restrictions = restr;
      this._default = null;
    }
    public AppValueL03Def(GlobalParameters n, NmbValueTypes t, NmbParameterClass c, bool b, string d, string l, AppValueL03 def, NmbRestrictionL03Type rt, AppValueL03[] restr) {
      this._name = n.ToString();
      this._type = t;
      this._pClass = c;
      this._bChanged = b;
      this._description = d;
      this._label = l;
      this._restrType = rt;
      this._restrictions = restr;
      this._default = def;
    }
    public AppValueL03Def(string n, NmbValueTypes t, NmbParameterClass c, bool b, string d, string l, AppValueL03 def, NmbRestrictionL03Type rt, AppValueL03[] restr) {
      this._name = n;
      this._type = t;
      this._pClass = c;
      this._bChanged = b;
      this._description = d;
      this._label = l;
      this._restrType = rt;
      this._restrictions = restr;
      this._default = def;
    }
    public AppValueL03Def(GlobalParameters n, NmbValueTypes t, NmbParameterClass c, bool b, string d, string l) {
      this._name = n.ToString();
      this._type = t;
      this._pClass = c;
      this._bChanged = b;
      this._description = d;
      this._label = l;
      this._restrType = NmbRestrictionL03Type.None;
      this._restrictions = null;
      this._default = null;
    }
    public AppValueL03Def(string n, NmbValueTypes t, NmbParameterClass c, bool b, string d, string l) {
      this._name = n;
      this._type = t;
      this._pClass = c;
      this._bChanged = b;
      this._description = d;
      this._label = l;
      this._restrType = NmbRestrictionL03Type.None;
      this._restrictions = null;
      this._default = null;
    }
  }

  /// <summary>
  /// The fields are public and writable. Only the constructor replaces a null Object with an empty
  /// string, so later assignments can still set it to null.
  /// </summary>
  [DataContract]
  public class TransactionMessage {
    [DataMember]
    public string Message;
    [DataMember]
    public TransMsgType Type;
    [DataMember]
    public string Object;
    public TransactionMessage(string Message, TransMsgType Type, string Object) {
      this.Message = Message;
      this.Type = Type;
      this.Object = Object == null ? string.Empty : Object;
    }
  }

  /// <summary>
  /// Token and Count are serialized through their properties rather than their fields, while the
  /// type is serialized from its readonly field; the Type property itself carries no DataMember.
  /// </summary>
  [DataContract]
  public struct BrowserOpenRes {
    [DataMember]
    readonly private BrowserType _type;
    private string _id;
    private int _count;

    public BrowserOpenRes(string id, int count, BrowserType type) {
      this._id = id;
      this._count = count;
      this._type = type;
    }
    /// <summary>
    /// Builds the token from the Guid's 32 hex digits without hyphens, wrapped in slashes, e.g.
    /// /3f2504e04f8941d39a0c0305e82c3301/.
    /// </summary>
    public BrowserOpenRes(Guid id, int count, BrowserType type)
      : this(String.Format("/{0}/", id.ToString("N")), count, type) {
    }
    [DataMember]
    public string Token {
      get { return _id; }
      set { _id = value; }
    }
    [DataMember]
    public int Count {
      get { return _count; }
      set { _count = value; }
    }
    public BrowserType Type {
      get { return _type; }
    }
  }

  /// <summary>
  /// IsReference keeps object identity when an instance is reached more than once in a serialized
  /// graph. The KnownType list names types that may sit in the object-typed dictionary values.
  /// </summary>
  [DataContract(IsReference = true)]
  [KnownType(typeof(ItemInfoStatus))]
  [KnownType(typeof(TypeOfLock))]
  [KnownType(typeof(RTAMdlChangeType))]
  [KnownType(typeof(NmbRtaMsaVersions))]
  [KnownType(typeof(NmbRtaMsiLocks))]
  [KnownType(typeof(AttrIndex))]
  public class AppItemInfo {
    /// <summary>
    /// Attributes addressed by AttrIndex. The constructor and the setter below both skip null
    /// values.
    /// </summary>
    [DataMember]
    protected Dictionary<AttrIndex, object> _indexAttrs = new Dictionary<AttrIndex, object>();
    /// <summary>
    /// Attributes addressed by name. Values written through the string indexer are stored as
    /// strings.
    /// </summary>
    [DataMember]
    protected Dictionary<string, object> _namedAttrs = new Dictionary<string, object>();

    public AppItemInfo() {
    }

    /// <summary>
    /// Each element must be a boxed KeyValuePair&lt;AttrIndex, object&gt;, otherwise the cast
    /// throws. Reading stops at the end or at the first null element. Pairs with a key of 32 or
    /// more, or with a null value, are skipped, so Path (1) is kept and AccessStatus (33) is
    /// dropped.
    /// </summary>
    public AppItemInfo(IEnumerator enumerator) {
      while (enumerator.MoveNext() && enumerator.Current != null) {
        KeyValuePair<AttrIndex, object> pair = ((KeyValuePair<AttrIndex, object>)enumerator.Current);
        if (pair.Key < AttrIndex.BeginNotEnumMember) {
          if (pair.Value != null) {
            _indexAttrs[pair.Key] = pair.Value;
          }
        }
      }
    }

    /// <summary>
    /// Returns null for a missing index. Assigning null is ignored rather than removing the entry,
    /// so an attribute cannot be cleared once it is set.
    /// </summary>
    public virtual object this[AttrIndex idx] {
      get {
        object ret;
        _indexAttrs.TryGetValue(idx, out ret);
        return ret;
      }
      set {
        if (value != null) {
          _indexAttrs[idx] = value;
        }
      }
    }

    /// <summary>
    /// Stores value.ToString(), so a value set as 5 reads back as the string "5". Null assignments
    /// are ignored and missing names read as null.
    /// </summary>
    public virtual object this[string attrName] {
      get {
        object ret;
        _namedAttrs.TryGetValue(attrName, out ret);
        return ret;
      }
      set {
        if (value != null) {
          _namedAttrs[attrName] = value.ToString();
        }
      }
    }

    public bool IsAvailable(AttrIndex idx) {
      return _indexAttrs.ContainsKey(idx);
    }

    public bool IsAvailable(string attrName) {
      return _namedAttrs.ContainsKey(attrName);
    }

    /// <summary>
    /// Returns the dictionary's own enumerator over the indexed attributes, which is also what the
    /// AppItemInfo2 copy constructor reads.
    /// </summary>
    public Dictionary<AttrIndex, object>.Enumerator GetEnumerator() {
      return _indexAttrs.GetEnumerator();
    }

    public Dictionary<string, object>.Enumerator GetNameEnumerator() {
      return _namedAttrs.GetEnumerator();
    }
  }

  [DataContract(IsReference = true)]
  [KnownType(typeof(ItemInfoStatus))]
  [KnownType(typeof(TypeOfLock))]
  [KnownType(typeof(RTAMdlChangeType))]
  [KnownType(typeof(NmbRtaMsaVersions))]
  [KnownType(typeof(NmbRtaMsiLocks))]
  public class AppItemInfo2 : AppItemInfo {

    /// <summary>
    /// The implicit base constructor leaves _indexAttrs empty. The same filtering as in the base
    /// constructor applies, but each kept pair goes into _namedAttrs under the enum member name
    /// with a string value, e.g. (Name, 7) becomes "Name" -&gt; "7".
    /// </summary>
    public AppItemInfo2(IEnumerator enumerator) {
      while (enumerator.MoveNext() && enumerator.Current != null) {
        KeyValuePair<AttrIndex, object> pair = ((KeyValuePair<AttrIndex, object>)enumerator.Current);
        if (pair.Key < AttrIndex.BeginNotEnumMember) {
          if (pair.Value != null) {
            _namedAttrs[pair.Key.ToString()] = pair.Value.ToString();
          }
        }
      }
    }

    /// <summary>
    /// Copies only the indexed attributes of info; its named attributes are not carried over.
    /// </summary>
    public AppItemInfo2(AppItemInfo info)
      : this(info.GetEnumerator()) {
    }

    /// <summary>
    /// Hides the base indexer rather than overriding it. Through an AppItemInfo2 reference, an
    /// index maps to its name in _namedAttrs. Through an AppItemInfo reference, the base indexer
    /// reads _indexAttrs, which this class's constructors leave empty. The inherited
    /// IsAvailable(AttrIndex) and GetEnumerator likewise look at _indexAttrs.
    /// </summary>
    public new virtual object this[AttrIndex idx] {
      get {
        object ret;
        _namedAttrs.TryGetValue(idx.ToString(), out ret);
        return ret;
      }
      set {
        if (value != null) {
          _namedAttrs[idx.ToString()] = value.ToString();
        }
      }
    }
  }

  /// <summary>
  /// KnownType lets the serializer handle TableConfigColumn instances held in the interface-typed
  /// column collection. The collection is returned directly, so callers add columns to it in place.
  /// Name is fixed after construction, while Label can be changed.
  /// </summary>
  [DataContract, KnownType(typeof(TableConfigColumn))]
  public class TableConfig : ITableConfig {

    [DataMember]
    protected string _name;
    [DataMember]
    protected string _label;
    [DataMember]
    protected ICollection<ITableConfigColumn> _columns = new List<ITableConfigColumn>();

    public TableConfig(string _name, string _label) {
      this._name = _name;
      this._label = _label;
    }

    #region Members of ITableConfig

    public string Name {
      get { return _name; }
    }

    public string Label {
      get { return _label; }
      set { _label = value; }
    }

    public ICollection<ITableConfigColumn> Columns {
      get { return _columns; }
    }
    #endregion
  }

  /// <summary>
  /// Every field is set once in the constructor and exposed read-only.
  /// </summary>
  [DataContract]
  public class TableConfigColumn : ITableConfigColumn {
    [DataMember]
    protected string _name;
    [DataMember]
    protected string _label;
    [DataMember]
    protected int _width;
    [DataMember]
    protected TableConfigColumnType _type;

    public TableConfigColumn(string name, string label, int width, TableConfigColumnType type) {
      this._name = name;
      this._label = label;
      this._width = width;
      this._type = type;
    }

    #region Members of ITableConfigColumn

    public string Name {
      get { return _name; }
    }

    public string Label {
      get { return _label; }
    }

    public int Width {
      get { return _width; }
    }

    public TableConfigColumnType Type {
      get { return _type; }
    }

    #endregion

  }

}
