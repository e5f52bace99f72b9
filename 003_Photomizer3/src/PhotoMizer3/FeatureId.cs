namespace PhotoMizer3
{
    /// <summary>
    /// The licence's feature ids (as ModulesViewModel and the batch's run counter name them).
    /// </summary>
    internal static class FeatureId
    {
        public const string MaxNumberOfApplyOperations = "MaxNumberOfApplyOperations";
        public const string RedEye = "RedEyes";
        public const string Optimize = "Optimize";
        public const string Repair = "Repair";
        public const string Resize = "Resize";
        public const string Tiltshift = "TiltShift";
        public const string BWColorEffect = "BlackWhite";
    }
}
