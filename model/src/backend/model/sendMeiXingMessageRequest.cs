/*
 * Request body for sending a templated message: tenant and app ids, a list of recipients in
 * receviers, a template code and a string-to-string parameter map. Property names are lowercase as
 * written except Params; each only stores and returns its field, and the list and map start null.
 */
using System.Collections.Generic;

namespace backend.model
{
    public class SendMeiXingMessageRequest
    {

        private string _tenantId;
        public string tenantId
        {
            get{ return this._tenantId; } 
            set { this._tenantId = value; } 
        }

        private string _appId;
        public string appId
        {
            get { return this._appId; }
            set { this._appId = value; }
        }



        private List<string> _receviers;
        public List<string> receviers
        {
            get { return this._receviers; }
            set { this._receviers = value; }
        }


        private string _templateCode;
        public string templateCode
        {
            get { return this._templateCode; }
            set { this._templateCode = value; }
        }

        private Dictionary<string, string> _params;
        public Dictionary<string, string> Params
        {
            get { return this._params; }
            set { this._params = value; }
        }

    }
}
