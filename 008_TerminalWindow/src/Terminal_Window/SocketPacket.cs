/*
 * Pairs a socket with its 4096-byte buffer for one asynchronous receive.
 */
using System.Net.Sockets;

namespace Terminal_Window
{
    public class SocketPacket
    {
        public byte[] dataBuffer = new byte[4096];
        public Socket thisSocket;
    }
}
