// Stand-in for the Xbox gamer services' GamerPrivileges (Microsoft.Xna.Framework.GamerServices).
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerPrivileges
    {
        internal GamerPrivileges(bool allowOnlineSessions)
        {
            AllowOnlineSessions = allowOnlineSessions;
        }

        public bool AllowOnlineSessions { get; }
    }
}
