/*
 * Defines data-contract carriers for rename requests and parameters. NmbProeParam pairs a
 * ProE-side name and a database-side name with a value. Its constructors choose between range
 * limits, an allowed-value list, or a system parameter with only a default. NmbTransientParam
 * wraps a named value in an AppValueL03.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ExternalInterface {
  [DataContract]
  public class AppRenameInfo {
    [DataMember]
    protected string _oldName;
    [DataMember]
    protected string _newName;

    public AppRenameInfo(string oldName, string newName) {
      this._oldName = oldName;
      this._newName = newName;
    }

    public string OldName {
      get { return _oldName; }
    }

    public string NewName {
      get { return _newName; }
    }
  }

  [DataContract]
  public class NmbProeParam {
    [DataMember]
    protected readonly string _proename;
    [DataMember]
    protected readonly string _dbname;
    [DataMember]
    protected readonly object _value;
    [DataMember]
    protected readonly object _minvalue;
    [DataMember]
    protected readonly object _maxvalue;
    [DataMember]
    protected readonly object _defvalue;
    [DataMember]
    protected readonly object[] _enum;
    [DataMember]
    protected readonly bool _isSystemParameter;
    [DataMember]
    protected readonly NmbValueTypes _type;

    /// <summary>
    /// Range form: min and max are kept, there is no enum list, and the parameter is not a system
    /// parameter.
    /// </summary>
    public NmbProeParam(string proname, string dbname, object val, NmbValueTypes type, object def, object minval, object maxval) {
      this._proename = proname;
      this._dbname = dbname;
      this._value = val;
      this._type = type;
      this._isSystemParameter = false;
      this._defvalue = def;
      this._minvalue = minval;
      this._maxvalue = maxval;
      this._enum = null;
    }

    /// <summary>
    /// Enum form: the allowed values take the place of min and max, which stay null.
    /// </summary>
    public NmbProeParam(string proname, string dbname, object val, NmbValueTypes type, object def, object[] enumVal) {
      this._proename = proname;
      this._dbname = dbname;
      this._value = val;
      this._type = type;
      this._isSystemParameter = false;
      this._defvalue = def;
      this._minvalue = this._maxvalue = null;
      this._enum = enumVal;
    }

    /// <summary>
    /// The only constructor that marks a system parameter; min, max and the enum list stay null.
    /// </summary>
    public NmbProeParam(string proname, string dbname, object val, NmbValueTypes type, object def) {
      this._proename = proname;
      this._dbname = dbname;
      this._value = val;
      this._type = type;
      this._isSystemParameter = true;
      this._defvalue = def;
      this._minvalue = this._maxvalue = null;
      this._enum = null;
    }

    /// <summary>
    /// Uses one name for both the ProE and database names and chains to the system-parameter
    /// constructor with a null default. For example, ("X", 1, t) yields ProEName = DBName = "X" and
    /// IsSystemParameter true.
    /// </summary>
    public NmbProeParam(string name, object val, NmbValueTypes type)
      : this(name, name, val, type, null) {
    }

    /// <summary>
    /// Uses the GlobalParameters member name as that single name.
    /// </summary>
    public NmbProeParam(GlobalParameters name, object val, NmbValueTypes type)
      : this(name.ToString(), val, type) {
    }

    #region ExternalInterface.NmbProeParam Members
    public string ProEName {
      get { return _proename; }
    }

    public string DBName {
      get { return _dbname; }
    }

    public object Value {
      get { return _value; }
    }

    public NmbValueTypes ValueType {
      get { return _type; }
    }

    public object Default {
      get { return _defvalue; }
    }

    public object MinValue {
      get { return _minvalue; }
    }

    public object MaxValue {
      get { return _maxvalue; }
    }

    /// <summary>
    /// Returns the stored array itself, so changes a caller makes to its elements show in this
    /// object.
    /// </summary>
    public object[] Enum {
      get { return _enum; }
    }

    public bool IsSystemParameter {
      get { return _isSystemParameter; }
    }

    #endregion
  }

  [DataContract]
  public class NmbTransientParam {

    #region L03 System Parameters

    [DataMember]
    protected readonly string _name;
    [DataMember]
    protected readonly AppValueL03 _value;

    #endregion

    /// <summary>
    /// Both constructors wrap type and value into a new AppValueL03 without checking that they
    /// agree.
    /// </summary>
    public NmbTransientParam(GlobalParameters name, NmbValueTypes type, object value) {
      _name = name.ToString();
      _value = new AppValueL03(value, type);
    }

    public NmbTransientParam(string name, NmbValueTypes type, object value) {
      _name = name;
      _value = new AppValueL03(value, type);
    }

    #region ExternalInterface.NmbTransientParam Members

    public string Name {
      get { return _name; }
    }

    public AppValueL03 Value {
      get { return _value; }
    }

    #endregion
  }
}
