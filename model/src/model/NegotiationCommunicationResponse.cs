/*
 * Holds the fields of a communication negotiation reply, each as a nullable integer so that any of
 * them can stay unset.
 */
namespace model
{
    public class NegotiationCommunicationResponse
    {
        /// <summary>
        /// Null means the value was never filled in, which keeps it distinct from a real zero.
        /// </summary>
        private int? subVersion;
        private int? mainVersion;
        private int? baudRate;
        private int? parity;
        private int? stopBits;
        private int? dataBits;
        private int? supportMaxBaudRate;
        /// <summary>
        /// The two acceptance flags are int? rather than bool, so any numeric value assigned is
        /// kept as it is.
        /// </summary>
        private int? isAcceptRequest;
        private int? isAcceptConfirm;

        /// <summary>
        /// Each property passes straight through to its backing field with no validation or range
        /// checks.
        /// </summary>
        public int? BaudRate { get => baudRate; set => baudRate = value; }
        public int? Parity { get => parity; set => parity = value; }
        public int? StopBits { get => stopBits; set => stopBits = value; }
        public int? DataBits { get => dataBits; set => dataBits = value; }
        public int? SupportMaxBaudRate { get => supportMaxBaudRate; set => supportMaxBaudRate = value; }
        public int? IsAcceptRequest { get => isAcceptRequest; set => isAcceptRequest = value; }
        public int? IsAcceptConfirm { get => isAcceptConfirm; set => isAcceptConfirm = value; }
        public int? SubVersion { get => subVersion; set => subVersion = value; }
        public int? MainVersion { get => mainVersion; set => mainVersion = value; }
    }
}
