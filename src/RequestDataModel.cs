/*
 * Builds the UserChat request as a JSON object of command name, match id and message, set in that
 * order.
 */
using SimpleJSON;

namespace Ext
{
    public class RequestDataModel
    {
        public static JSONNode UserChat(string matchID, string msg)
        {
            JSONObject _request = new JSONObject();
            _request["cmd"] = "UserChat";
            _request["matchID"] = matchID;
            _request["msg"] = msg;
            return _request;
        }
    }
}
