using System.Reflection;
using System.Resources;
using Ralbevel.ApplicationUtils;

[assembly: AssemblyTitle("Photomizer 3")]
[assembly: AssemblyDescription("Photomizer3")]
[assembly: AssemblyCompany("LORRONIX")]
[assembly: AssemblyProduct("Photomizer 3")]
[assembly: AssemblyCopyright("Copyright © LORRONIX")]
[assembly: AssemblyVersion("3.0.0.0")]
[assembly: AssemblyFileVersion("3.0.0.0")]
[assembly: NeutralResourcesLanguage("en-US")]

// Registration model of the licence component (RegSys 4: needs Product.xml beside the program)
[assembly: AssemblyEMRegSysVersion(EMREGSYSMODEL.EMRegSysModelVersion4)]
