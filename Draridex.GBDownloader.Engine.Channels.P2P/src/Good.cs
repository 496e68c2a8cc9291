/*
 * Data contract returned by Collect, holding an array of link-and-bytes entries.
 */
namespace Draridex.GBDownloader.Engine.Channels.P2P.Core {
    using System.Runtime.Serialization;

    [DataContract()]
    public sealed class Good {
        [DataMember()]
        public DataEntry[] Entries {get; set;}
    }
}
