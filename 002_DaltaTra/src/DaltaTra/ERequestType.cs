/*
 * Lists the request kinds given to IEMRegSys.RequestService, with -1 for unknown and a trailing
 * count.
 */
using System.Runtime.InteropServices;

namespace DaltaTra
{
    [GuidAttribute("4ADF112E-7CAE-4AF4-AFFE-D77B50F88500")]
    public enum ERequestType
    {
        eREQUESTTYPE_UNKOWN = -1,
        eREQUESTTYPE_SERVICE = 0,
        eREQUESTTYPE_UPGRADE = 1,
        eREQUESTTYPE_PLUGIN = 2,
        eREQUESTTYPE_COUNT = 3,
    }
}
