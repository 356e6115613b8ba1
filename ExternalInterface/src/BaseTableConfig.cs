
/*
 * Table configuration that gains columns one call at a time: each AddColumn call appends a
 * BaseDetailConfigsColumn to the column list held by the base class.
 */
namespace ExternalInterface {
  [System.Serializable()]
  public class BaseTableConfig : TableConfig, ITableConfig {
    /// <summary>
    /// Column width used when AddColumn is called without one.
    /// </summary>
    const int _defaultWidth = 20;
    public BaseTableConfig(string _name, string _label)
      : base(_name, _label) {
    }
    public void AddColumn(string name, string label, TableConfigColumnType type) {
      AddColumn(name, label, _defaultWidth, type);
    }

    /// <summary>
    /// Overriding this also changes the shorter overload, which forwards here with a width of 20.
    /// Nothing here checks for duplicate names.
    /// </summary>
    public virtual void AddColumn(string name, string label, int width, TableConfigColumnType type) {
      _columns.Add(new BaseDetailConfigsColumn(name, label, width, type));
    }
  }

  [System.Serializable()]
  public class BaseDetailConfigsColumn : TableConfigColumn, ITableConfigColumn {
    public BaseDetailConfigsColumn(string name, string label, int width, TableConfigColumnType type) :
      base(name, label, width, type) {

    }
  }
}
