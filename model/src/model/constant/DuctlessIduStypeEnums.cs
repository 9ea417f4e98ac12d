namespace model.constant
{
    /// <summary>
    /// Indoor unit types with their own C1 fields (fresh air outlet temperature, heat exchanger
    /// pressure modes); the values are those of IduTypeEnum, the type the unit reports.
    /// </summary>
    public enum DuctlessIduStypeEnums
    {
        新风机 = IduTypeEnum.新风机,
        全热交换器 = IduTypeEnum.全热交换器,
        常温小风量新风机 = IduTypeEnum.常温小风量新风机,
        独立控制盒 = IduTypeEnum.独立控制盒
    }
}
