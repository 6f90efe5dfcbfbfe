namespace DralaDex.ServerConnector
{
    /// <summary>
    /// Represent the code of the decoding.
    /// </summary>
    public enum TypeResponse
    {
        DECODED,
        DEC000,
        DEC001,
        DEC002,
        /// <summary>
        /// The REST client maps the server's DEC003 to DECODED, not to this value.
        /// </summary>
        DEC003,
        CONNECTION_ERROR,
        SERVER_ERROR,
        CLIENT_ERROR
    };

}
