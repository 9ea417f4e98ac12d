/*
 * Plain data holder pairing a string id and a file name with an integer check value, each behind a
 * get/set property.
 */
namespace backend.model
{
    public class ConfigFilesEntity
    {
        public ConfigFilesEntity() { }

        string uid;
        string filesName;
        int check;

        public string Uid { get => uid; set => uid = value; }
        public string FilesName { get => filesName; set => filesName = value; }
        public int Check { get => check; set => check = value; }
    }
}
