/// <summary>
/// Selects which ADO.NET provider the factory methods build objects for.
/// </summary>
public enum DataBaseType
{
    MSSql,
    Access2003,
    Access2007,
    Access2010,
    Access2013,
    Excel2003,
    Excel2007,
    Excel2010,
    Excel2013,
    Sqlite,
    Oracle
}
