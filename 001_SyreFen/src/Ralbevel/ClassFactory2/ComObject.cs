namespace Ralbevel.ClassFactory2
{
    /// <summary>
    /// Base of the classes wrapping a COM server
    /// </summary>
    public abstract class ComObject
    {
    }
}
