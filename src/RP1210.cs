using System;
using System.Runtime.InteropServices;

namespace J1939TestApp
{
    /// <summary>
    /// The RP1210A API of the vehicle adapter's driver library.
    /// </summary>
    public static class RP1210
    {
        [DllImport("RP1210")]
        public static extern short RP1210_ClientConnect(IntPtr hwndClient, short nDeviceID, string fpchProtocol, int lTxBufferSize, int lRcvBufferSize, short nIsAppPacketizingIncomingMsgs);

        [DllImport("RP1210")]
        public static extern short RP1210_ClientDisconnect(short nClientID);

        [DllImport("RP1210")]
        public static extern short RP1210_SendMessage(short nClientID, byte[] fpchClientMessage, short nMessageSize, short nNotifyStatusOnTx, short nBlockOnSend);

        [DllImport("RP1210")]
        public static extern short RP1210_ReadMessage(short nClientID, byte[] fpchAPIMessage, short nBufferSize, short nBlockOnRead);

        [DllImport("RP1210")]
        public static extern short RP1210_GetErrorMsg(short ErrorCode, out byte fpchDescription);
    }
}
