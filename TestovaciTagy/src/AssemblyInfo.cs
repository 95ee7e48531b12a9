using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("TestovaciTagy")]
[assembly: AssemblyCompany("Quaretix s.r.o.")]
[assembly: ComVisible(false)]
[assembly: Guid("0E0B375B-F39E-4C34-80B9-16C25C4C3C0A")]
[assembly: AssemblyVersion("1.0.*")]
