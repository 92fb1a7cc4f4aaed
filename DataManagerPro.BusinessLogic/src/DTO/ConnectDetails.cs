/*
 * Groups an IP address, a port, a user name and a password in one value.
 */
#region Reference

#endregion

namespace DataManagerPro.BusinessLogic.DTO
{
    #region Reference

    #endregion

    public struct ConnectDetails
    {
        public string ip;
        public short port;
        public string userName;
        public string password;
    }
}
