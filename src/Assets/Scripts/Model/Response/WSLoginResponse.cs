/*
 * Login reply that adds a token string to the shared cache flag.
 */
using UnityEngine;

namespace NOVAStrikers{
	public class WSLoginResponse : WSBaseDataResponse
	{
        public string token { get; set; }
    }
}
