// Stand-in for the NetFwTypeLib interop types FirewallHelper uses; the COM objects behind them exist only on Windows.
namespace NetFwTypeLib
{
    public enum NET_FW_ACTION_ { NET_FW_ACTION_BLOCK = 0, NET_FW_ACTION_ALLOW = 1 }
    public enum NET_FW_RULE_DIRECTION_ { NET_FW_RULE_DIR_IN = 1, NET_FW_RULE_DIR_OUT = 2 }
    public enum NET_FW_IP_PROTOCOL_ { NET_FW_IP_PROTOCOL_TCP = 6, NET_FW_IP_PROTOCOL_UDP = 17, NET_FW_IP_PROTOCOL_ANY = 256 }
    public enum NET_FW_PROFILE_TYPE2_ { NET_FW_PROFILE2_DOMAIN = 1, NET_FW_PROFILE2_PRIVATE = 2, NET_FW_PROFILE2_PUBLIC = 4, NET_FW_PROFILE2_ALL = 0x7FFFFFFF }

    /// <summary>
    /// This declares only some of the real interface's members; RemoteAddresses, RemotePorts and
    /// ApplicationName, among others, are absent here.
    /// </summary>
    public interface INetFwRule
    {
        string Name { get; set; }
        string Description { get; set; }
        NET_FW_ACTION_ Action { get; set; }
        NET_FW_RULE_DIRECTION_ Direction { get; set; }
        bool Enabled { get; set; }
        string InterfaceTypes { get; set; }
        int Protocol { get; set; }
        int Profiles { get; set; }
        string LocalAddresses { get; set; }
        string LocalPorts { get; set; }
    }

    public interface INetFwRules
    {
        void Add(INetFwRule rule);
        void Remove(string name);
        INetFwRule Item(string name);
    }

    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }
}
