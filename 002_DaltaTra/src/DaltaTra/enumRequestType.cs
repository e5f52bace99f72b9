/*
 * Defines request kinds 0 to 2, an unknown value of -1, and COUNT as 3.
 */
namespace DaltaTra
{
    public enum enumRequestType
    {
        
        eREQUESTTYPE_UNKOWN = -1,
        
        eREQUESTTYPE_SERVICE = 0,
        
        eREQUESTTYPE_UPGRADE = 1,
        
        eREQUESTTYPE_PLUGIN = 2,
        
        eREQUESTTYPE_COUNT = 3,
    }
}
