/*
 * Plain record of a remote service's id, name, address and port, plus the local host address.
 * Nothing is validated.
 */
namespace model
{
    public class RemoteServiceEntity
    {
        public int Id { get; set; }
        public string ServiceIp { get; set; }
        public string ServiceName { get; set; }
        public int ServicePort { get; set; }
        public string LocalHostIp { get; set; }
    }
}
