/*
 * Airflow behaviour codes 0 to 4, keyed WindInformatione_ plus their value. 1 follows people and 2
 * avoids them, and 3 covers both no-draft and comfort airflow.
 */
using util;

namespace model
{
    /// <summary>
    /// 风信息
    /// </summary>
    public enum WindInformationeEnum
    {
        [LocalDescription(ResourceKey = "WindInformatione_0")]
        正常控制 = 0,
        [LocalDescription(ResourceKey = "WindInformatione_1")]
        风追人 = 1,
        [LocalDescription(ResourceKey = "WindInformatione_2")]
        风避人 = 2,
        [LocalDescription(ResourceKey = "WindInformatione_3")]
        无风感或舒适风 = 3,
        [LocalDescription(ResourceKey = "WindInformatione_4")]
        强风感 = 4,
    }
}
