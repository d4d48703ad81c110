// Look-alike of the generated WCF client of the ROrganizer service, holding only what HashGateway calls.
namespace ROrganizer.Client.ROrganizerProxy
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Request sent to Lookup, made of a hash and a timestamp. Every contract here uses the
    /// urn:rorganizer namespace, which must match the service's namespace or the members will not
    /// deserialize.
    /// </summary>
    [DataContract(Namespace = "urn:rorganizer")]
    public class LookupInfo
    {
        [DataMember]
        public string Hash { get; set; }

        [DataMember]
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Reply of Lookup: the link found for the hash, with a timestamp.
    /// </summary>
    [DataContract(Namespace = "urn:rorganizer")]
    public class LookupResult
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public DateTime Timestamp { get; set; }
    }

    /// <summary>
    /// Pairs a hash with the link to store for it in Commit.
    /// </summary>
    [DataContract(Namespace = "urn:rorganizer")]
    public class CommitInfo
    {
        [DataMember]
        public string Hash { get; set; }

        [DataMember]
        public string Link { get; set; }
    }

    /// <summary>
    /// Commit's reply carries only a success flag.
    /// </summary>
    [DataContract(Namespace = "urn:rorganizer")]
    public class CommitResult
    {
        [DataMember]
        public bool Success { get; set; }
    }

    /// <summary>
    /// A proposal names the user who made it, the hash, the link and when it was added.
    /// </summary>
    [DataContract(Namespace = "urn:rorganizer")]
    public class ProposalInfo
    {
        [DataMember]
        public string User { get; set; }

        [DataMember]
        public string Hash { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public DateTime Added { get; set; }
    }

    /// <summary>
    /// Every operation except Lookup and CreateUser takes the user name and password as plain
    /// arguments on each call.
    /// </summary>
    [ServiceContract(Namespace = "urn:rorganizer")]
    public interface rorganizerPortType
    {
        [OperationContract]
        LookupResult Lookup(LookupInfo info);

        [OperationContract]
        CommitResult Commit(string user, string password, CommitInfo info);

        /// <summary>
        /// Takes the captcha challenge and the code typed for it, along with the new account's name
        /// and password. The result tells whether the account was made.
        /// </summary>
        [OperationContract]
        bool CreateUser(string user, string password, string challenge, string code);

        [OperationContract]
        ProposalInfo[] GetProposals(string user, string password);

        [OperationContract]
        void AcceptProposal(string user, string password, ProposalInfo proposal);
    }

    /// <summary>
    /// ClientBase builds the channel from the given binding and address. Each method forwards its
    /// arguments unchanged to base.Channel, so service faults and communication errors reach the
    /// caller as exceptions.
    /// </summary>
    public class rorganizerPortTypeClient : ClientBase<rorganizerPortType>, rorganizerPortType
    {
        public rorganizerPortTypeClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public LookupResult Lookup(LookupInfo info)
        {
            return base.Channel.Lookup(info);
        }

        public CommitResult Commit(string user, string password, CommitInfo info)
        {
            return base.Channel.Commit(user, password, info);
        }

        public bool CreateUser(string user, string password, string challenge, string code)
        {
            return base.Channel.CreateUser(user, password, challenge, code);
        }

        public ProposalInfo[] GetProposals(string user, string password)
        {
            return base.Channel.GetProposals(user, password);
        }

        public void AcceptProposal(string user, string password, ProposalInfo proposal)
        {
            base.Channel.AcceptProposal(user, password, proposal);
        }
    }
}
