using System.Windows;

namespace NBOEHNDLKNDFEJGIMDEBCCJLEHCOANAIDNNL
{
    internal partial class KMIGBPLGJHAPFFOJNECCKPKDAFKMDJFCFDOH : Window
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public KMIGBPLGJHAPFFOJNECCKPKDAFKMDJFCFDOH(string text)
        {
            Initialize();
            System.Text.RegularExpressions.Match match = (System.Text.RegularExpressions.Match)MatchText(text, GetString(10986));
            if (IsSuccess(match))
            {
                ParseNumber(GetValue(GetGroup(GetGroups(match), 1)));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            GIKFNJHBAJEAMHFHOLFIENCBONEGMKKDOHGO.DCJGEECJNPHHHAMBFLFCJNJPDHPNEJNNKOCA.PKPDOFNPCKNPPAAPCCEAGGFILGPGIIDENPKF();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetString(int id)
        {
            return Photomizer3.Resources.StringTable.Get(id);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object MatchText(object input, object pattern)
        {
            return System.Text.RegularExpressions.Regex.Match((string)input, (string)pattern);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsSuccess(object group)
        {
            return ((System.Text.RegularExpressions.Group)group).Success;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGroups(object match)
        {
            return ((System.Text.RegularExpressions.Match)match).Groups;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetGroup(object groups, int index)
        {
            return ((System.Text.RegularExpressions.GroupCollection)groups)[index];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetValue(object capture)
        {
            return ((System.Text.RegularExpressions.Capture)capture).Value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ParseNumber(object value)
        {
            return int.Parse((string)value);
        }
    }
}
