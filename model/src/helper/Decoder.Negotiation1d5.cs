/*
 * Checks a framed 1d 05 negotiation reply and copies its accept/reject byte into a
 * NegotiationCommunicationResponse. It returns null when the frame is too short, has no tail code
 * in place, or carries another command pair.
 */
using log4net;
using model;

namespace helper
{
    public partial class Decoder
    {
        private static readonly ILog log = LogManager.GetLogger(nameof(Decoder));

        /// <summary>
        /// 1d 05分段解包
        /// </summary>
        /// <returns></returns>
        public static NegotiationCommunicationResponse Decoder_1d_5(byte[] response_1d_5)
        {
            NegotiationCommunicationResponse result = null;
            if (response_1d_5 == null || response_1d_5.Length < 7)
            {
                return null;
            }

            //按实际的停止符的位置进行判断
            var stopIdx = response_1d_5[6] + 10;
            // Byte 6 sets the frame size, and the tail code must sit at index byte6 + 9. For
            // example, byte6 = 3 needs at least 13 bytes, with the tail at index 12.
            if (response_1d_5.Length < stopIdx || response_1d_5[stopIdx - 1] != constant.CommandConstants.TailCode)
            {
                return null;
            }

            var cmd1 = response_1d_5[1];
            var cmd2 = response_1d_5[7];
            if (cmd1 == 0x1d && cmd2 == 0x05)
            {
                result = new NegotiationCommunicationResponse();

                //响应类型确认字段
                var idxStart = response_1d_5[6] + 6;

                // The tail check already guarantees at least 10 bytes, so index 8 is in range. It
                // is read only when byte 6 is 2 or more.
                if (idxStart >= 8)
                {
                    //01：接受 02:拒绝
                    result.IsAcceptConfirm = response_1d_5[8];
                }
            }

            return result;
        }
    }
}
