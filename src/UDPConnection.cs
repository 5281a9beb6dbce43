using System.Net.Sockets;
using System.Text;
using SimpleJSON;

namespace Utility
{
    /// <summary>
    /// The one connection to the game server: each request goes out as one UTF-8 datagram of its JSON text.
    /// </summary>
    public class UDPConnection
    {
        public static string Host = "127.0.0.1";

        public static int Port = 9933;

        private static UDPConnection _instance;

        private readonly UdpClient _client = new UdpClient();

        public static UDPConnection getInstance()
        {
            if (_instance == null)
            {
                _instance = new UDPConnection();
            }

            return _instance;
        }

        public void sendRequest(JSONNode request)
        {
            byte[] _data = Encoding.UTF8.GetBytes(request.ToString());
            _client.Send(_data, _data.Length, Host, Port);
        }
    }
}
