namespace Ralbevel.Registration.RegSys4
{
    /// <summary>
    /// Feature names of the licence (as the modules view asks for them)
    /// </summary>
    public static class FeatureId
    {
        public const string RedEye = "RedEyes";
        public const string Optimize = "Optimize";
        public const string Repair = "Repair";
        public const string Resize = "Resize";
        public const string Tiltshift = "TiltShift";
        public const string BWColorEffect = "BlackWhite";
        public const string MaxNumberOfApplyOperations = "MaxNumberOfApplyOperations";
    }
}
