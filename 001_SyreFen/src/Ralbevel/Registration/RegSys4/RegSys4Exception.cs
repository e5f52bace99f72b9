/*
 * Turns a registration error message into a typed exception. GetRegSys4Error compares the text
 * against strings looked up by id in a shared string table and returns an exception carrying the
 * matching code, falling back to UNKNOWN.
 */
using System;
using System.Runtime.CompilerServices;

namespace Ralbevel.Registration.RegSys4
{
    public class RegSys4Exception : Exception
    {
        public enum REGSYS4_ERRORCODES
        {
            UNKNOWN = 0,
            LICENSE_ALREADY_EXISTS = 1,
            NO_INTERNET_CONNECTION = 2,
            TIME_STAMP = 3,
            MAX_REGISTRATIONS_EXCEEDED = 4,
            INVALID_SERIAL = 5
        }

        /// <summary>
        /// Stays UNKNOWN (zero) when the parameterless constructor is used.
        /// </summary>
        public REGSYS4_ERRORCODES Error;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegSys4Exception(REGSYS4_ERRORCODES error)
        {
            Error = error;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public RegSys4Exception()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RegSys4Exception GetRegSys4Error(string msg)
        {
            // A null message cannot match any table entry, so it maps straight to UNKNOWN.
            if (msg == null)
            {
                return new RegSys4Exception(REGSYS4_ERRORCODES.UNKNOWN);
            }
            // The comparison is exact and case-sensitive, and the first matching id wins. Two
            // different ids both yield NO_INTERNET_CONNECTION.
            if (msg == GetMessageText(12528))
            {
                return new RegSys4Exception(REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION);
            }
            if (msg == GetMessageText(12570))
            {
                return new RegSys4Exception(REGSYS4_ERRORCODES.LICENSE_ALREADY_EXISTS);
            }
            if (msg == GetMessageText(12622))
            {
                return new RegSys4Exception(REGSYS4_ERRORCODES.NO_INTERNET_CONNECTION);
            }
            if (msg == GetMessageText(12686))
            {
                return new RegSys4Exception(REGSYS4_ERRORCODES.TIME_STAMP);
            }
            if (msg == GetMessageText(12714))
            {
                return new RegSys4Exception(REGSYS4_ERRORCODES.MAX_REGISTRATIONS_EXCEEDED);
            }
            return new RegSys4Exception(REGSYS4_ERRORCODES.UNKNOWN);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetMessageText(int id)
        {
            // Looks up the id in the string table on every call, with no caching here.
            return Photomizer3.Resources.StringTable.Get(id);
        }
    }
}
