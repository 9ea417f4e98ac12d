/*
 * Tests the baud-rate negotiation handler against a scripted serial unit that answers sync,
 * request and confirm frames. UnitAccepting sets shared singletons, then installs a responder
 * keyed on the command and sub-command bytes. Each test runs a negotiation and checks the result
 * and the frames the handler sent.
 */
using System;
using handler;
using model;
using Xunit;

namespace MDT.Tests.Serial
{
    /// <summary>Baud-rate negotiation (cmd 1D: sync 00/01, request 02/03, confirm 04/05).</summary>
    [Collection("Serial")]
    public class NegotiationTests : IDisposable
    {
        public void Dispose() => Unit.Restore();

        /// <summary>
        /// The accept byte becomes the unit's answer to the request (02), so one helper drives both
        /// the success and the rejection path.
        /// </summary>
        private static Unit UnitAccepting(byte accept)
        {
            SystemInfo.Instance.SystemAddress = 0;
            SystemInfo.Instance.PracticalPortName = "ttyUNIT";
            MonitorDeviceServiceImpl.Instance.SetMonitorDeviceService = OSPMonitorDeviceHandler.Instance;
            return Unit.Use(q =>
            {
                // Frames other than command 1D get no reply.
                if (q[1] != 0x1D) return null;
                switch (q[7])
                {
                    // sub/main version 1/2, 4800 8N1, supports up to 19200 (code 3)
                    case 0x00: return Unit.V8(0x1D, 0x80, 0x10, 0x01, 1, 2, 1, 8, 1, 0, 3);
                    case 0x02: return Unit.V8(0x1D, 0x80, 0x10, 0x03, accept);
                    case 0x04: return Unit.V8(0x1D, 0x80, 0x10, 0x05, 0);
                }
                return null;
            });
        }

        [Fact]
        public void UnitAccepts_AgreedOnItsMaximumBaudRate()
        {
            var unit = UnitAccepting(0);
            var result = AutoNegotiationCommunicationHandler.Instance.StartAutoNegotiationCommunication(null);

            Assert.True(result.IsNegotiationSuccess);
            Assert.Equal(19200, result.BaudRate);
            Assert.Equal(new byte[] { 0xAA, 0x1D, 0x80, 0x10, 0xF0, 0x40, 0x08, 0x00, 0x00, 0x00, 0x01, 0x08, 0x01, 0x00, 0x00, 0x41, 0x94, 0x55, 0xFE }, unit.Sent[0]);
            // Byte 8 of the request is 3, the highest code the unit advertised in its sync reply,
            // matching the 19200 result.
            Assert.Equal(3, unit.FirstSent(f => f[1] == 0x1D && f[7] == 0x02)[8]);
            Assert.NotNull(unit.FirstSent(f => f[1] == 0x1D && f[7] == 0x04));
        }

        [Fact]
        public void UnitRejectsTheRequest_NoConfirmAndNoSuccess()
        {
            var unit = UnitAccepting(1);
            var result = AutoNegotiationCommunicationHandler.Instance.StartAutoNegotiationCommunication(null);

            Assert.False(result.IsNegotiationSuccess);
            // After a rejected request (accept 1) the handler never sends the confirm (04) frame.
            Assert.Null(unit.FirstSent(f => f[1] == 0x1D && f[7] == 0x04));
        }
    }
}
