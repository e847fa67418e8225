using System;

namespace Cactus.Data.DataModificationHelpers
{
    /// <summary>
    /// Ids travel as the standard Base64 text of the Guid's 16 bytes, in Guid.ToByteArray order.
    /// </summary>
    public static class Base64
    {
        public static Guid Base64ToGuid(string base64)
        {
            return new Guid(Convert.FromBase64String(base64));
        }
    }
}
