namespace Ralbevel.Registration.RegSys4
{
    /// <summary>
    /// Messages of the registration system
    /// </summary>
    internal static class SystemMessages
    {
        public const string RegSysCommunicationError_Message = "The registration system could not be reached ({0}).";
    }
}
