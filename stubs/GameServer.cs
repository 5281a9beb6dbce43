// Stand-in for the game server: listens for UDP datagrams on this machine and hands back the text of each
// request it received. It answers nothing, as no line of the scripts reads an answer.
using System.Net;
using System.Net.Sockets;
using System.Text;

public class GameServer
{
    private readonly UdpClient _socket = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

    public int Port => ((IPEndPoint)_socket.Client.LocalEndPoint).Port;

    // The next request's text; throws when none comes within two seconds.
    public string Receive()
    {
        IPEndPoint _from = null;
        _socket.Client.ReceiveTimeout = 2000;
        return Encoding.UTF8.GetString(_socket.Receive(ref _from));
    }
}
