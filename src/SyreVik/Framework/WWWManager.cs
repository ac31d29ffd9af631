using UnityEngine;
using System;
using System.Collections;
using System.Text;
using SimpleJson;
using Newtonsoft.Json;

namespace SyreVik.Framework
{
    /// <summary>
    /// Calls server methods over HTTP: the args go as a JSON body to http://m_IP:m_Port/method, and
    /// the JSON reply comes back to the callback.
    /// </summary>
    public class WWWManager : GameFramework
    {
        public string m_IP;
        public int m_Port;

        /// <summary>
        /// Answers on a later frame: (null, reply) on success, or (WWW_ERROR with the message, null)
        /// when the request fails.
        /// </summary>
        public void Request( string method, JsonObject args, Action<WWWError, JsonObject> callback )
        {
            StartCoroutine( DoRequest( method, args, callback ) );
        }

        private IEnumerator DoRequest( string method, JsonObject args, Action<WWWError, JsonObject> callback )
        {
            string url = string.Format( "http://{0}:{1}/{2}", m_IP, m_Port, method );
            byte[] postData = Encoding.UTF8.GetBytes( JsonConvert.SerializeObject( args ) );

            WWW www = new WWW( url, postData );
            yield return www;

            if( www.error != null )
            {
                Debug.LogWarning( "WWWManager " + method + " failed: " + www.error );
                callback( new WWWError( WWWError.WWW_ERROR, www.error ), null );
            }
            else
            {
                callback( null, JsonConvert.DeserializeObject<JsonObject>( www.text ) );
            }
            www.Dispose();
        }
    }
}
