using System.Reflection;

[assembly: AssemblyTitle("PWBaseAddin")]
[assembly: AssemblyVersion(PACTware.PWVersion.CVERSION)]
[assembly: AssemblyFileVersion(PACTware.PWVersion.CVERSION)]
[assembly: AssemblyCompany(PACTware.PWVersion.CCOMPANY)]
[assembly: AssemblyCopyright(PACTware.PWVersion.CCOPYRIGHT)]
