using System.Resources;
using System.Reflection;

namespace syroRex
{
    public class Global
    {
        static ResourceManager _rm;

        /// <summary>
        /// Uses the same DorviLin.Strings resources as the Strings class. ResourceManager.GetString
        /// returns null when the key is absent.
        /// </summary>
        public static string GetString(string key)
        {
            if (RM == null)
            {
                return string.Empty;
            }
            return RM.GetString(key);
        }

        public static ResourceManager RM
        {
            get
            {
                if (_rm == null)
                {
                    _rm = new ResourceManager("DorviLin.Strings", Assembly.GetExecutingAssembly());
                }

                return _rm;
            }
        }
    }
}
