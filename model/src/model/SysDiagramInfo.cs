namespace model
{
    /// <summary>
    /// 电控盒拓扑图
    /// </summary>
    public class SysDiagramInfo
    {
       
    }
}
